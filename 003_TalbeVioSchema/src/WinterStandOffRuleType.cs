using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

namespace TalbeVio.Schema
{
    /*UI Rules

        Required:

        ListOfWinterStandOffMonths - every month row is valid - ValidateMonthlyFeed

    */


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public class WinterStandOffRuleType : StructureStockManagementRuleType
    {

        private List<WinterStandOffMonthType> listOfWinterStandOffMonthsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("WinterStandOffMonth", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<WinterStandOffMonthType> ListOfWinterStandOffMonths
        {
            get
            {
                if (this.listOfWinterStandOffMonthsField == null)
                {
                    this.listOfWinterStandOffMonthsField = new List<WinterStandOffMonthType>();
                }
                return this.listOfWinterStandOffMonthsField;
            }
            set
            {
                this.listOfWinterStandOffMonthsField = value;
            }
        }


        public override bool IsEnterpriseAllowed(LivestockEnterpriseType enterprise)
        {
            return enterprise is DairyEnterpriseType;
        }

        public override double GetPercentageGrazing(Schema.MonthEnum month)
        {
            var stand = ListOfWinterStandOffMonths.SingleOrDefault(p => p.Month == month) ?? new WinterStandOffMonthType();

            return stand.PercentOfMilkingCows;
        }

        [ValidationRequired]
        public void ValidateMonthlyFeed(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            var feedSpecified = false;

            for (int i = 0; i < this.ListOfWinterStandOffMonths.Count; i++)
            {
                WinterStandOffMonthType item = this.ListOfWinterStandOffMonths[i];

                if (item.Month == default(MonthEnum))
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinterStandOffRuleType.InvalidMonth",
                        String.Format("The month {0} is invalid when specifying winter standoff usage", item.Month));
                    continue;
                }

                var index = ((int)item.Month)-1; // adjust for position
                
                if (item.PercentOfMilkingCows > 0)
                {
                    if (item.PercentOfMilkingCows > 100)
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, String.Format("WinterStandOffRuleType.NumberOn[{0}]", index),
                            "The percentage of milking cows using must be less than 100%");
                    }

                    if (item.TimeOnStandOff_hrsDay <= 0)
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, String.Format("WinterStandOffRuleType.TimeOnPad[{0}]", index),
                            String.Format("The hours per day for {0} must be specified", item.Month));
                    }
                    else
                    {
                        ValidateHoursPerDayFeeding(item, errorHandler, errorKeys, index);
                    }

                    feedSpecified=true;
                }
                else if (item.TimeOnStandOff_hrsDay > 0)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, String.Format("WinterStandOffRuleType.NumberOn[{0}]", index),
                        String.Format("The percentage of milking cows for {0} must be specified", item.Month));
                    ValidateHoursPerDayFeeding(item, errorHandler, errorKeys, index);

                    feedSpecified = true;
                }

            }

            if (!feedSpecified)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinterStandOffRuleType.TotalTimeOnPad",
                   "Information on milking cows using this standoff pad must be entered for at least one month");
            }

        }

        void ValidateHoursPerDayFeeding(WinterStandOffMonthType item, IErrorContainer errorHandler, ErrorValueDictionary errorKeys, int index)
        {
            if (item.TimeOnStandOff_hrsDay > 20)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, String.Format("WinterStandOffRuleType.TimeOnPad[{0}]",index),
                    String.Format("The time on pad for {0} must be no more than 20hrs", item.Month));
            }
        }

        public override bool IsGrazingOnMonth(Schema.MonthEnum month)
        {
            if (ListOfWinterStandOffMonths.IsNotEmpty())
            {
                return ListOfWinterStandOffMonths.Exists(p => p.Month == month);
            }

            return false;
        }
        public override IEnumerable<Schema.MonthEnum> GetMonthsUsed()
        {
            return this.ListOfWinterStandOffMonths.Select(d => d.Month);
        }
    }
}
