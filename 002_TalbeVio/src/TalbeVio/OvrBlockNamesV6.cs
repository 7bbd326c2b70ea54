/*
 * Holds a single settable string property and nothing else.
 */
namespace TalbeVio
{
    internal class OvrBlockNamesV6
    {
        public string BlockNamesst { get; set; }
    }
}
