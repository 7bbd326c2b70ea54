/*
 * Holds a value of any type for one livestock enterprise on one block; the block and enterprise
 * are fixed at construction, while the value stays settable.
 */
namespace TalbeVio.Enterprise
{
	using TalbeVio.Farm.Block;

	internal class EnterpriseOnBlockValuePair<T>
	{
		public BaseBlock Block { get; private set; }

		public LivestockEnterprise Enterprise { get; private set; }

		public EnterpriseOnBlockValuePair(BaseBlock block, LivestockEnterprise enterprise)
		{
			this.Block = block;
			this.Enterprise = enterprise;
		}

		public T Value { get; set; }
	}
}
