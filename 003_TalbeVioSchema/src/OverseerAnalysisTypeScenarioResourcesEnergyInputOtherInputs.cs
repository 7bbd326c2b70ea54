using System.Xml.Serialization;
namespace TalbeVio.Schema { 
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "2.0.50727.3082")]
    public class OverseerAnalysisTypeScenarioResourcesEnergyInputOtherInputs {
        private int seed_kgYrField;
        private bool seed_kgYrFieldSpecified;
        private int herbicide_lYrField;
        private bool herbicide_lYrFieldSpecified;
        private int acidsAndAlkalis_lYrField;
        private bool acidsAndAlkalis_lYrFieldSpecified;
        private int animalRemedies_lYrField;
        private bool animalRemedies_lYrFieldSpecified;
        private int animalHealthSupplements_lYrField;
        private bool animalHealthSupplements_lYrFieldSpecified;
        private int otherChemicals_lkgYrField;
        private bool otherChemicals_lkgYrFieldSpecified;
        private int raceAggregates_m3YrField;
        private bool raceAggregates_m3YrFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int RaceAggregates_m3Yr {
            get {
                return this.raceAggregates_m3YrField;
            }
            set {
                this.raceAggregates_m3YrField = value;
                this.raceAggregates_m3YrFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RaceAggregates_m3YrSpecified {
            get {
                return this.raceAggregates_m3YrFieldSpecified;
            }
            set {
                this.raceAggregates_m3YrFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int OtherChemicals_lkgYr {
            get {
                return this.otherChemicals_lkgYrField;
            }
            set {
                this.otherChemicals_lkgYrField = value;
                this.otherChemicals_lkgYrFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherChemicals_lkgYrSpecified {
            get {
                return this.otherChemicals_lkgYrFieldSpecified;
            }
            set {
                this.otherChemicals_lkgYrFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AnimalHealthSupplements_lYr {
            get {
                return this.animalHealthSupplements_lYrField;
            }
            set {
                this.animalHealthSupplements_lYrField = value;
                this.animalHealthSupplements_lYrFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnimalHealthSupplements_lYrSpecified {
            get {
                return this.animalHealthSupplements_lYrFieldSpecified;
            }
            set {
                this.animalHealthSupplements_lYrFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AnimalRemedies_lYr {
            get {
                return this.animalRemedies_lYrField;
            }
            set {
                this.animalRemedies_lYrField = value;
                this.animalRemedies_lYrFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnimalRemedies_lYrSpecified {
            get {
                return this.animalRemedies_lYrFieldSpecified;
            }
            set {
                this.animalRemedies_lYrFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AcidsAndAlkalis_lYr {
            get {
                return this.acidsAndAlkalis_lYrField;
            }
            set {
                this.acidsAndAlkalis_lYrField = value;
                this.acidsAndAlkalis_lYrFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AcidsAndAlkalis_lYrSpecified {
            get {
                return this.acidsAndAlkalis_lYrFieldSpecified;
            }
            set {
                this.acidsAndAlkalis_lYrFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Herbicide_lYr {
            get {
                return this.herbicide_lYrField;
            }
            set {
                this.herbicide_lYrField = value;
                this.herbicide_lYrFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Herbicide_lYrSpecified {
            get {
                return this.herbicide_lYrFieldSpecified;
            }
            set {
                this.herbicide_lYrFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Seed_kgYr {
            get {
                return this.seed_kgYrField;
            }
            set {
                this.seed_kgYrField = value;
                this.seed_kgYrFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Seed_kgYrSpecified {
            get {
                return this.seed_kgYrFieldSpecified;
            }
            set {
                this.seed_kgYrFieldSpecified = value;
            }
        }

        public bool HasValues()
        {
            return Seed_kgYr + Herbicide_lYr + AcidsAndAlkalis_lYr + AnimalRemedies_lYr + AnimalHealthSupplements_lYr 
                + OtherChemicals_lkgYr + RaceAggregates_m3Yr > 0;
        }
    }
}
