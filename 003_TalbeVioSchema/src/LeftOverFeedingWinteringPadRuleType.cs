/*
 * Describes what happens to supplement left over on a wintering pad structure and checks that rule
 * against its scenario. Rate, Fate and Place are XML attributes whose Specified flags are set
 * whenever a value is assigned, and the per-enterprise percentages are written as
 * PercentageConsumed elements. Validate branches on Fate. When the left-overs are fed to
 * enterprises, a Place is required, the percentages must total exactly 100, and each listed
 * enterprise must be found either on a pastoral block or in a wintering pad rule, depending on
 * Place. For any other Fate, Place and the percentages must be empty. A separate check requires a
 * dairy goat enterprise on the farm.
 */
namespace TalbeVio.Schema
{
    using System;
    using System.Xml.Serialization;

    using System.Collections.Generic;
    using System.Linq;

    [XmlTypeAttribute(Namespace = "farm-engine.example")]
    public class LeftOverFeedingWinteringPadRuleType : StructureStockManagementRuleType
    {
        private int rateField;
        private bool rateFieldSpecified;
        private LeftOverFateEnum fateField;
        private bool fateFieldSpecified;
        private LeftOverPlaceEnum placeField;
        private bool placeFieldSpecified;
        private List<PercentageByEnterpriseType> listOfPercentageByEnterpriseField;

        [XmlAttribute]
        public int Rate
        {
            get
            {
                return this.rateField;
            }
            set
            {
                this.rateField = value;
                this.rateFieldSpecified = true;
            }
        }

        [XmlIgnore()]
        public bool RateSpecified
        {
            get
            {
                return this.rateFieldSpecified;
            }
            set
            {
                this.rateFieldSpecified = value;
            }
        }

        [XmlAttribute]
        public LeftOverFateEnum Fate
        {
            get
            {
                return this.fateField;
            }
            set
            {
                this.fateField = value;
                this.fateFieldSpecified = true;
            }
        }

        [XmlIgnore()]
        public bool FateSpecified
        {
            get
            {
                return this.fateFieldSpecified;
            }
            set
            {
                this.fateFieldSpecified = value;
            }
        }

        [XmlAttribute]
        public LeftOverPlaceEnum Place
        {
            get
            {
                return this.placeField;
            }
            set
            {
                this.placeField = value;
                this.placeFieldSpecified = true;
            }
        }

        [XmlIgnore()]
        public bool PlaceSpecified
        {
            get
            {
                return this.placeFieldSpecified;
            }
            set
            {
                this.placeFieldSpecified = value;
            }
        }

