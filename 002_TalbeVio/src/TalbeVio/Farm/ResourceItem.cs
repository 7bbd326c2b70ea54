/*
 * Base type carrying only a settable name, which PhysicalStructure inherits.
 */
namespace TalbeVio.Farm
{
    internal class ResourceItem
    {
        public virtual string Name 
        {
            get; 
            set; 
        }
    }
}
