using System.ComponentModel;
using System.Xml.Serialization;

namespace TalbeVio.Schema
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[XmlType(Namespace = "nutrientbudget.example")]
	public enum AnimalSourceEnum
	{
		/// <remarks/>
		[XmlEnumAttribute("")]
		Undefined,
		
		/// <remarks/>
		[XmlEnumAttribute("Integrated with pastoral blocks")]
		[Description("Farm stock - see Enterprise numbers panes")]
		Integratedwithpastoralblocks,
		
		/// <remarks/>
		[XmlEnumAttribute("Stand alone generalised animal type")]
		[Description("Non-farm animals")]
		Standalonegeneralisedanimaltype,
	}
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[XmlType(Namespace = "nutrientbudget.example")]
	public enum AnimalTypesEnum
	{
		

		/// <remarks/>
		[XmlEnumAttribute("")]
		Undefined,

		/// <remarks/>
		[XmlEnumAttribute("Female cattle")]
		Femalecattle,

		/// <remarks/>
		[XmlEnumAttribute("Male cattle")]
		Malecattle,
		
		/// <remarks/>
		[XmlEnumAttribute("Sheep and/or deer")]
		Sheepandordeer,
	}
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[XmlType(Namespace = "nutrientbudget.example")]
	public enum ArtificialWetlandConditionEnum
	{

		/// <remarks/>
		[XmlEnumAttribute("")]
		Undefined,

		/// <remarks/>
		[XmlEnumAttribute("Artificial type 1")]
		Artificialtype1,

		/// <remarks/>
		[XmlEnumAttribute("Artificial type 2")]
		Artificialtype2,

		/// <remarks/>
		[XmlEnumAttribute("Artificial type 3")]
		Artificialtype3,
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[XmlType(Namespace = "nutrientbudget.example")]
	public enum BushTypeEnum
	{

		/// <remarks/>
		[XmlEnumAttribute("")]
		Undefined,

		/// <remarks/>
		Pines,

		/// <remarks/>
		Native,
	}
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[XmlType(Namespace = "nutrientbudget.example")]
	public enum CloverLevelsEnum
	{
		/// <remarks/>
		[XmlEnumAttribute("Very low")]
		Verylow,
		/// <remarks/>
		Low,
		/// <remarks/>
		Medium,
		/// <remarks/>
		High,
		/// <remarks/>
		[XmlEnumAttribute("Very high")]
		Veryhigh
	}
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[XmlType(Namespace = "nutrientbudget.example")]
	public enum CMeasurementMethodEnum
	{
		/// <remarks/>
		[Description("")]
		None = 0,

		/// <remarks/>
		[XmlEnumAttribute("Total C (kg/kg soil)")]
		TotalCkgkgsoil,
		/// <remarks/>
		[XmlEnumAttribute("Total C (%)")]
		TotalC,
		/// <remarks/>
		[XmlEnumAttribute("Hot water C (µg/g soil)")]
		HotwaterCµggsoil,
	}
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[XmlType(Namespace = "nutrientbudget.example")]
	public enum CropCategoriesEnum
	{
		/// <remarks/>
		[XmlEnumAttribute("")]
		Undefined,
		/// <remarks/>
		Fodder,
		/// <remarks/>
		Forages,
		/// <remarks/>
		Grain,
		/// <remarks/>
		[Description("Green manure")]
		GreenManure,
		/// <remarks/>
		Pasture,
		/// <remarks/>
		Seed,
		/// <remarks/>
		[Description("Green vegetables")]
		VegGreen,
		/// <remarks/>
		[Description("Legume vegetables")]
		VegLegumes,
		/// <remarks/>
		[Description("Root vegetables")]
		VegRoot,
		/// <remarks/>
		[Description("Other vegetables")]
		VegOther,
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[XmlType(Namespace = "nutrientbudget.example")]
	public enum CropManagementEnum
	{

		/// <remarks/>
		[XmlEnumAttribute("")]
		Undefined,
		
		/// <remarks/>
		[XmlEnumAttribute("Crop sown")]
		Cropsown,
		
		/// <remarks/>
		[XmlEnumAttribute("Crop harvest")]
		Cropharvest,
		
		/// <remarks/>
		Cultivation,

		/// <remarks/>
		Defoliation,
		
		/// <remarks/>
		[XmlEnumAttribute("End crop")]
		Endcrop,
		
		/// <remarks/>
		[XmlEnumAttribute("End uptake")]
		Enduptake,
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[XmlType(Namespace = "nutrientbudget.example")]
	public enum CropProductYieldEnum
	{
		/// <remarks/>
		[XmlEnumAttribute("")]
		Undefined,
		
		/// <remarks/>
		[XmlEnumAttribute("T per ha")]
		tonnesperha,
		
		/// <remarks/>
		[XmlEnumAttribute("T DM/ha/yr")]
		tonnesdrymatterperHaYr,
	}
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[XmlType(Namespace = "nutrientbudget.example")]
	public enum CropResiduesEnum
	{

		/// <remarks/>
		[XmlEnumAttribute("")]
		Undefined,
		
		/// <remarks/>
		Retained,

		/// <remarks/>
		Grazed,

		/// <remarks/>
		Burnt,
		
		/// <remarks/>
		Removed,
	}
}
