namespace TalbeVio.Schema {
    [System.CodeDom.Compiler.GeneratedCodeAttribute(@"System.Xml", @"2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class EmissionsReportType {
        
        private double electricalField;
        
        private double fuelField;
        
        private double manufacturingNfertField;
        
        private double dissolutionNfertField;
        
        private double fuelFertiliserNTransportField;
        
        private double fertiliserSpreadNFertiliserField;
        
        private double nitrogenFertiliserTotalField;
        
        private double fertiliserField;
        
        private double fuelFertiliserTransportField;
        
        private double fertiliserSpreadFertiliserField;
        
        private double organicManufacturingField;
        
        private double fuelFertiliserOtherTransportField;
        
        private double fertiliserSpreadFertiliserOtherField;
        
        private double fertiliserAndOrganicInputsTotalField;
        
        private double limeField;
        
        private double dissolutionlimeField;
        
        private double fuelFertiliserLimeTransportField;
        
        private double fertiliserSpreadLimeField;
        
        private double limeTotalField;
        
        private double supplementImportedField;
        
        private double fuelSuppInTransportField;
        
        private double fuelMakeSupplementField;
        
        private double fuelSupplementFeedingField;
        
        private double supplementsTotalField;
        
        private double fuelAnimalTransportBroughtField;
        
        private double fuelAnimalTransportDairyReplacementsField;
        
        private double fuelAnimalTransportWinterOffField;
        
        private double animalTransportTotalField;
        
        private double animalHealthField;
        
        private double refrigerateLossField;
        
        private double plasticField;
        
        private double regrassingField;
        
        private double otherField;
        
        private double chemicalParasiteField;
        
        private double chemicalSpraysField;
        
        private double chemicalOtherField;
        
        private double otherTotalField;
        
        private double replacementField;
        
        private double winterOffField;
        
        private double capitalField;
        
        private double totalField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Electrical {
            get {
                return this.electricalField;
            }
            set {
                this.electricalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Fuel {
            get {
                return this.fuelField;
            }
            set {
                this.fuelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FertiliserNManufacturing {
            get {
                return this.manufacturingNfertField;
            }
            set {
                this.manufacturingNfertField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FertiliserNDissolution {
            get {
                return this.dissolutionNfertField;
            }
            set {
                this.dissolutionNfertField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FuelFertiliserNTransport {
            get {
                return this.fuelFertiliserNTransportField;
            }
            set {
                this.fuelFertiliserNTransportField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FertiliserSpreadNFertiliser {
            get {
                return this.fertiliserSpreadNFertiliserField;
            }
            set {
                this.fertiliserSpreadNFertiliserField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double NitrogenFertiliserTotal {
            get {
                return this.nitrogenFertiliserTotalField;
            }
            set {
                this.nitrogenFertiliserTotalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Fertiliser {
            get {
                return this.fertiliserField;
            }
            set {
                this.fertiliserField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FuelFertiliserTransport {
            get {
                return this.fuelFertiliserTransportField;
            }
            set {
                this.fuelFertiliserTransportField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FertiliserSpreadFertiliser {
            get {
                return this.fertiliserSpreadFertiliserField;
            }
            set {
                this.fertiliserSpreadFertiliserField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double OrganicManufacturing {
            get {
                return this.organicManufacturingField;
            }
            set {
                this.organicManufacturingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FuelFertiliserOtherTransport {
            get {
                return this.fuelFertiliserOtherTransportField;
            }
            set {
                this.fuelFertiliserOtherTransportField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FertiliserSpreadFertiliserOther {
            get {
                return this.fertiliserSpreadFertiliserOtherField;
            }
            set {
                this.fertiliserSpreadFertiliserOtherField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FertiliserAndOrganicInputsTotal {
            get {
                return this.fertiliserAndOrganicInputsTotalField;
            }
            set {
                this.fertiliserAndOrganicInputsTotalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Lime {
            get {
                return this.limeField;
            }
            set {
                this.limeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double DissolutionLime {
            get {
                return this.dissolutionlimeField;
            }
            set {
                this.dissolutionlimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FuelFertiliserLimeTransport {
            get {
                return this.fuelFertiliserLimeTransportField;
            }
            set {
                this.fuelFertiliserLimeTransportField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FertiliserSpreadLime {
            get {
                return this.fertiliserSpreadLimeField;
            }
            set {
                this.fertiliserSpreadLimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double LimeTotal {
            get {
                return this.limeTotalField;
            }
            set {
                this.limeTotalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double SupplementImported {
            get {
                return this.supplementImportedField;
            }
            set {
                this.supplementImportedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FuelSuppInTransport {
            get {
                return this.fuelSuppInTransportField;
            }
            set {
                this.fuelSuppInTransportField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FuelMakeSupplement {
            get {
                return this.fuelMakeSupplementField;
            }
            set {
                this.fuelMakeSupplementField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FuelSupplementFeeding {
            get {
                return this.fuelSupplementFeedingField;
            }
            set {
                this.fuelSupplementFeedingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double SupplementsTotal {
            get {
                return this.supplementsTotalField;
            }
            set {
                this.supplementsTotalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FuelAnimalTransportBrought {
            get {
                return this.fuelAnimalTransportBroughtField;
            }
            set {
                this.fuelAnimalTransportBroughtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FuelAnimalTransportDairyReplacements {
            get {
                return this.fuelAnimalTransportDairyReplacementsField;
            }
            set {
                this.fuelAnimalTransportDairyReplacementsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FuelAnimalTransportWinterOff {
            get {
                return this.fuelAnimalTransportWinterOffField;
            }
            set {
                this.fuelAnimalTransportWinterOffField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double AnimalTransportTotal {
            get {
                return this.animalTransportTotalField;
            }
            set {
                this.animalTransportTotalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double AnimalHealth {
            get {
                return this.animalHealthField;
            }
            set {
                this.animalHealthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double RefrigerateLoss {
            get {
                return this.refrigerateLossField;
            }
            set {
                this.refrigerateLossField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Plastic {
            get {
                return this.plasticField;
            }
            set {
                this.plasticField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Regrassing {
            get {
                return this.regrassingField;
            }
            set {
                this.regrassingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Other {
            get {
                return this.otherField;
            }
            set {
                this.otherField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double ChemicalParasite {
            get {
                return this.chemicalParasiteField;
            }
            set {
                this.chemicalParasiteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double ChemicalSprays {
            get {
                return this.chemicalSpraysField;
            }
            set {
                this.chemicalSpraysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double ChemicalOther {
            get {
                return this.chemicalOtherField;
            }
            set {
                this.chemicalOtherField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double OtherTotal {
            get {
                return this.otherTotalField;
            }
            set {
                this.otherTotalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Total {
            get {
                return this.totalField;
            }
            set {
                this.totalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Replacement {
            get {
                return this.replacementField;
            }
            set {
                this.replacementField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double WinterOff {
            get {
                return this.winterOffField;
            }
            set {
                this.winterOffField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Capital {
            get {
                return this.capitalField;
            }
            set {
                this.capitalField = value;
            }
        }
    }
}
