using System.Xml.Serialization;
namespace TalbeVio.Schema
{
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "overseer.org.nz")]
    public class NutrientProductTypeNutrientAnalysisNAnalysis
    {
        private double n_Mixed_ConcField;
        private double n_Urea_ConcField;
        private bool n_Urea_ConcFieldSpecified;
        private double n_DAP_ConcField;
        private bool n_DAP_ConcFieldSpecified;
        private double n_OtherNH4_ConcField;
        private bool n_OtherNH4_ConcFieldSpecified;
        private double n_NO3_ConcField;
        private bool n_NO3_ConcFieldSpecified;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public double N_Mixed_Conc {
            get {
                return this.n_Mixed_ConcField;
            }
            set {
                this.n_Mixed_ConcField = value;
                this.n_Mixed_ConcSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool n_Mixed_ConcSpecified
        {
            get
            {
                return this.n_Mixed_ConcFieldSpecified;
            }
            set
            {
                this.n_Mixed_ConcFieldSpecified = value;
            }
        }
        private bool n_Mixed_ConcFieldSpecified=true;

        public double Get(NutrientNTypeEnum value)
        {
            switch (value)
            {
                case NutrientNTypeEnum.DAP:
                    return N_DAP_Conc;
                case NutrientNTypeEnum.Mixed:
                    return N_Mixed_Conc;
                case NutrientNTypeEnum.NO3:
                    return N_NO3_Conc;
                case NutrientNTypeEnum.OtherNH4:
                    return N_OtherNH4_Conc;
                case NutrientNTypeEnum.Urea:
                    return N_Urea_Conc;
                default:
                    return 0;
            }
        }

        public double Set(NutrientNTypeEnum item, double newValue)
        {
            switch (item)
            {
                case NutrientNTypeEnum.DAP:
                    return N_DAP_Conc = newValue;
                case NutrientNTypeEnum.Mixed:
                    return N_Mixed_Conc = newValue;
                case NutrientNTypeEnum.NO3:
                    return N_NO3_Conc = newValue;
                case NutrientNTypeEnum.OtherNH4:
                    return N_OtherNH4_Conc = newValue;
                case NutrientNTypeEnum.Urea:
                    return N_Urea_Conc = newValue;
                default:
                    return 0;
            }
        }

        public void PlusEquals(NutrientNTypeEnum property, double value)
        {
            switch (property)
            {
                case NutrientNTypeEnum.DAP:
                    N_DAP_Conc += value;
                    break;
                case NutrientNTypeEnum.Mixed:
                    N_Mixed_Conc += value;
                    break;
                case NutrientNTypeEnum.NO3:
                    N_NO3_Conc += value;
                    break;
                case NutrientNTypeEnum.OtherNH4:
                    N_OtherNH4_Conc += value;
                    break;
                case NutrientNTypeEnum.Urea:
                    N_Urea_Conc += value;
                    break;
                default:
                    break;
            }
        }

        public void PlusEquals(NutrientProductTypeNutrientAnalysisNAnalysis source)
        {
            PlusEquals(source, 1);
        }

        public void PlusEquals(NutrientProductTypeNutrientAnalysisNAnalysis source,double multiplicationFactor)
        {
            PlusEquals(NutrientNTypeEnum.DAP, source.N_DAP_Conc * multiplicationFactor);
            PlusEquals(NutrientNTypeEnum.Mixed, source.N_Mixed_Conc * multiplicationFactor);
            PlusEquals(NutrientNTypeEnum.NO3, source.N_NO3_Conc * multiplicationFactor);
            PlusEquals(NutrientNTypeEnum.OtherNH4, source.N_OtherNH4_Conc * multiplicationFactor);
            PlusEquals(NutrientNTypeEnum.Urea, source.N_Urea_Conc * multiplicationFactor);
        }

        public NutrientProductTypeNutrientAnalysisNAnalysis MinusEquals(NutrientProductTypeNutrientAnalysisNAnalysis source)
        {
            N_Urea_Conc -= source.N_Urea_Conc;
            N_DAP_Conc -= source.N_DAP_Conc;
            N_OtherNH4_Conc -= source.N_OtherNH4_Conc;
            N_NO3_Conc -= source.N_NO3_Conc;
            N_Mixed_Conc -= source.N_Mixed_Conc;
            return this;
        }

        public void Copy(NutrientProductTypeNutrientAnalysisNAnalysis source)
        {
            N_Urea_Conc = source.N_Urea_Conc;
            N_DAP_Conc = source.N_DAP_Conc;
            N_OtherNH4_Conc = source.N_OtherNH4_Conc;
            N_NO3_Conc = source.N_NO3_Conc;
            N_Mixed_Conc = source.N_Mixed_Conc;
        }

        public NutrientProductTypeNutrientAnalysisNAnalysis Clone()
        {
            var newItem = new NutrientProductTypeNutrientAnalysisNAnalysis();
            newItem.Copy(this);
            return newItem;
        }

        public double Sum()
        {
            return N_DAP_Conc + N_Mixed_Conc + N_NO3_Conc + N_OtherNH4_Conc + N_Urea_Conc;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double N_Urea_Conc {
            get {
                return this.n_Urea_ConcField;
            }
            set {
                this.n_Urea_ConcField = value;
                this.n_Urea_ConcFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool N_Urea_ConcSpecified {
            get {
                return this.n_Urea_ConcFieldSpecified;
            }
            set {
                this.n_Urea_ConcFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double N_DAP_Conc {
            get {
                return this.n_DAP_ConcField;
            }
            set {
                this.n_DAP_ConcField = value;
                this.n_DAP_ConcFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool N_DAP_ConcSpecified {
            get {
                return this.n_DAP_ConcFieldSpecified;
            }
            set {
                this.n_DAP_ConcFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double N_OtherNH4_Conc {
            get {
                return this.n_OtherNH4_ConcField;
            }
            set {
                this.n_OtherNH4_ConcField = value;
                this.n_OtherNH4_ConcFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool N_OtherNH4_ConcSpecified {
            get {
                return this.n_OtherNH4_ConcFieldSpecified;
            }
            set {
                this.n_OtherNH4_ConcFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double N_NO3_Conc {
            get {
                return this.n_NO3_ConcField;
            }
            set {
                this.n_NO3_ConcField = value;
                this.n_NO3_ConcFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool N_NO3_ConcSpecified {
            get {
                return this.n_NO3_ConcFieldSpecified;
            }
            set {
                this.n_NO3_ConcFieldSpecified = value;
            }
        }
    }
}
