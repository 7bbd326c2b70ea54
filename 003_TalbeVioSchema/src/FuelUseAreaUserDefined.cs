/*
 * Adds a free-text activity name to a fuel-use entry and checks that both its fuel amount and its
 * area are positive. The check is a ValidationRequired method that reports each failure on its
 * own, naming the activity in the message, so an entry with zero fuel and zero area produces two
 * errors.
 */
namespace TalbeVio.Schema
{
    using System.Xml.Serialization;

    [XmlTypeAttribute(Namespace = "farm-engine.example")]
    public class FuelUseAreaUserDefined : FuelUseAreaType
    {
        private string activityField;
        private bool activityFieldSpecified;

        [ValidationRequired]
        public void ValidateFuelAndArea(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // Zero fails as well as a negative value, and an unassigned FuelUsed reads as 0, so it
            // fails too.
            if (FuelUsed <= 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "FuelUseAreaUserDefined.FuelUsed",
                    string.Format("Fuel usage must be greater than 0 for user defined fuel contracting services {0}", this.Activity));
            }
            if (Area_ha <= 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "FuelUseAreaUserDefined.Area",
                string.Format("Area must be greater than 0 for user defined fuel contracting services {0}", this.Activity));
            }
        }

        [XmlAttribute]
        public string Activity {
            get {
                return this.activityField;
            }
            set {
                this.activityField = value;
                this.activityFieldSpecified = true;
            }
        }

        [XmlIgnore()]
        public bool ActivitySpecified {
            get {
                return this.activityFieldSpecified;
            }
            set {
                this.activityFieldSpecified = value;
            }
        }
    }
}
