/*
 * Contract pairing a CanAdd test with Add for comments of a contravariant type T.
 */
namespace TalbeVio.Reports
{
    public interface ICommentRenderer<in T>
    {
        bool CanAdd(T comment);
        void Add(T comment);
    }
}
