namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public partial class ClimateModelResult : OverseeerEngineModelResult {
        
        private double annualTemperatureField;
        
        private bool annualTemperatureFieldSpecified;
        
        private int evaporationField;
        
        private bool evaporationFieldSpecified;
        
        private int annualPET_mmField;
        
        private bool annualPET_mmFieldSpecified;
        
        private PETEnum annualPETField;
        
        private PETSeasonalityEnum seasonalPETField;
        
        private HydrophobicityEnum hydrophobicityField;
        
        private RainSeasonalityEnum rainfallSeasonalVariation;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public int AnnualPET_mm {
            get {
                return this.annualPET_mmField;
            }
            set {
                this.annualPET_mmField = value;
                this.annualPET_mmFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnnualPET_mmSpecified {
            get {
                return this.annualPET_mmFieldSpecified;
            }
            set {
                this.annualPET_mmFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public int PotentialEvaporation {
            get {
                return this.evaporationField;
            }
            set {
                this.evaporationField = value;
                this.evaporationFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PotentialEvaporationSpecified {
            get {
                return this.evaporationFieldSpecified;
            }
            set {
                this.evaporationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public double Temperature {
            get {
                return this.annualTemperatureField;
            }
            set {
                this.annualTemperatureField = value;
                this.annualTemperatureFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TemperatureSpecified {
            get {
                return this.annualTemperatureFieldSpecified;
            }
            set {
                this.annualTemperatureFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PETEnum AnnualPET {
            get {
                return this.annualPETField;
            }
            set {
                this.annualPETField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PETSeasonalityEnum SeasonalPET {
            get {
                return this.seasonalPETField;
            }
            set {
                this.seasonalPETField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public HydrophobicityEnum Hydrophobicity {
            get {
                return this.hydrophobicityField;
            }
            set {
                this.hydrophobicityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RainSeasonalityEnum RainfallSeasonalVariation {
            get {
                return this.rainfallSeasonalVariation;
            }
            set {
                this.rainfallSeasonalVariation = value;
            }
        }
    }
}
