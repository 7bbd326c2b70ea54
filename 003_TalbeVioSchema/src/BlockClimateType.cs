using System.Collections.Generic;
using System.Xml.Serialization;
using TalbeVio.Schema;
namespace TalbeVio.Schema {
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "overseer.org.nz")]
    public class BlockClimateType {
        private int meanAnnualRainfall_mmField;
        private bool meanAnnualRainfall_mmFieldSpecified;
        private double meanAnnualTemp_CField;
        private bool meanAnnualTemp_CFieldSpecified;
        private RainSeasonalityEnum rainfallSeasonalVariationField;
        private bool rainfallSeasonalVariationFieldSpecified;
        private PETEnum annualPETField;
        private bool annualPETFieldSpecified;
        private PETSeasonalityEnum seasonalPETVariationField;
        private bool seasonalPETVariationFieldSpecified;
        private double latitude_degField;
        private bool latitude_degFieldSpecified;
        private int altitude_mField;
        private bool altitude_mFieldSpecified;
        private int annualPET_mmField;
        private bool annualPET_mmFieldSpecified;
        private List<SnowFallType> snowFallField;

        [ValidationRequired]
        public void ValidateAltitude
            (IErrorContainer errorHandler,
             ErrorValueDictionary errorKeys) {
            if (this.Latitude_deg > 0 &&  this.Altitude_m <= 0) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockClimateType.Altitude", "Block altitude must be greater than 0 metres when latitude has been specified");
                return;
            }
        }

        [ValidationRequired]
        public void ValidateRainfall
            (IErrorContainer errorHandler, 
             ErrorValueDictionary errorKeys) {
            if (MeanAnnualRainfall_mm < 300 || MeanAnnualRainfall_mm > 6000) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockClimateType.MeanAnnualRainfall", "Mean annual rainfall is required and must be between 300 and 6000 mm/yr, inclusive. If rainfall > 6000 mm/yr, use 6000 mm/yr");
                return;
            }
        }

        [ValidationRequired]
        public void ValidateLatitudeLongtitude
            (IErrorContainer errorHandler,
             ErrorValueDictionary errorKeys)
        {
            if (Latitude_deg < 0) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockClimateType.Latitude","Latitude should be degrees South, and hence greater than zero"); 
                return;
            }
            if (Latitude_deg > 90) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockClimateType.Latitude", "Maximum latitude is 90º South");
            }
        }

        [ValidationRequired]
        public void ValidateMeanTemperature(
            IErrorContainer errorHandler,
            ErrorValueDictionary errorKeys) {
            if (this.MeanAnnualTemp_C < 0.0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockClimateType.Temperature", "Mean annual tempertature must be 1º C or higher");
                return;
            }
            if (this.MeanAnnualTemp_C == 0)
            {
                if (this.Latitude_deg > 0 && this.Altitude_m == 0)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockClimateType.Temperature", "The average altitude(m) is required when temperature is zero and latitude has been entered");
                    return;
                }
                if (this.Latitude_deg == 0 && this.Altitude_m > 0)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockClimateType.Temperature", "The average latitude South (º) is required when temperature is zero and altitude has been entered");
                    return;

                }
            }
        }

        [XmlArrayItem("SnowFall", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<SnowFallType> ListOfSnowFall {
            get {
                if (this.snowFallField == null) {
                    this.snowFallField = new List<SnowFallType>();
                }
                return this.snowFallField;
            }
            set {
                this.snowFallField = value;
            }
        }

        [XmlAttribute]
        public int AnnualPET_mm {
            get {
                return this.annualPET_mmField;
            }
            set {
                this.annualPET_mmField = value;
                this.annualPET_mmFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool AnnualPET_mmSpecified {
            get {
                return this.annualPET_mmFieldSpecified;
            }
            set {
                this.annualPET_mmFieldSpecified = value;
            }
        }

        [XmlAttribute]
        public int MeanAnnualRainfall_mm {
            get {
                return this.meanAnnualRainfall_mmField;
            }
            set {
                this.meanAnnualRainfall_mmField = value;
                this.meanAnnualRainfall_mmFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool MeanAnnualRainfall_mmSpecified {
            get {
                return this.meanAnnualRainfall_mmFieldSpecified;
            }
            set {
                this.meanAnnualRainfall_mmFieldSpecified = value;
            }
        }

        [XmlAttribute]
        public double MeanAnnualTemp_C {
            get {
                return this.meanAnnualTemp_CField;
            }
            set {
                this.meanAnnualTemp_CField = value;
                this.meanAnnualTemp_CFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool MeanAnnualTemp_CSpecified {
            get {
                return this.meanAnnualTemp_CFieldSpecified;
            }
            set {
                this.meanAnnualTemp_CFieldSpecified = value;
            }
        }

        [XmlAttribute]
        public RainSeasonalityEnum RainfallSeasonalVariation {
            get {
                return this.rainfallSeasonalVariationField;
            }
            set {
                this.rainfallSeasonalVariationField = value;
                this.rainfallSeasonalVariationFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool RainfallSeasonalVariationSpecified {
            get {
                return this.rainfallSeasonalVariationFieldSpecified;
            }
            set {
                this.rainfallSeasonalVariationFieldSpecified = value;
            }
        }

        [XmlAttribute]
        public PETEnum AnnualPET {
            get {
                return this.annualPETField;
            }
            set {
                this.annualPETField = value;
                this.annualPETFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool AnnualPETSpecified {
            get {
                return this.annualPETFieldSpecified;
            }
            set {
                this.annualPETFieldSpecified = value;
            }
        }

        [XmlAttribute]
        public PETSeasonalityEnum SeasonalPETVariation {
            get {
                return this.seasonalPETVariationField;
            }
            set {
                this.seasonalPETVariationField = value;
                this.seasonalPETVariationFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool SeasonalPETVariationSpecified {
            get {
                return this.seasonalPETVariationFieldSpecified;
            }
            set {
                this.seasonalPETVariationFieldSpecified = value;
            }
        }

        [XmlAttribute]
        public double Latitude_deg {
            get {
                return this.latitude_degField;
            }
            set {
                this.latitude_degField = value;
                this.latitude_degFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool Latitude_degSpecified {
            get {
                return this.latitude_degFieldSpecified;
            }
            set {
                this.latitude_degFieldSpecified = value;
            }
        }

        [XmlAttribute]
        public int Altitude_m {
            get {
                return this.altitude_mField;
            }
            set {
                this.altitude_mField = value;
                this.altitude_mFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool Altitude_mSpecified {
            get {
                return this.altitude_mFieldSpecified;
            }
            set {
                this.altitude_mFieldSpecified = value;
            }
        }
    }
}
