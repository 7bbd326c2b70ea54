/*
 * Holds the month and rotation length of one DCD application, read from and written to XML
 * attributes, and checks them through ValidateApplication, which adds any errors to the caller's
 * error container instead of throwing.
 */
namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public class DCDApplicationRotationType {

        private MonthEnum month;

        private int rotationLength;

        public void ValidateApplication(IErrorContainer errorHandler, ErrorValueDictionary errorKeys, bool rotationLengthRequired) {
            // An unset month keeps the enum's zero value, so that value counts as missing.
            if (this.Month == default(MonthEnum)) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "DCDApplicationRotationType.Month", "DCD application must have a valid month");
            }
            // The rotation length is checked only when the caller asks for it; zero or negative
            // fails. Both checks run on their own, so one call can add two errors.
            if (rotationLengthRequired && this.RotationLength <= 0) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "DCDApplicationRotationType.RotationLength", "The Rotation length field is required and must be greater than 0");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MonthEnum Month {
            get {
                return this.month;
            }
            set {
                this.month = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int RotationLength {
            get {
                return this.rotationLength;
            }
            set {
                this.rotationLength = value;
            }
        }
    }
}
