namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public partial class ModelClimateRequest : TalbeVioModelRequestItem {
        
        private NearestTownEnum nearestTownField;
        
        private RegionEnum regionField;
        
        private double latitude_degField;
        
        private bool latitude_degFieldSpecified;
        
        private int altitude_mField;
        
        private bool altitude_mFieldSpecified;
        
        private int distanceFromCoast_kmField;
        
        private bool distanceFromCoast_kmFieldSpecified;
        
        private int annualRainFallField;
        
        private SlopeEnum slopeField;
        
        private ClimateModelResult resultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SlopeEnum Slope {
            get {
                return this.slopeField;
            }
            set {
                this.slopeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AnnualRainFall {
            get {
                return this.annualRainFallField;
            }
            set {
                this.annualRainFallField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int DistanceFromCoast_km {
            get {
                return this.distanceFromCoast_kmField;
            }
            set {
                this.distanceFromCoast_kmField = value;
                this.distanceFromCoast_kmFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DistanceFromCoast_kmSpecified {
            get {
                return this.distanceFromCoast_kmFieldSpecified;
            }
            set {
                this.distanceFromCoast_kmFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RegionEnum Region {
            get {
                return this.regionField;
            }
            set {
                this.regionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NearestTownEnum NearestTown {
            get {
                return this.nearestTownField;
            }
            set {
                this.nearestTownField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Latitude_deg {
            get {
                return this.latitude_degField;
            }
            set {
                this.latitude_degField = value;
                this.latitude_degFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Latitude_degSpecified {
            get {
                return this.latitude_degFieldSpecified;
            }
            set {
                this.latitude_degFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Altitude_m {
            get {
                return this.altitude_mField;
            }
            set {
                this.altitude_mField = value;
                this.altitude_mFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Altitude_mSpecified {
            get {
                return this.altitude_mFieldSpecified;
            }
            set {
                this.altitude_mFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ClimateModelResult Result {
            get {
                if ((this.resultField == null)) {
                    this.resultField = new ClimateModelResult();
                }
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}
