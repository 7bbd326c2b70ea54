namespace TalbeVio.Schema
{
	/// <summary>
	/// Defines a new BlockType object
	/// </summary>
	public enum BlockTypeEnum
	{
		/// <summary>
		/// Pastoral
		/// </summary>
		Pastoral = 1,
		/// <summary>
		/// Fodder
		/// </summary>
		[System.Xml.Serialization.XmlEnum("Fodder Crop")]
		Fodder = 2,
		/// <summary>
		/// Cut and carry
		/// </summary>
		[System.Xml.Serialization.XmlEnum("Cut and Carry")]
		CutAndCarry = 3,
		/// <summary>
		/// Fruit
		/// </summary>
		[System.Xml.Serialization.XmlEnum("Fruit Crop")]
		FruitCrop = 4,
		/// <summary>
		/// Crop
		/// </summary>
		[System.Xml.Serialization.XmlEnum("Crop")]
		Cropping = 5,
		/// <summary>
		/// Trees and scrub
		/// </summary>
		[System.Xml.Serialization.XmlEnum("Trees and Scrub")]
		TreeAndScrub = 6,
		/// <summary>
		/// Riparian
		/// </summary>
		Riparian = 7,
		/// <summary>
		/// Wetland
		/// </summary>
		Wetland = 8,
        /// <summary>
        /// Buildings
        /// </summary>
        House = 9
	}
}
