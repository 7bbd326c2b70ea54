/*
 * Holds four numeric figures for a scenario report on top of the members inherited from
 * ScenarioReportType, and XmlSerializer maps each one to an unqualified child element in the
 * overseer.org.nz namespace.
 */
namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class ScenarioEnergyUseReportType : ScenarioReportType {
        
        /// <summary>
        /// Each backing field starts at 0.0, so a figure that is never assigned reads back as zero
        /// instead of being missing.
        /// </summary>
        private double fuelAndElectricityField;
        
        private double fertiliserAndLimeField;
        
        private double nitrogenFertilisersField;
        
        private double othersField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FuelAndElectricity {
            get {
                return this.fuelAndElectricityField;
            }
            // Stores the value as given, with no range check, so negative, NaN or infinite values
            // pass through unchanged.
            set {
                this.fuelAndElectricityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FertiliserAndLime {
            get {
                return this.fertiliserAndLimeField;
            }
            set {
                this.fertiliserAndLimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double NitrogenFertilisers {
            get {
                return this.nitrogenFertilisersField;
            }
            set {
                this.nitrogenFertilisersField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Others {
            get {
                return this.othersField;
            }
            // No Specified flag is declared next to this setter, unlike PondLossIncluded in the
            // phosphorus report, so a zero value and an omitted element are not told apart here.
            set {
                this.othersField = value;
            }
        }
    }
}
