namespace TalbeVio.Schema {
	using System.Xml.Serialization;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class BlockRelativeYieldReportType : BlockReportType {
		
		private RYNutrientBudgetLineType maintenanceAppliedNutrientsField;
		
		private RYNutrientBudgetLineType currentNutrientsField;
		
		private RYNutrientBudgetLineType specifiedFertiliserNutrientsField;
		
		private RYNutrientBudgetLineType noPhosphorusAtMaintenanceNutrientsField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("MaintenanceApplied", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
		public RYNutrientBudgetLineType MaintenanceApplied {
			get {
				if ((this.maintenanceAppliedNutrientsField == null)) {
					this.maintenanceAppliedNutrientsField = new RYNutrientBudgetLineType();
				}
				return this.maintenanceAppliedNutrientsField;
			}
			set {
				this.maintenanceAppliedNutrientsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("CurrentFertiliser", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
		public RYNutrientBudgetLineType CurrentFertiliser {
			get {
				if ((this.currentNutrientsField == null)) {
					this.currentNutrientsField = new RYNutrientBudgetLineType();
				}
				return this.currentNutrientsField;
			}
			set {
				this.currentNutrientsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("SpecifiedFertiliser", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
		public RYNutrientBudgetLineType SpecifiedFertiliser {
			get {
				if ((this.specifiedFertiliserNutrientsField == null)) {
					this.specifiedFertiliserNutrientsField = new RYNutrientBudgetLineType();
				}
				return this.specifiedFertiliserNutrientsField;
			}
			set {
				this.specifiedFertiliserNutrientsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("NoPhosphorusAtMaintenance", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
		public RYNutrientBudgetLineType NoPhosphorusAtMaintenance {
			get {
				if ((this.noPhosphorusAtMaintenanceNutrientsField == null)) {
					this.noPhosphorusAtMaintenanceNutrientsField = new RYNutrientBudgetLineType();
				}
				return this.noPhosphorusAtMaintenanceNutrientsField;
			}
			set {
				this.noPhosphorusAtMaintenanceNutrientsField = value;
			}
		}
	}
}
