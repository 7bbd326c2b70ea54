namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class NutrientBudgetRemovedType {
        
        private NutrientBudgetLineType productField;
        
        private NutrientBudgetLineType effluentExportedField;
        
        private NutrientBudgetSupplementsAndResiduesType supplementsAndResiduesField;
        
        private NutrientBudgetWaterLeachingType waterField;
        
        private NutrientBudgetAtmosphericRemovedType atmosphericField;
        
        private NutrientBudgetTransferType transferField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetTransferType Transfer {
            get {
                if ((this.transferField == null)) {
                    this.transferField = new NutrientBudgetTransferType();
                }
                return this.transferField;
            }
            set {
                this.transferField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetAtmosphericRemovedType Atmospheric {
            get {
                if ((this.atmosphericField == null)) {
                    this.atmosphericField = new NutrientBudgetAtmosphericRemovedType();
                }
                return this.atmosphericField;
            }
            set {
                this.atmosphericField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetWaterLeachingType Water {
            get {
                if ((this.waterField == null)) {
                    this.waterField = new NutrientBudgetWaterLeachingType();
                }
                return this.waterField;
            }
            set {
                this.waterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Product {
            get {
                if ((this.productField == null)) {
                    this.productField = new NutrientBudgetLineType();
                }
                return this.productField;
            }
            set {
                this.productField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType EffluentExported {
            get {
                if ((this.effluentExportedField == null)) {
                    this.effluentExportedField = new NutrientBudgetLineType();
                }
                return this.effluentExportedField;
            }
            set {
                this.effluentExportedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetSupplementsAndResiduesType SupplementsAndResidues {
            get {
                if ((this.supplementsAndResiduesField == null)) {
                    this.supplementsAndResiduesField = new NutrientBudgetSupplementsAndResiduesType();
                }
                return this.supplementsAndResiduesField;
            }
            set {
                this.supplementsAndResiduesField = value;
            }
        }

        public System.Collections.Generic.List<NutrientBudgetLineType> ToList()
        {
            return new System.Collections.Generic.List<NutrientBudgetLineType>{
                SupplementsAndResidues.CropDefoliationProducts, Product, Water.Leaching, Water.RunOff
                , SupplementsAndResidues.Prunings, Atmospheric.FertiliserVolatisation, Atmospheric.Denitrification
                , Atmospheric.VolatisationOther, Water.SepticTank, SupplementsAndResidues.Residuals, Water.EffluentToPond
                , SupplementsAndResidues.Supplements, Water.DykeOutWash, Atmospheric.VolatisationUrine
                , Atmospheric.DenitrificationUrine, Water.Urine, EffluentExported
                , Transfer.ToPaddock, Transfer.FromPaddock, Transfer.FromWinteringPad, Transfer.ToWinteringPad
                , Water.Drainage
            };
        }
    }
}
