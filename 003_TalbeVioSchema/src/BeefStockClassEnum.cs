using System.ComponentModel;
namespace TalbeVio.Schema
{
	/// <summary>
	/// A break down of stock type for a beef animal
	/// </summary>
    
	public enum BeefStockClassEnum
	{
		/// <remarks/>
        [System.Xml.Serialization.XmlEnum("")]
		Undefined,

		/// <remarks/>
		[System.Xml.Serialization.XmlEnum("Breeding cows (mixed age)")]
		CowsMixedAgeBreeding,

		/// <remarks/>
		[System.Xml.Serialization.XmlEnum("Breeding cows")]
		CowsBreeding,

		/// <remarks/>
		[System.Xml.Serialization.XmlEnum("Breeding replacements")]
		HeifersBreeding,

		/// <remarks/>
		[System.Xml.Serialization.XmlEnum("Breeding bulls (mixed age)")]
		BullsBreeding,

		/// <remarks/>
		[System.Xml.Serialization.XmlEnum("Weaners")]
		Weaners,

		/// <remarks/>
		[System.Xml.Serialization.XmlEnum("Heifers and cows")]
		HeifersAndCows,

		/// <remarks/>
		[System.Xml.Serialization.XmlEnum("Steers")]
		Steers,

		/// <remarks/>
		[System.Xml.Serialization.XmlEnum("Bulls")]
		Bulls,

		/// <remarks/>
		[System.Xml.Serialization.XmlEnum("Dairy grazing (milking cows)")]
		[Description("Dairy grazing (milking cows)")]
		DairyMilking,

		/// <remarks/>
		[System.Xml.Serialization.XmlEnum("Dairy grazing (replacements)")]
		[Description("Dairy grazing (replacements)")]
		DairyReplacements,
	}
}
