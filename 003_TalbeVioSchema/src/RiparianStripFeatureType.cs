namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    using System.Linq;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class RiparianStripFeatureType : BaseRiparianStripFeatureType {
        
        private System.Collections.Generic.List<RiparianBlockContributionTypeItem> listOfBlocksField;
        
        private RiparianConditionEnum conditionField;
        
        private bool conditionFieldSpecified;
        
        private int outsideFarmSourceAmountField;
        
        private bool outsideFarmSourceAmountFieldSpecified;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<RiparianBlockContributionTypeItem> ListOfBlocks {
            get {
                if ((this.listOfBlocksField == null)) {
                    this.listOfBlocksField = new System.Collections.Generic.List<RiparianBlockContributionTypeItem>();
                }

                return this.listOfBlocksField;
            }
            set {
                this.listOfBlocksField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int OutsideFarmSourceAmount {
            get {
                return this.outsideFarmSourceAmountField;
            }
            set {
                this.outsideFarmSourceAmountField = value;
                this.outsideFarmSourceAmountFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OutsideFarmSourceAmountSpecified {
            get {
                return this.outsideFarmSourceAmountFieldSpecified;
            }
            set {
                this.outsideFarmSourceAmountFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RiparianConditionEnum Condition {
            get {
                return this.conditionField;
            }
            set {
                this.conditionField = value;
                this.conditionFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConditionSpecified {
            get {
                return this.conditionFieldSpecified;
            }
            set {
                this.conditionFieldSpecified = value;
            }
        }

        public override string GetFriendlyName()
        {
            string name = base.GetFriendlyName();

            if (string.IsNullOrWhiteSpace(name)) return "Riparian";

            return name;
        }

        public override bool HasValues()
        {
            return ListOfBlocks.Any() ||
                   Condition != RiparianConditionEnum.Undefined ||
                   OutsideFarmSourceAmount > 0 ||
                   base.HasValues();
        }

        [ValidationRequired()]
        public void ValidateRunOffSources(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            int totalRunOffSource = ListOfBlocks.Sum(p => p.Value) + OutsideFarmSourceAmount;

            if (HasValues())
            {
                if (totalRunOffSource > 0 && totalRunOffSource != 100)
                {
                    SchemaValidationHelper.AddError(
                        errorHandler, errorKeys, "RiparianStripFeatureType.RunOffSources",
                        string.Format("Run off from all sources should add up to 100% for Riparian block {0}",
                                      Name));
                }
            }
            else
            {
                if (totalRunOffSource > 0)
                {
                    SchemaValidationHelper.AddError(
                        errorHandler, errorKeys, "RiparianStripFeatureType.RunOffSources",
                        string.Format("Run off from sources has been specified for Riparian block {0} but no riparian data has been entered",
                                      Name));
                }
            }
        }

        [ValidationRequired()]
        public void ValidateStripTypeCondition(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (HasValues() && Condition == RiparianConditionEnum.Undefined)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "RiparianStripFeatureType.Condition",
                        string.Format("Riparian condition is requied for Riparian block {0}", Name));
            }
        }

        [ValidationRequired()]
        public void ValidateDataRequiredOnRunOffSources(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            int totalRunOffSource = ListOfBlocks.Sum(p => p.Value);

            if (totalRunOffSource > 0 && !HasValues())
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "RiparianStripFeatureType.Required",
                                                string.Format("Riparian block {0} with Id {1} must contain valid data if there are blocks contributing as a source of runoff", 
                                                Name, ID));
            }
        }        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public class RiparianBlockContributionTypeItem {
        
        private int blockIDField;
        
        private bool blockIDFieldSpecified;
        
        private int valueField;
        
        private bool valueFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int BlockID {
            get {
                return this.blockIDField;
            }
            set {
                this.blockIDField = value;
                this.blockIDFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BlockIDSpecified {
            get {
                return this.blockIDFieldSpecified;
            }
            set {
                this.blockIDFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.valueFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValueSpecified {
            get {
                return this.valueFieldSpecified;
            }
            set {
                this.valueFieldSpecified = value;
            }
        }
    }
}
