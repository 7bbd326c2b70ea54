namespace TalbeVio.Schema {
	using System.Xml.Serialization;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class BlockMaintenanceNutrientBudgetReportType : BlockReportType {
		
		private NutrientBudgetLineType fertiliserNutrientsField;
		
		private NutrientBudgetLineType effluentNutrientsField;
		
		private RYNutrientBudgetLineType relativeYieldField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public NutrientBudgetLineType FertiliserNutrients {
			get {
				if ((this.fertiliserNutrientsField == null)) {
					this.fertiliserNutrientsField = new NutrientBudgetLineType();
				}
				return this.fertiliserNutrientsField;
			}
			set {
				this.fertiliserNutrientsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public NutrientBudgetLineType EffluentNutrients {
			get {
				if ((this.effluentNutrientsField == null)) {
					this.effluentNutrientsField = new NutrientBudgetLineType();
				}
				return this.effluentNutrientsField;
			}
			set {
				this.effluentNutrientsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public RYNutrientBudgetLineType PredictedRelativeYield {
			get {
				if ((this.relativeYieldField == null)) {
					this.relativeYieldField = new RYNutrientBudgetLineType();
				}
				return this.relativeYieldField;
			}
			set {
				this.relativeYieldField = value;
			}
		}
	}
}
