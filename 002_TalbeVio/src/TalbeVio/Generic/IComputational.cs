/*
 * Declares parameterless PreCalculate and Calculate contracts that models implement.
 */
namespace TalbeVio.Generic
{
    public interface IPreComputational
    {
        void PreCalculate();
    }

    public interface IComputational
    {
        void Calculate();
    }
}
