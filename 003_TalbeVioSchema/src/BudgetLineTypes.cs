using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TalbeVio.Schema
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "overseer.org.nz")]
    [XmlInclude(typeof(RYNutrientBudgetLineType))]
    public class NutrientBudgetLineType
    {
        private List<NutrientItemType> listOfNutrientsField;
        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("NutrientItem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<NutrientItemType> ListOfNutrients
        {
            get
            {
                if (this.listOfNutrientsField == null)
                {
                    this.listOfNutrientsField = new List<NutrientItemType>();
                }
                return this.listOfNutrientsField;
            }
            set { this.listOfNutrientsField = value; }
        }

        public Double GetValue(NutrientEnum nutrient)
        {
            return ListOfNutrients.Get(nutrient).Value;
        }

        public void PlusEquals(NutrientBudgetLineType source)
        {
            PlusEquals(source, 1);
        }

        public void PlusEquals(NutrientBudgetLineType source, Double multiplicationFactor)
        {
            ListOfNutrients.PlusEquals(source.ListOfNutrients, multiplicationFactor);
        }

        public void Copy(NutrientBudgetLineType source)
        {
            ListOfNutrients.Copy(source.ListOfNutrients);
        }

        public static NutrientBudgetLineType Negate(NutrientBudgetLineType source)
        {
            NutrientBudgetLineType negatedLineType = new NutrientBudgetLineType();
            foreach (NutrientItemType nutrientItem in source.ListOfNutrients)
            {
                negatedLineType.ListOfNutrients.Add(new NutrientItemType() { Nutrient = nutrientItem.Nutrient, Value = (nutrientItem.Value * ((double)-1)) });
            }
            return negatedLineType;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "overseer.org.nz")]
    public class RYNutrientBudgetLineType : NutrientBudgetLineType
    {
        private Int32 allField;
        [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Int32 All { get { return this.allField; } set { this.allField = value; } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "overseer.org.nz")]
    [XmlInclude(typeof(NutrientBudgetInOrganicType))]
    [XmlInclude(typeof(NutrientBudgetOrganicType))]
    [XmlInclude(typeof(NutrientBudgetAtmosphericRemovedType))]
    [XmlInclude(typeof(NutrientBudgetWaterLeachingType))]
    [XmlInclude(typeof(NutrientBudgetEffluentAddedType))]
    [XmlInclude(typeof(NutrientBudgetSupplementsAndResiduesType))]
    [XmlInclude(typeof(NutrientBudgetTransferType))]
    [XmlInclude(typeof(NutrientBudgetSupplementsAddedType))]
    [XmlInclude(typeof(NutrientBudgetAtmosphericAddedType))]
    [XmlInclude(typeof(NutrientBudgetFertiliserType))]
    public class NutrientBudgetMultiplePool
    {
        private NutrientBudgetLineType totalField;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Total
        {
            get
            {
                if (this.totalField == null)
                {
                    this.totalField = new NutrientBudgetLineType();
                }
                return this.totalField;
            }
            set { this.totalField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "overseer.org.nz")]
    public class NutrientBudgetTransferType : NutrientBudgetMultiplePool
    {
        private NutrientBudgetLineType toPaddockField;
        private NutrientBudgetLineType fromPaddockField;
        private NutrientBudgetLineType fromWinteringPadField;
        private NutrientBudgetLineType toWinteringPadField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType FromPaddock
        {
            get
            {
                if ((this.fromPaddockField == null))
                {
                    this.fromPaddockField = new NutrientBudgetLineType();
                }
                return this.fromPaddockField;
            }
            set { this.fromPaddockField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType ToPaddock
        {
            get
            {
                if ((this.toPaddockField == null))
                {
                    this.toPaddockField = new NutrientBudgetLineType();
                }
                return this.toPaddockField;
            }
            set { this.toPaddockField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType FromWinteringPad
        {
            get
            {
                if ((this.fromWinteringPadField == null))
                {
                    this.fromWinteringPadField = new NutrientBudgetLineType();
                }
                return this.fromWinteringPadField;
            }
            set { this.fromWinteringPadField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType ToWinteringPad
        {
            get
            {
                if ((this.toWinteringPadField == null))
                {
                    this.toWinteringPadField = new NutrientBudgetLineType();
                }
                return this.toWinteringPadField;
            }
            set { this.toWinteringPadField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "overseer.org.nz")]
    public class NutrientBudgetInOrganicType : NutrientBudgetMultiplePool
    {
        private NutrientBudgetLineType slowReleaseField;
        private NutrientBudgetLineType adsorptionField;
        private NutrientBudgetLineType limeDissolutionField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType SlowRelease
        {
            get
            {
                if ((this.slowReleaseField == null))
                {
                    this.slowReleaseField = new NutrientBudgetLineType();
                }
                return this.slowReleaseField;
            }
            set { this.slowReleaseField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Adsorption
        {
            get
            {
                if ((this.adsorptionField == null))
                {
                    this.adsorptionField = new NutrientBudgetLineType();
                }
                return this.adsorptionField;
            }
            set { this.adsorptionField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType LimeDissolution
        {
            get
            {
                if ((this.limeDissolutionField == null))
                {
                    this.limeDissolutionField = new NutrientBudgetLineType();
                }
                return this.limeDissolutionField;
            }
            set { this.limeDissolutionField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "overseer.org.nz")]
    public class NutrientBudgetOrganicType : NutrientBudgetMultiplePool
    {
        private NutrientBudgetLineType mineralisationField;
        private NutrientBudgetLineType immobilisationField;
        private NutrientBudgetLineType pondAccumulationField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Mineralisation
        {
            get
            {
                if ((this.mineralisationField == null))
                {
                    this.mineralisationField = new NutrientBudgetLineType();
                }
                return this.mineralisationField;
            }
            set { this.mineralisationField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Immobilisation
        {
            get
            {
                if ((this.immobilisationField == null))
                {
                    this.immobilisationField = new NutrientBudgetLineType();
                }
                return this.immobilisationField;
            }
            set { this.immobilisationField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType PondAccumulation
        {
            get
            {
                if ((this.pondAccumulationField == null))
                {
                    this.pondAccumulationField = new NutrientBudgetLineType();
                }
                return this.pondAccumulationField;
            }
            set { this.pondAccumulationField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "overseer.org.nz")]
    public class NutrientBudgetSupplementsAndResiduesType : NutrientBudgetMultiplePool
    {
        private NutrientBudgetLineType supplementsSold;
        private NutrientBudgetLineType exportedCropResidues;
        private NutrientBudgetLineType exportedCropDefoliationProducts;
        private NutrientBudgetLineType exportedFruitTreePrunings;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Supplements
        {
            get
            {
                if ((this.supplementsSold == null))
                {
                    this.supplementsSold = new NutrientBudgetLineType();
                }
                return this.supplementsSold;
            }
            set { this.supplementsSold = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Residuals
        {
            get
            {
                if ((this.exportedCropResidues == null))
                {
                    this.exportedCropResidues = new NutrientBudgetLineType();
                }
                return this.exportedCropResidues;
            }
            set { this.exportedCropResidues = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType CropDefoliationProducts
        {
            get
            {
                if ((this.exportedCropDefoliationProducts == null))
                {
                    this.exportedCropDefoliationProducts = new NutrientBudgetLineType();
                }
                return this.exportedCropDefoliationProducts;
            }
            set { this.exportedCropDefoliationProducts = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Prunings
        {
            get
            {
                if ((this.exportedFruitTreePrunings == null))
                {
                    this.exportedFruitTreePrunings = new NutrientBudgetLineType();
                }
                return this.exportedFruitTreePrunings;
            }
            set { this.exportedFruitTreePrunings = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "overseer.org.nz")]
    public class NutrientBudgetAtmosphericRemovedType : NutrientBudgetMultiplePool
    {
        private NutrientBudgetLineType volatisationOtherField;
        private NutrientBudgetLineType volatisationurineField;
        private NutrientBudgetLineType denitrificationField;
        private NutrientBudgetLineType denitrificationUrineField;
        private NutrientBudgetLineType fertiliserVolatisationField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType VolatisationOther
        {
            get
            {
                if ((this.volatisationOtherField == null))
                {
                    this.volatisationOtherField = new NutrientBudgetLineType();
                }
                return this.volatisationOtherField;
            }
            set { this.volatisationOtherField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType VolatisationUrine
        {
            get
            {
                if ((this.volatisationurineField == null))
                {
                    this.volatisationurineField = new NutrientBudgetLineType();
                }
                return this.volatisationurineField;
            }
            set { this.volatisationurineField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Denitrification
        {
            get
            {
                if ((this.denitrificationField == null))
                {
                    this.denitrificationField = new NutrientBudgetLineType();
                }
                return this.denitrificationField;
            }
            set { this.denitrificationField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType DenitrificationUrine
        {
            get
            {
                if ((this.denitrificationUrineField == null))
                {
                    this.denitrificationUrineField = new NutrientBudgetLineType();
                }
                return this.denitrificationUrineField;
            }
            set { this.denitrificationUrineField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType FertiliserVolatisation
        {
            get
            {
                if ((this.fertiliserVolatisationField == null))
                {
                    this.fertiliserVolatisationField = new NutrientBudgetLineType();
                }
                return this.fertiliserVolatisationField;
            }
            set { this.fertiliserVolatisationField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "overseer.org.nz")]
    public class NutrientBudgetWaterLeachingType : NutrientBudgetMultiplePool
    {
        private NutrientBudgetLineType leachingField;
        private NutrientBudgetLineType runoffField;
        private NutrientBudgetLineType dykeOutWashField;
        private NutrientBudgetLineType urineField;
        private NutrientBudgetLineType drainageField;
        private NutrientBudgetLineType effluentToPondField;
        private NutrientBudgetLineType septicField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Leaching
        {
            get
            {
                if ((this.leachingField == null))
                {
                    this.leachingField = new NutrientBudgetLineType();
                }
                return this.leachingField;
            }
            set { this.leachingField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType RunOff
        {
            get
            {
                if ((this.runoffField == null))
                {
                    this.runoffField = new NutrientBudgetLineType();
                }
                return this.runoffField;
            }
            set { this.runoffField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType DykeOutWash
        {
            get
            {
                if ((this.dykeOutWashField == null))
                {
                    this.dykeOutWashField = new NutrientBudgetLineType();
                }
                return this.dykeOutWashField;
            }
            set { this.dykeOutWashField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Urine
        {
            get
            {
                if ((this.urineField == null))
                {
                    this.urineField = new NutrientBudgetLineType();
                }
                return this.urineField;
            }
            set { this.urineField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Drainage
        {
            get
            {
                if ((this.drainageField == null))
                {
                    this.drainageField = new NutrientBudgetLineType();
                }
                return this.drainageField;
            }
            set { this.drainageField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType EffluentToPond
        {
            get
            {
                if ((this.effluentToPondField == null))
                {
                    this.effluentToPondField = new NutrientBudgetLineType();
                }
                return this.effluentToPondField;
            }
            set { this.effluentToPondField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType SepticTank
        {
            get
            {
                if ((this.septicField == null))
                {
                    this.septicField = new NutrientBudgetLineType();
                }
                return this.septicField;
            }
            set { this.septicField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "overseer.org.nz")]
    public class NutrientBudgetEffluentAddedType : NutrientBudgetMultiplePool
    {
        private NutrientBudgetLineType liquidField;
        private NutrientBudgetLineType solidField;
        private NutrientBudgetLineType septicField;
        private NutrientBudgetLineType importedLiquidField;
        private NutrientBudgetLineType importedSolidsField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Liquid
        {
            get
            {
                if ((this.liquidField == null))
                {
                    this.liquidField = new NutrientBudgetLineType();
                }
                return this.liquidField;
            }
            set { this.liquidField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Solids
        {
            get
            {
                if ((this.solidField == null))
                {
                    this.solidField = new NutrientBudgetLineType();
                }
                return this.solidField;
            }
            set { this.solidField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Septic
        {
            get
            {
                if ((this.septicField == null))
                {
                    this.septicField = new NutrientBudgetLineType();
                }
                return this.septicField;
            }
            set { this.septicField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType ImportedLiquid
        {
            get
            {
                if ((this.importedLiquidField == null))
                {
                    this.importedLiquidField = new NutrientBudgetLineType();
                }
                return this.importedLiquidField;
            }
            set { this.importedLiquidField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType ImportedSolids
        {
            get
            {
                if ((this.importedSolidsField == null))
                {
                    this.importedSolidsField = new NutrientBudgetLineType();
                }
                return this.importedSolidsField;
            }
            set { this.importedSolidsField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "overseer.org.nz")]
    public class NutrientBudgetSupplementsAddedType : NutrientBudgetMultiplePool
    {
        private NutrientBudgetLineType importedField;
        private NutrientBudgetLineType storageField;
        private NutrientBudgetLineType paddocksField;
        private NutrientBudgetLineType drenchField;
        private NutrientBudgetLineType houseField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Imported
        {
            get
            {
                if ((this.importedField == null))
                {
                    this.importedField = new NutrientBudgetLineType();
                }
                return this.importedField;
            }
            set { this.importedField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Storage
        {
            get
            {
                if ((this.storageField == null))
                {
                    this.storageField = new NutrientBudgetLineType();
                }
                return this.storageField;
            }
            set { this.storageField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Paddocks
        {
            get
            {
                if ((this.paddocksField == null))
                {
                    this.paddocksField = new NutrientBudgetLineType();
                }
                return this.paddocksField;
            }
            set { this.paddocksField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Drench
        {
            get
            {
                if ((this.drenchField == null))
                {
                    this.drenchField = new NutrientBudgetLineType();
                }
                return this.drenchField;
            }
            set { this.drenchField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType House
        {
            get
            {
                if ((this.houseField == null))
                {
                    this.houseField = new NutrientBudgetLineType();
                }
                return this.houseField;
            }
            set { this.houseField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "overseer.org.nz")]
    public class NutrientBudgetAtmosphericAddedType : NutrientBudgetMultiplePool
    {
        private NutrientBudgetLineType rainField;
        private NutrientBudgetLineType biologicalField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Rain
        {
            get
            {
                if ((this.rainField == null))
                {
                    this.rainField = new NutrientBudgetLineType();
                }
                return this.rainField;
            }
            set { this.rainField = value; }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NutrientBudgetLineType Biological
        {
            get
            {
                if ((this.biologicalField == null))
                {
                    this.biologicalField = new NutrientBudgetLineType();
                }
                return this.biologicalField;
            }
            set { this.biologicalField = value; }
        }
    }
}
