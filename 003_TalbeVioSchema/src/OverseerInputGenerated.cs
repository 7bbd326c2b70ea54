namespace TalbeVio.Schema
{
    using System.Xml.Serialization;
    using System.Collections.Generic;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public class OverseerAnalysisTypeScenarioResources
    {
        
        private System.Collections.Generic.List<LivestockEnterpriseType> listOfEnterprisesField;
        
        private System.Collections.Generic.List<BlockType> listOfBlocksField;
        
        private System.Collections.Generic.List<StructureType> listOfStructuresField;
        
        private System.Collections.Generic.List<SupplementType> listOfSupplementsField;
        
        private NitrateInhibitorType nitrateInhibitorField;
        
        private System.Collections.Generic.List<NutrientProductType> listOfNutrientProductsField;
        
        private OverseerAnalysisTypeScenarioResourcesAnimalHealth animalHealthField;
        
        private OverseerAnalysisTypeScenarioResourcesAnimalDistribution animalDistributionField;
        
        private System.Collections.Generic.List<WetlandType> listOfNaturalWetlandsField;
        
        private GreenHouseGasEnergyFootprintType greenHouseGasEnergyFootprint;

        private bool greenHouseGasEnergyFootprintSpecified;

        [System.Xml.Serialization.XmlArrayItemAttribute("LivestockEnterprise", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<LivestockEnterpriseType> ListOfEnterprises
        {
            get
            {
                if ((this.listOfEnterprisesField == null))
                {
                    this.listOfEnterprisesField = new System.Collections.Generic.List<LivestockEnterpriseType>();
                }
                return this.listOfEnterprisesField;
            }
            set
            {
                this.listOfEnterprisesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Block", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<BlockType> ListOfBlocks
        {
            get
            {
                if ((this.listOfBlocksField == null))
                {
                    this.listOfBlocksField = new System.Collections.Generic.List<BlockType>();
                }
                return this.listOfBlocksField;
            }
            set
            {
                this.listOfBlocksField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Structure", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<StructureType> ListOfStructures
        {
            get
            {
                if ((this.listOfStructuresField == null))
                {
                    this.listOfStructuresField = new System.Collections.Generic.List<StructureType>();
                }
                return this.listOfStructuresField;
            }
            set
            {
                this.listOfStructuresField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Supplement", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<SupplementType> ListOfSupplements
        {
            get
            {
                if ((this.listOfSupplementsField == null))
                {
                    this.listOfSupplementsField = new System.Collections.Generic.List<SupplementType>();
                }
                return this.listOfSupplementsField;
            }
            set
            {
                this.listOfSupplementsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NitrateInhibitorType NitrateInhibitor
        {
            get
            {
                if ((this.nitrateInhibitorField == null))
                {
                    this.nitrateInhibitorField = new NitrateInhibitorType();
                }
                return this.nitrateInhibitorField;
            }
            set
            {
                this.nitrateInhibitorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GreenHouseGasEnergyFootprintType GreenHouseGasEnergyFootprint
        {
            get
            {
                if (this.greenHouseGasEnergyFootprint == null)
                {
                    this.greenHouseGasEnergyFootprint = new GreenHouseGasEnergyFootprintType();
                }
                return this.greenHouseGasEnergyFootprint;
            }
            set
            {
                this.greenHouseGasEnergyFootprint = value;
                this.greenHouseGasEnergyFootprintSpecified = value != null;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GreenHouseGasEnergyFootprintSpecified
        {
            get
            {
                return this.greenHouseGasEnergyFootprintSpecified;
            }
            set
            {
                this.greenHouseGasEnergyFootprintSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("NutrientProduct", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<NutrientProductType> ListOfNutrientProducts
        {
            get
            {
                if ((this.listOfNutrientProductsField == null))
                {
                    this.listOfNutrientProductsField = new System.Collections.Generic.List<NutrientProductType>();
                }
                return this.listOfNutrientProductsField;
            }
            set
            {
                this.listOfNutrientProductsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OverseerAnalysisTypeScenarioResourcesAnimalHealth AnimalHealth
        {
            get
            {
                if ((this.animalHealthField == null))
                {
                    this.animalHealthField = new OverseerAnalysisTypeScenarioResourcesAnimalHealth();
                }
                return this.animalHealthField;
            }
            set
            {
                this.animalHealthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OverseerAnalysisTypeScenarioResourcesAnimalDistribution AnimalDistribution
        {
            get
            {
                if ((this.animalDistributionField == null))
                {
                    this.animalDistributionField = new OverseerAnalysisTypeScenarioResourcesAnimalDistribution();
                }
                return this.animalDistributionField;
            }
            set
            {
                this.animalDistributionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Wetland", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<WetlandType> ListOfNaturalWetlands
        {
            get
            {
                if ((this.listOfNaturalWetlandsField == null))
                {
                    this.listOfNaturalWetlandsField = new System.Collections.Generic.List<WetlandType>();
                }
                return this.listOfNaturalWetlandsField;
            }
            set
            {
                this.listOfNaturalWetlandsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class NitrateInhibitorType
    {
        
        private bool isUsedField;

        private bool isUsedFieldSpecified;

        private int longTermFactorField;

        private bool longTermFactorFieldSpecified;
        
        private bool fertTimeField;

        private bool fertTimeFieldSpecified;

        private System.Collections.Generic.List<DCDApplicationRotationType> _DCDApplications = new System.Collections.Generic.List<DCDApplicationRotationType>();

        [System.Xml.Serialization.XmlArrayItemAttribute("Application", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<DCDApplicationRotationType> ListOfApplications
        {
            get
            {
                if (this._DCDApplications == null)
                {
                    _DCDApplications = new List<DCDApplicationRotationType>();
                }
                return this._DCDApplications;
            }
            set
            {
                this._DCDApplications = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsUsed
        {
            get
            {
                return this.isUsedField;
            }
            set
            {
                this.isUsedField = value;
                this.isUsedFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsUsedSpecified
        {
            get
            {
                return this.isUsedFieldSpecified;
            }
            set
            {
                this.isUsedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int LongTermFactor
        {
            get
            {
                if (!LongTermFactorSpecified)
                {
                    return 100;
                }
                else
                {
                    return this.longTermFactorField;
                }
            }
            set
            {
                this.longTermFactorField = value;
                this.longTermFactorFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LongTermFactorSpecified
        {
            get
            {
                return this.longTermFactorFieldSpecified;
            }
            set
            {
                this.longTermFactorFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool NFertiliserAppliedWithinSevenDays
        {
            get
            {
                return this.fertTimeField;
            }
            set
            {
                this.fertTimeField = value;
                this.fertTimeFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NFertiliserAppliedWithinSevenDaysSpecified
        {
            get
            {
                return this.fertTimeFieldSpecified;
            }
            set
            {
                this.fertTimeFieldSpecified = value;
            }
        }

        [ValidationRequired]
        public void ValidateMonthOfApplication(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.IsUsed && this.ListOfApplications.IsEmpty())
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "NitrateInhibitor.MonthApplication", "There must be at least one month of application specified for DCD nitrate inhibitor application");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public class OverseerAnalysisTypeScenarioResourcesEnergyInput
    {
        
        private OverseerAnalysisTypeScenarioResourcesEnergyInputFuel fuelField;
        
        private OverseerAnalysisTypeScenarioResourcesEnergyInputElectricity electricityField;
        
        private OverseerAnalysisTypeScenarioResourcesEnergyInputOtherInputs otherInputsField;
        
        private OverseerAnalysisTypeScenarioResourcesEnergyInputContractingServices contractingServicesField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OverseerAnalysisTypeScenarioResourcesEnergyInputFuel Fuel
        {
            get
            {
                if ((this.fuelField == null))
                {
                    this.fuelField = new OverseerAnalysisTypeScenarioResourcesEnergyInputFuel();
                }
                return this.fuelField;
            }
            set
            {
                this.fuelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OverseerAnalysisTypeScenarioResourcesEnergyInputElectricity Electricity
        {
            get
            {
                if ((this.electricityField == null))
                {
                    this.electricityField = new OverseerAnalysisTypeScenarioResourcesEnergyInputElectricity();
                }
                return this.electricityField;
            }
            set
            {
                this.electricityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OverseerAnalysisTypeScenarioResourcesEnergyInputOtherInputs OtherInputs
        {
            get
            {
                if ((this.otherInputsField == null))
                {
                    this.otherInputsField = new OverseerAnalysisTypeScenarioResourcesEnergyInputOtherInputs();
                }
                return this.otherInputsField;
            }
            set
            {
                this.otherInputsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OverseerAnalysisTypeScenarioResourcesEnergyInputContractingServices ContractingServices
        {
            get
            {
                if ((this.contractingServicesField == null))
                {
                    this.contractingServicesField = new OverseerAnalysisTypeScenarioResourcesEnergyInputContractingServices();
                }
                return this.contractingServicesField;
            }
            set
            {
                this.contractingServicesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public class OverseerAnalysisTypeScenarioResourcesEnergyInputFuel
    {
        
        private int amountPetrol_lYrField;

        private bool amountPetrol_lYrFieldSpecified;

        private int amountDiesel_lYrField;

        private bool amountDiesel_lYrFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AmountPetrol_lYr
        {
            get
            {
                return this.amountPetrol_lYrField;
            }
            set
            {
                this.amountPetrol_lYrField = value;
                this.amountPetrol_lYrFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AmountPetrol_lYrSpecified
        {
            get
            {
                return this.amountPetrol_lYrFieldSpecified;
            }
            set
            {
                this.amountPetrol_lYrFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AmountDiesel_lYr
        {
            get
            {
                return this.amountDiesel_lYrField;
            }
            set
            {
                this.amountDiesel_lYrField = value;
                this.amountDiesel_lYrFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AmountDiesel_lYrSpecified
        {
            get
            {
                return this.amountDiesel_lYrFieldSpecified;
            }
            set
            {
                this.amountDiesel_lYrFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public class OverseerAnalysisTypeScenarioResourcesEnergyInputElectricity
    {
        
        private ElectricityTotalEnum totalForField;

        private bool totalForFieldSpecified;

        private int amount_kWhYrField;

        private bool amount_kWhYrFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ElectricityTotalEnum TotalFor
        {
            get
            {
                return this.totalForField;
            }
            set
            {
                this.totalForField = value;
                this.totalForFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalForSpecified
        {
            get
            {
                return this.totalForFieldSpecified;
            }
            set
            {
                this.totalForFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Amount_kWhYr
        {
            get
            {
                return this.amount_kWhYrField;
            }
            set
            {
                this.amount_kWhYrField = value;
                this.amount_kWhYrFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Amount_kWhYrSpecified
        {
            get
            {
                return this.amount_kWhYrFieldSpecified;
            }
            set
            {
                this.amount_kWhYrFieldSpecified = value;
            }
        }

    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public class OverseerAnalysisTypeScenarioResourcesEnergyInputContractingServices
    {
        
        private int ploughing_haField;

        private bool ploughing_haFieldSpecified;

        private int cultivating_haField;

        private bool cultivating_haFieldSpecified;

        private int discing_haField;

        private bool discing_haFieldSpecified;

        private int rolling_haField;

        private bool rolling_haFieldSpecified;

        private int powerHarrowing_haField;

        private bool powerHarrowing_haFieldSpecified;

        private int lightHarrowing_haField;

        private bool lightHarrowing_haFieldSpecified;

        private int conventionalDrilling_haField;

        private bool conventionalDrilling_haFieldSpecified;

        private int directDrilling_haField;

        private bool directDrilling_haFieldSpecified;

        private int spraying_haField;

        private bool spraying_haFieldSpecified;

        private int fertiliserSpreading_haField;

        private bool fertiliserSpreading_haFieldSpecified;

        private int aerialTopDressing_haField;

        private bool aerialTopDressing_haFieldSpecified;

        private int aerialSpraying_haField;

        private bool aerialSpraying_haFieldSpecified;

        private int mowingConditioning_haField;

        private bool mowingConditioning_haFieldSpecified;

        private int hayRakingOrTedding_haField;

        private bool hayRakingOrTedding_haFieldSpecified;

        private int balingOrWrapping_tField;

        private bool balingOrWrapping_tFieldSpecified;

        private int hayPickup_tField;

        private bool hayPickup_tFieldSpecified;

        private int forageHarvesting_tField;

        private bool forageHarvesting_tFieldSpecified;

        private int roadCartage_tkmField;

        private bool roadCartage_tkmFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Ploughing_ha
        {
            get
            {
                return this.ploughing_haField;
            }
            set
            {
                this.ploughing_haField = value;
                this.ploughing_haFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Ploughing_haSpecified
        {
            get
            {
                return this.ploughing_haFieldSpecified;
            }
            set
            {
                this.ploughing_haFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Cultivating_ha
        {
            get
            {
                return this.cultivating_haField;
            }
            set
            {
                this.cultivating_haField = value;
                this.cultivating_haFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Cultivating_haSpecified
        {
            get
            {
                return this.cultivating_haFieldSpecified;
            }
            set
            {
                this.cultivating_haFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Discing_ha
        {
            get
            {
                return this.discing_haField;
            }
            set
            {
                this.discing_haField = value;
                this.discing_haFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Discing_haSpecified
        {
            get
            {
                return this.discing_haFieldSpecified;
            }
            set
            {
                this.discing_haFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Rolling_ha
        {
            get
            {
                return this.rolling_haField;
            }
            set
            {
                this.rolling_haField = value;
                this.rolling_haFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Rolling_haSpecified
        {
            get
            {
                return this.rolling_haFieldSpecified;
            }
            set
            {
                this.rolling_haFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int PowerHarrowing_ha
        {
            get
            {
                return this.powerHarrowing_haField;
            }
            set
            {
                this.powerHarrowing_haField = value;
                this.powerHarrowing_haFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PowerHarrowing_haSpecified
        {
            get
            {
                return this.powerHarrowing_haFieldSpecified;
            }
            set
            {
                this.powerHarrowing_haFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int LightHarrowing_ha
        {
            get
            {
                return this.lightHarrowing_haField;
            }
            set
            {
                this.lightHarrowing_haField = value;
                this.lightHarrowing_haFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LightHarrowing_haSpecified
        {
            get
            {
                return this.lightHarrowing_haFieldSpecified;
            }
            set
            {
                this.lightHarrowing_haFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ConventionalDrilling_ha
        {
            get
            {
                return this.conventionalDrilling_haField;
            }
            set
            {
                this.conventionalDrilling_haField = value;
                this.conventionalDrilling_haFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConventionalDrilling_haSpecified
        {
            get
            {
                return this.conventionalDrilling_haFieldSpecified;
            }
            set
            {
                this.conventionalDrilling_haFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int DirectDrilling_ha
        {
            get
            {
                return this.directDrilling_haField;
            }
            set
            {
                this.directDrilling_haField = value;
                this.directDrilling_haFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DirectDrilling_haSpecified
        {
            get
            {
                return this.directDrilling_haFieldSpecified;
            }
            set
            {
                this.directDrilling_haFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Spraying_ha
        {
            get
            {
                return this.spraying_haField;
            }
            set
            {
                this.spraying_haField = value;
                this.spraying_haFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Spraying_haSpecified
        {
            get
            {
                return this.spraying_haFieldSpecified;
            }
            set
            {
                this.spraying_haFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FertiliserSpreading_ha
        {
            get
            {
                return this.fertiliserSpreading_haField;
            }
            set
            {
                this.fertiliserSpreading_haField = value;
                this.fertiliserSpreading_haFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FertiliserSpreading_haSpecified
        {
            get
            {
                return this.fertiliserSpreading_haFieldSpecified;
            }
            set
            {
                this.fertiliserSpreading_haFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AerialTopDressing_ha
        {
            get
            {
                return this.aerialTopDressing_haField;
            }
            set
            {
                this.aerialTopDressing_haField = value;
                this.aerialTopDressing_haFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AerialTopDressing_haSpecified
        {
            get
            {
                return this.aerialTopDressing_haFieldSpecified;
            }
            set
            {
                this.aerialTopDressing_haFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AerialSpraying_ha
        {
            get
            {
                return this.aerialSpraying_haField;
            }
            set
            {
                this.aerialSpraying_haField = value;
                this.aerialSpraying_haFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AerialSpraying_haSpecified
        {
            get
            {
                return this.aerialSpraying_haFieldSpecified;
            }
            set
            {
                this.aerialSpraying_haFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MowingConditioning_ha
        {
            get
            {
                return this.mowingConditioning_haField;
            }
            set
            {
                this.mowingConditioning_haField = value;
                this.mowingConditioning_haFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MowingConditioning_haSpecified
        {
            get
            {
                return this.mowingConditioning_haFieldSpecified;
            }
            set
            {
                this.mowingConditioning_haFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int HayRakingOrTedding_ha
        {
            get
            {
                return this.hayRakingOrTedding_haField;
            }
            set
            {
                this.hayRakingOrTedding_haField = value;
                this.hayRakingOrTedding_haFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HayRakingOrTedding_haSpecified
        {
            get
            {
                return this.hayRakingOrTedding_haFieldSpecified;
            }
            set
            {
                this.hayRakingOrTedding_haFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int BalingOrWrapping_t
        {
            get
            {
                return this.balingOrWrapping_tField;
            }
            set
            {
                this.balingOrWrapping_tField = value;
                this.balingOrWrapping_tFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BalingOrWrapping_tSpecified
        {
            get
            {
                return this.balingOrWrapping_tFieldSpecified;
            }
            set
            {
                this.balingOrWrapping_tFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int HayPickup_t
        {
            get
            {
                return this.hayPickup_tField;
            }
            set
            {
                this.hayPickup_tField = value;
                this.hayPickup_tFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HayPickup_tSpecified
        {
            get
            {
                return this.hayPickup_tFieldSpecified;
            }
            set
            {
                this.hayPickup_tFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ForageHarvesting_t
        {
            get
            {
                return this.forageHarvesting_tField;
            }
            set
            {
                this.forageHarvesting_tField = value;
                this.forageHarvesting_tFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ForageHarvesting_tSpecified
        {
            get
            {
                return this.forageHarvesting_tFieldSpecified;
            }
            set
            {
                this.forageHarvesting_tFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int RoadCartage_tkm
        {
            get
            {
                return this.roadCartage_tkmField;
            }
            set
            {
                this.roadCartage_tkmField = value;
                this.roadCartage_tkmFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RoadCartage_tkmSpecified
        {
            get
            {
                return this.roadCartage_tkmFieldSpecified;
            }
            set
            {
                this.roadCartage_tkmFieldSpecified = value;
            }
        }

        public bool HasValues()
        {
            return this.Ploughing_ha > 0 || this.Cultivating_ha > 0 || this.Discing_ha > 0 || this.Rolling_ha > 0 || this.PowerHarrowing_ha > 0 || this.LightHarrowing_ha > 0 || this.ConventionalDrilling_ha > 0 || this.DirectDrilling_ha > 0 || this.Spraying_ha > 0 || this.FertiliserSpreading_ha > 0 ||  this.AerialTopDressing_ha > 0 || this.AerialSpraying_ha > 0 || this.MowingConditioning_ha > 0 || this.HayRakingOrTedding_ha > 0 || this.BalingOrWrapping_t > 0 || this.HayPickup_t > 0 || this.ForageHarvesting_t > 0 || this.RoadCartage_tkm > 0;
        }

        public void GetArray(ref double[] contracting)
        {
            contracting = new double[18];

            contracting[0] = Ploughing_ha;
            contracting[1] = Cultivating_ha;
            contracting[2] = Discing_ha;
            contracting[3] = Rolling_ha;
            contracting[4] = PowerHarrowing_ha;
            contracting[5] = LightHarrowing_ha;
            contracting[6] = ConventionalDrilling_ha;
            contracting[7] = DirectDrilling_ha;
            contracting[8] = Spraying_ha;
            contracting[9] = FertiliserSpreading_ha;
            contracting[10] = AerialTopDressing_ha;
            contracting[11] = AerialSpraying_ha;
            contracting[12] = MowingConditioning_ha;
            contracting[13] = HayRakingOrTedding_ha;
            contracting[14] = BalingOrWrapping_t;
            contracting[15] = HayPickup_t;
            contracting[16] = ForageHarvesting_t;
            contracting[17] = RoadCartage_tkm;
 
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public class OverseerAnalysisTypeScenarioResourcesAnimalHealth
    {
        
        private System.Collections.Generic.List<AnimalHealthProductType> listOfAnimalHealthProductsField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("AnimalHealthProduct", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<AnimalHealthProductType> ListOfAnimalHealthProducts
        {
            get
            {
                if ((this.listOfAnimalHealthProductsField == null))
                {
                    this.listOfAnimalHealthProductsField = new System.Collections.Generic.List<AnimalHealthProductType>();
                }
                return this.listOfAnimalHealthProductsField;
            }
            set
            {
                this.listOfAnimalHealthProductsField = value;
            }
        }
    }
}
