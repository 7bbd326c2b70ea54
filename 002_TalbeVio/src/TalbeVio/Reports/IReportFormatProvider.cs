/*
 * Contract that reports with CanFormat whether it handles an object, and formats it.
 */
namespace TalbeVio.Reports
{
    public interface IReportFormatProvider
    {
        object Format(object obj);
        bool CanFormat(object obj);
    }
}
