using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace TalbeVio.Schema
{
	[GeneratedCode("System.Xml", "2.0.50727.3082")]
	[XmlType(Namespace = "nutrientbudget.example")]
	public enum BeefBreedEnum
	{
		Angus,
		Ayshire,
		[XmlEnumAttribute("Beef Type")]
		BeefType, 
        Blonde,
		Charolais,
		Chianina,
		DairyCross,
		Friesian,
		[XmlEnumAttribute("Friesian X jersey")]
		FriesianCrossJersey,
		Hereford,
		Jersey,
		Limousin,
		[XmlEnumAttribute("Maine Anjou")]
		MaineAnjou,
		Simmental,
		[XmlEnumAttribute("South Devon")]
		SouthDevon,
		Saler
	}
}
