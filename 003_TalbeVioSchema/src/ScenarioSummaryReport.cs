namespace TalbeVio.Schema {
	using System.Xml.Serialization;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
	public class ScenarioSummaryNutrientLossReportType {
		
		private ReportUnitItemType lossToWaterPField;
		
		private ReportUnitItemExtendedType lossToWaterNField;
		
		private ReportUnitItemType lossToEffluentPField;
		
		private ReportUnitItemType lossToEffluentNField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ReportUnitItemType LossToWaterP {
			get {
				if ((this.lossToWaterPField == null)) {
					this.lossToWaterPField = new ReportUnitItemType();
				}
				return this.lossToWaterPField;
			}
			set {
				this.lossToWaterPField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ReportUnitItemExtendedType LossToWaterN {
			get {
				if ((this.lossToWaterNField == null)) {
					this.lossToWaterNField = new ReportUnitItemExtendedType();
				}
				return this.lossToWaterNField;
			}
			set {
				this.lossToWaterNField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ReportUnitItemType LossToEffluentP {
			get {
				if ((this.lossToEffluentPField == null)) {
					this.lossToEffluentPField = new ReportUnitItemType();
				}
				return this.lossToEffluentPField;
			}
			set {
				this.lossToEffluentPField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ReportUnitItemType LossToEffluentN {
			get {
				if ((this.lossToEffluentNField == null)) {
					this.lossToEffluentNField = new ReportUnitItemType();
				}
				return this.lossToEffluentNField;
			}
			set {
				this.lossToEffluentNField = value;
			}
		}
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
	public class ScenarioSummaryProductionReportType {
		
		private ReportUnitItemExtendedType farmSurplusNField;
		
		private ReportUnitItemExtendedType conversionEfficencyNField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ReportUnitItemExtendedType FarmSurplusN {
			get {
				if ((this.farmSurplusNField == null)) {
					this.farmSurplusNField = new ReportUnitItemExtendedType();
				}
				return this.farmSurplusNField;
			}
			set {
				this.farmSurplusNField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ReportUnitItemExtendedType ConversionEfficencyN {
			get {
				if ((this.conversionEfficencyNField == null)) {
					this.conversionEfficencyNField = new ReportUnitItemExtendedType();
				}
				return this.conversionEfficencyNField;
			}
			set {
				this.conversionEfficencyNField = value;
			}
		}
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
	public class ScenarioSummaryPastoralEffluentReportType {
		
		private ReportUnitItemType currentlyReceivingField;
		
		private ReportUnitItemType achieveRequirementField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ReportUnitItemType CurrentlyReceiving {
			get {
				if ((this.currentlyReceivingField == null)) {
					this.currentlyReceivingField = new ReportUnitItemType();
				}
				return this.currentlyReceivingField;
			}
			set {
				this.currentlyReceivingField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ReportUnitItemType AchieveRequirement150kg {
			get {
				if ((this.achieveRequirementField == null)) {
					this.achieveRequirementField = new ReportUnitItemType();
				}
				return this.achieveRequirementField;
			}
			set {
				this.achieveRequirementField = value;
			}
		}
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class ScenarioSummaryReportType : ScenarioReportType {
		
		private ScenarioSummaryNutrientLossReportType nutrientLossField;
		
		private ScenarioSummaryProductionReportType productionEfficencyNField;
		
		private ScenarioSummaryPastoralEffluentReportType pastoralEffluentField;
		
		private double inventoryBasedEmissionsField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ScenarioSummaryNutrientLossReportType NutrientLoss {
			get {
				if ((this.nutrientLossField == null)) {
					this.nutrientLossField = new ScenarioSummaryNutrientLossReportType();
				}
				return this.nutrientLossField;
			}
			set {
				this.nutrientLossField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ScenarioSummaryProductionReportType ProductionEfficiency {
			get {
				if ((this.productionEfficencyNField == null)) {
					this.productionEfficencyNField = new ScenarioSummaryProductionReportType();
				}
				return this.productionEfficencyNField;
			}
			set {
				this.productionEfficencyNField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ScenarioSummaryPastoralEffluentReportType PastoralEffluent {
			get {
				if ((this.pastoralEffluentField == null)) {
					this.pastoralEffluentField = new ScenarioSummaryPastoralEffluentReportType();
				}
				return this.pastoralEffluentField;
			}
			set {
				this.pastoralEffluentField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double InventoryBasedEmissions {
			get {
				return this.inventoryBasedEmissionsField;
			}
			set {
				this.inventoryBasedEmissionsField = value;
			}
		}
	}
}
