namespace TalbeVio.Schema
{


    /// <summary>
    /// Added by Nutrient Budget
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class NutrientBudgetAddedType {
        
        private NutrientBudgetLineType irrigationField;
        
        private NutrientBudgetFertiliserType fertiliserField;
        
        private NutrientBudgetAtmosphericAddedType atmosphericField;
        
        private NutrientBudgetSupplementsAddedType supplementsField;
        
        private NutrientBudgetEffluentAddedType effluentField;
        
        /// <summary>
        /// Returns all items within this collection as a List.
        /// </summary>
        /// <remarks>Useful for iteration. The List itself is a copy of the item so it does not need to be disposed of after use.</remarks>
        public System.Collections.Generic.List<NutrientBudgetLineType> ToList()
        {
            return new System.Collections.Generic.List<NutrientBudgetLineType>()
                {
                    this.Atmospheric.Biological,
                    this.Atmospheric.Rain,
                    this.Effluent.Liquid,
                    this.Effluent.Solids,
                    this.Effluent.Septic,
                    this.Fertiliser.DCD,
                    this.Fertiliser.LiquidImported,
                    this.Fertiliser.Lime,
                    this.Fertiliser.Nutrients,
                    this.Fertiliser.Other,
                    this.Fertiliser.Spray,
                    this.Fertiliser.Effluent,
                    this.Irrigation,
                    this.Supplements.Drench,
                    this.Supplements.Imported,
                    this.Supplements.Paddocks,
                    this.Supplements.Storage 
                    };
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Irrigation {
            get {
                if ((this.irrigationField == null)) {
                    this.irrigationField = new NutrientBudgetLineType();
                }
                return this.irrigationField;
            }
            set {
                this.irrigationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetFertiliserType Fertiliser {
            get {
                if ((this.fertiliserField == null)) {
                    this.fertiliserField = new NutrientBudgetFertiliserType();
                }
                return this.fertiliserField;
            }
            set {
                this.fertiliserField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetAtmosphericAddedType Atmospheric {
            get {
                if ((this.atmosphericField == null)) {
                    this.atmosphericField = new NutrientBudgetAtmosphericAddedType();
                }
                return this.atmosphericField;
            }
            set {
                this.atmosphericField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetSupplementsAddedType Supplements {
            get {
                if ((this.supplementsField == null)) {
                    this.supplementsField = new NutrientBudgetSupplementsAddedType();
                }
                return this.supplementsField;
            }
            set {
                this.supplementsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetEffluentAddedType Effluent {
            get {
                if ((this.effluentField == null)) {
                    this.effluentField = new NutrientBudgetEffluentAddedType();
                }
                return this.effluentField;
            }
            set {
                this.effluentField = value;
            }
        }
    }
}
