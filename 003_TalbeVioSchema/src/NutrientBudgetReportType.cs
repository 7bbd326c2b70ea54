using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace TalbeVio.Schema
{
    [GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="nutrientbudget.example")]
    public class NutrientBudgetReportType
    {
        private NutrientBudgetAddedType nutrientsAddedField;

        private NutrientBudgetRemovedType nutrientsremovedField;

        private NutrientBudgetChangeType changeInPoolsField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetAddedType NutrientsAdded
        {
            get
            {
                if (this.nutrientsAddedField == null)
                {
                    this.nutrientsAddedField = new NutrientBudgetAddedType();
                }
                return this.nutrientsAddedField;
            }
            set
            {
                this.nutrientsAddedField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetRemovedType NutrientsRemoved
        {
            get
            {
                if (this.nutrientsremovedField == null)
                {
                    this.nutrientsremovedField = new NutrientBudgetRemovedType();
                }
                return this.nutrientsremovedField;
            }
            set
            {
                this.nutrientsremovedField = value;
            }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetChangeType ChangeInPools
        {
            get
            {
                if (this.changeInPoolsField == null)
                {
                    this.changeInPoolsField = new NutrientBudgetChangeType();
                }
                return this.changeInPoolsField;
            }
            set
            {
                this.changeInPoolsField = value;
            }
        }

        public List<NutrientBudgetLineType> GetInputs() 
        {
            var inputs = NutrientsAdded.ToList();
            return inputs.Concat(ChangeInPools.GetInputs()).ToList();
        }

        public List<NutrientBudgetLineType> GetOutputs()
        {
            var outputs = NutrientsRemoved.ToList();
            return outputs.Concat(ChangeInPools.GetOutputs()).ToList();
        }
    }
}
