namespace TalbeVio.Schema
{
	/// <summary>
	/// Island attribute mixin
	/// </summary>
	public class NorthSouthIslandAtribute : System.Attribute
	{
		/// <summary>
		/// Returns the island in question
		/// </summary>
		public NorthSouthIslandEnum Island { get; set; }
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="island"></param>
		public NorthSouthIslandAtribute(NorthSouthIslandEnum island)
		{
			Island = island;
		}
	}
	/// <summary>
	/// North island attribute mixin class
	/// </summary>
	public class NorthIslandAttribute : NorthSouthIslandAtribute
	{
		public NorthIslandAttribute() : base(NorthSouthIslandEnum.NorthIsland) { }
	}
	/// <summary>
	/// South island attribute mixin class
	/// </summary>
	public class SouthIslandAttribute : NorthSouthIslandAtribute
	{
		public SouthIslandAttribute() : base(NorthSouthIslandEnum.SouthIsland) { }
	}
}
