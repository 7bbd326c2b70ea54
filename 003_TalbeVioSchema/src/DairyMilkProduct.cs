namespace TalbeVio.Schema
{
	/// <summary>
	/// A DairyMilkProduct object
	/// </summary>
	public class DairyMilkProduct
	{
		/// <summary>
		/// Gets or sets the yield (Kg/yr)
		/// </summary>
		public int Yield { get; set; }
		/// <summary>
		/// Gets or sets the fat content (Kg/yr)
		/// </summary>
		public int FatContent { get; set; }
		/// <summary>
		/// Gets or sets the protein content (Kg/yr)
		/// </summary>
		public int ProteinContent { get; set; }
		/// <summary>
		/// Gets or sets the fat content proportion (Kg/Kg)
		/// </summary>
		public double FatContentProportion { get; set; }
		/// <summary>
		/// Gets or sets the protein content proportion (Kg/Kg)
		/// </summary>
		public double ProteinContentProportion { get; set; }

		public DairyMilkProduct() { }
	}
}