        [XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItemAttribute("PercentageConsumed", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<PercentageByEnterpriseType> ListOfPercentageByEnterprise
        {
            get
            {
                // Creates the list on first read, so the code can iterate or Sum it without a null
                // check. If a caller assigns null, the next read creates a new empty list.
                if (this.listOfPercentageByEnterpriseField == null)
                {
                    this.listOfPercentageByEnterpriseField = new List<PercentageByEnterpriseType>();
                }
                return this.listOfPercentageByEnterpriseField;
            }
            set
            {
                this.listOfPercentageByEnterpriseField = value;
            }
        }

        #region Definition Customisations

        /// <summary>
        /// Only dairy goat enterprises are accepted. ValidateDairyGoatsExistOnFarm applies this
        /// same test to the farm's enterprises.
        /// </summary>
        public override bool IsEnterpriseAllowed(LivestockEnterpriseType enterprise)
        {
            return enterprise is DairyGoatEnterpriseType;
        }

        [ValidationRequired]
        public void Validate(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.Fate == LeftOverFateEnum.FedToEnterprises)
            {
                // The early return means a missing destination produces only this one error, and
                // the percentage total and per-enterprise checks are skipped.
                if (this.Place == LeftOverPlaceEnum.Undefined)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "LeftOverFeedingWinteringPadRuleType.Place", string.Format("The feeding destination is required when feeding wintering pad supplement left overs to enterprises"
                        , this.Fate.ToString()));
                    return;
                }
                // Adds up the integer percentages. An empty list sums to 0 and fails. For example,
                // entries of 60 and 30 total 90 and produce one error, while 60 and 40 pass.
                int consumed = ListOfPercentageByEnterprise.Sum(p => p.Percentage);
                // A wrong total does not stop the per-enterprise checks below, so both kinds of
                // error can be reported in one run.
                if (consumed != 100)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "LeftOverFeedingWinteringPadRuleType.ListOfPercentageByEnterprise", string.Format("Total consumed by all enterprises must equal 100% when feeding wintering pad supplement left overs"
                        , this.Fate.ToString()));
                }
                if (this.Place == LeftOverPlaceEnum.PastoralBlocks)
                {
                    ValidateFeedingOnPastoralBlocks(scenario, errorHandler, errorKeys);
                }
                else if (this.Place == LeftOverPlaceEnum.WinteringPadOrBarn)
                {
                    ValidateFeedingOnStructures(scenario, errorHandler, errorKeys);
                }
                else
                {
                    // Undefined was handled above, so any Place value other than the two tested
                    // here throws NotSupportedException and halts validation instead of recording
                    // an error.
                    throw new NotSupportedException(string.Format("Unsupported FeedingDestination [{0}]", this.Place.ToString()));
                }
            }
            else
            {
                // For any fate other than FedToEnterprises, both the destination and the
                // percentages must be empty, and each one that is not empty is reported as a
                // separate error.
                if (this.Place != LeftOverPlaceEnum.Undefined)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "LeftOverFeedingWinteringPadRuleType.Place", string.Format("The feeding destination is not required when the fate is [{0}] for Left over feeding"
                        , this.Fate.ToString()));
                }
                if (ListOfPercentageByEnterprise.IsNotEmpty())
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "LeftOverFeedingWinteringPadRuleType.ListOfPercentageByEnterprise", string.Format("The percentage consumed by an enterprise is not required when the fate is [{0}] for Left over feeding"
                            , this.Fate.ToString()));
                }
            }
        }

        [ValidationRequired]
        public void ValidateDairyGoatsExistOnFarm(OverseerAnalysisTypeScenario scenario,
                                                  IErrorContainer errorHandler,
                                                  ErrorValueDictionary errorKeys)
        {
            // Searches every enterprise on the farm, not this rule's own enterprise. One dairy
            // goat enterprise anywhere is enough to pass.
            var hasDairyGoats = scenario.Resources.ListOfEnterprises.Any(p => IsEnterpriseAllowed(p));
            if (!hasDairyGoats)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "LeftOverFeedingWinteringPadRuleType.DairyGoatRequired",
                                                string.Format("Dairy goat enterprises are required when using Left over feeding with Rule ID {0}", this.ID));
            }
        }

        private void ValidateFeedingOnPastoralBlocks(OverseerAnalysisTypeScenario scenario,
                                                     IErrorContainer errorHandler,
                                                     ErrorValueDictionary errorKeys)
        {
            // Each percentage entry is checked on its own, so two unmatched enterprises produce
            // two errors.
            foreach (var percentageByEnterpriseType in ListOfPercentageByEnterprise)
            {
                // The break below only leaves the animals loop. The block loop keeps scanning
                // after a match, but the flag stays true, so the result is unchanged.
                var enterpriseFoundOnPastoralBlocks = false;
                foreach (var block in scenario.Resources.ListOfBlocks.OfType<PastoralBlockType>())
                {
                    // An enterprise counts as present when any pastoral block's animal list, from
                    // GetAnimalsOnBlock, includes its ID. Blocks that are not pastoral are
                    // ignored.
                    foreach (var animalsInBlockType in block.GetAnimalsOnBlock())
                    {
                        if (percentageByEnterpriseType.EnterpriseID == animalsInBlockType.EnterpriseID)
                        {
                            enterpriseFoundOnPastoralBlocks = true;
                            break;
                        }
                    }
                }
                if (!enterpriseFoundOnPastoralBlocks)
                {
                    // For example, an entry for enterprise 3 when no pastoral block lists
                    // enterprise 3 produces this error, naming id [3].
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "LeftOverFeedingWinteringPadRuleType.ListOfPercentageByEnterprise",
                                                    string.Format("The enterprise with id [{0}] is defined as eating left overs on a pastoral block but it is not associated with any", percentageByEnterpriseType.EnterpriseID));
                }
            }
        }

        private void ValidateFeedingOnStructures(OverseerAnalysisTypeScenario scenario,
                                                 IErrorContainer errorHandler,
                                                 ErrorValueDictionary errorKeys)
        {
            foreach (var percentageByEnterpriseType in ListOfPercentageByEnterprise)
            {
                var enterpriseFoundOnWintering = false;
                // Only WinteringPadRuleType stock rules are checked, and only by enterprise ID. A
                // match passes whichever structure that rule refers to.
                foreach (var stockRuleType in scenario.Management.ListOfStockManagementRules.OfType<WinteringPadRuleType>())
                {
                    if (percentageByEnterpriseType.EnterpriseID == stockRuleType.EnterpriseID)
                    {
                        enterpriseFoundOnWintering = true;
                        break;
                    }
                }
                if (!enterpriseFoundOnWintering)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "LeftOverFeedingWinteringPadRuleType.ListOfPercentageByEnterprise",
                                                    string.Format("The enterprise with id [{0}] is defined as eating left overs on a wintering pad but it is not associated with any", percentageByEnterpriseType.EnterpriseID));
                }
            }
        }

        #endregion
    }
}
