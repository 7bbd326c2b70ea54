using System.Linq;

namespace TalbeVio.Schema.Logic.Resources
{
    public static class EffluentValidationHelper
    {
        private delegate bool BooleanDelegate<T>(T item);

        /// <summary>
        /// Returns whether solid effluent exists in the scenario using any system (i.e. feedpads, stand offs etc)
        /// </summary>
        /// <param name="scenario"></param>
        /// <returns></returns>
        public static bool SolidEffluentExists(OverseerAnalysisTypeScenario scenario)
        {
            bool exists = false;

            //Dairy System
            if (!exists)
            {
                var farmDairyEffluentSystem = scenario.Management.FarmDairyEffluentSystem;
                // Either the pond solids or the separated solids spread on selected blocks is
                // enough.
                exists = farmDairyEffluentSystem.PondsSolidsDisposal == SeparatedSolidsDisposalMethodEnum.Spreadonselectedblocks || farmDairyEffluentSystem.SeparatedSolidsDisposal == SeparatedSolidsDisposalMethodEnum.Spreadonselectedblocks;
            }

            //Feedpads
            if (!exists)
            {
                exists = SolidEffluentFeedPadExists(scenario);
            }

            //StandOffPads
            if (!exists)
            {
                exists = SolidEffluentStandoffPadExists(scenario);
            }

            //Wintering Pads
            if (!exists)
            {
                exists = SolidEffluentWPSolidDisposalExists(scenario);
            }

            //Wintering Pads
            if (!exists)
            {
                // Pond slurry from a wintering pad counts as solid effluent, alongside the pad's
                // own solids.
                exists = SolidEffluentWPPondSlurryExists(scenario);
            }

            //Imports Screened
            if (!exists)
            {
                // Any piggery import rule with separation counts, whatever its numbers.
                exists = SolidEffluentImportedPiggeryScreenedExists(scenario);
            }

            //Imports Ponds
            if (!exists)
            {
                exists = SolidEffluentImportedPiggeryPondsExists(scenario);
            }

            //Imports Dairy
            if (!exists)
            {
                exists = SolidEffluentImportedDairyExists(scenario);
            }

            return exists;
        }

        /// <summary>
        /// Returns whether solid effluent from a feed pad exists in the scenario
        /// </summary>
        /// <param name="scenario"></param>
        /// <returns></returns>
        public static bool SolidEffluentFeedPadExists(OverseerAnalysisTypeScenario scenario)
        {
            // The cast in the foreach is sound because the filter keeps only FeedPadStructureType
            // items.
            var feedPadStructures = scenario.Resources.ListOfStructures.Where(p => p is FeedPadStructureType);
            foreach (FeedPadStructureType feedPadStructure in feedPadStructures)
            {
                if (feedPadStructure.FeedPadSolidDisposalMethod == SolidDisposalMethodEnum.Spreadonselectedblocks)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns whether solid effluent from a standoff pad exists in the scenario
        /// </summary>
        /// <param name="scenario"></param>
        /// <returns></returns>
        public static bool SolidEffluentStandoffPadExists(OverseerAnalysisTypeScenario scenario)
        {
            var standOffPads = scenario.Resources.ListOfStructures.Where(p => p is WinterStandoffStructureType);
            foreach (WinterStandoffStructureType standOffPad in standOffPads)
            {
                // For stand-off pads, only the sawdust disposal method decides whether solids
                // reach land.
                if (standOffPad.SawDustDisposal == SolidDisposalMethodEnum.Spreadonselectedblocks)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns whether solid effluent from a wintering pad exists in the scenario
        /// </summary>
        /// <param name="scenario"></param>
        /// <returns></returns>
        public static bool SolidEffluentWPSolidDisposalExists(OverseerAnalysisTypeScenario scenario)
        {
            return DoesWinteringPadEffluentExist(scenario, winteringPad => winteringPad.SolidDisposal == SolidDisposalMethodEnum.Spreadonselectedblocks);
        }

        /// <summary>
        /// Returns whether solid effluent from a pond on a wintering pad exists in the scenario
        /// </summary>
        /// <param name="scenario"></param>
        /// <returns></returns>
        public static bool SolidEffluentWPPondSlurryExists(OverseerAnalysisTypeScenario scenario)
        {
            return DoesWinteringPadEffluentExist(scenario, winteringPad => winteringPad.Pondslurry == SolidDisposalMethodEnum.Spreadonselectedblocks);
        }

        /// <summary>
        /// Returns whether solid effluent as imported from an outside piggery with screening exists in the scenario
        /// </summary>
        /// <param name="scenario"></param>
        /// <returns></returns>
        public static bool SolidEffluentImportedPiggeryScreenedExists(OverseerAnalysisTypeScenario scenario)
        {
            foreach (EffluentFromPiggeryRuleType effluentFromPiggeryRuleType in scenario.Management.ListOfOtherManagementRules.Where(p => p is EffluentFromPiggeryRuleType))
            {
                if (effluentFromPiggeryRuleType.PigSeparation)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns whether solid effluent as imported from an outside piggery with ponds exists in the scenario
        /// </summary>
        /// <param name="scenario"></param>
        /// <returns></returns>
        public static bool SolidEffluentImportedPiggeryPondsExists(OverseerAnalysisTypeScenario scenario)
        {
            foreach (EffluentFromPiggeryRuleType effluentFromPiggeryRuleType in scenario.Management.ListOfOtherManagementRules.Where(p => p is EffluentFromPiggeryRuleType))
            {
                if (effluentFromPiggeryRuleType.PigPond)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns whether solid effluent as imported from an outside dairy exists in the scenario
        /// </summary>
        /// <param name="scenario"></param>
        /// <returns></returns>
        public static bool SolidEffluentImportedDairyExists(OverseerAnalysisTypeScenario scenario)
        {
            //deff. of solid from anything, but in the Dairy imports
            return false;
        }


        /// <summary>
        /// Return whether liquid effluent exists in the scenario according to any irrigation final disposal method
        /// </summary>
        /// <param name="scenario"></param>
        /// <returns></returns>
        public static bool LiquidEffluentExists(OverseerAnalysisTypeScenario scenario)
        {
            // Same first-match pattern as SolidEffluentExists: sources are tried in turn until one
            // reports liquid effluent.
            bool exists = false;

            if (!exists)
            {
                exists = LiquidEffluentDisposalDairyExists(scenario);
            }

            if (!exists)
            {
                exists = LiquidEffluentWinteringPadExists(scenario);
            }

            if (!exists)
            {
                exists = LiquidImportedEffluentPiggeryExists(scenario);
            }

            if (!exists)
            {
                exists = LiquidImportedEffluentDairyExists(scenario);
            }

            return exists;
        }

        /// <summary>
        /// Returns whether any liquid effluent exists from the Wintering Pad systems
        /// </summary>
        /// <param name="scenario"></param>
        /// <returns></returns>
        public static bool LiquidEffluentWinteringPadExists(OverseerAnalysisTypeScenario scenario)
        {
            // Any treatment other than none, two-pond discharge or all exported is taken to put
            // liquid on land.
            return DoesWinteringPadEffluentExist(scenario, winteringPad => winteringPad.LiquidTreatment != WinPadEffTreatEnum.NotSet &&
                                                                           winteringPad.LiquidTreatment != WinPadEffTreatEnum.Item2ponddischarge &&
                                                                           winteringPad.LiquidTreatment != WinPadEffTreatEnum.Allexported);
        }

        /// <summary>
        /// Returns whether liquid effluent from the dairy system exists in the scenario and has a final irrigation disposal method
        /// </summary>
        /// <param name="scenario"></param>
        /// <returns></returns>
        public static bool LiquidEffluentDisposalDairyExists(OverseerAnalysisTypeScenario scenario)
        {
            FarmDairyEffluentSystemType farmDairyEffluentSystem = scenario.Management.FarmDairyEffluentSystem;

            // For a holding pond, only a discharge or export disposal method keeps liquid off
            // land; a spray-from-sump system always applies it, and any other disposal method
            // gives false.
            if (farmDairyEffluentSystem.EffluentDisposal == EffluentDisposalEnum.Holdingpond)
            {
                return farmDairyEffluentSystem.LiquidEffluentDisposal != LiquidEffluentDisposalMethodEnum.Pondsdischarged &&
                       farmDairyEffluentSystem.LiquidEffluentDisposal != LiquidEffluentDisposalMethodEnum.Liquidexported;
            }

            if (farmDairyEffluentSystem.EffluentDisposal == EffluentDisposalEnum.Sprayfromsump)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns whether liquid effluent from an outside piggery exists in the entire farm and therefore may be input to any management system on farm
        /// </summary>
        /// <param name="scenario"></param>
        /// <returns></returns>
        public static bool LiquidImportedEffluentPiggeryExists(OverseerAnalysisTypeScenario scenario)
        {
            foreach (EffluentFromPiggeryRuleType effluentFromPiggeryRuleType in scenario.Management.ListOfOtherManagementRules.Where(p => p is EffluentFromPiggeryRuleType))
            {
                // Whether piggery liquid exists depends on the rule having numbers, not on its
                // pond or separation flags.
                if (effluentFromPiggeryRuleType.HasNumbers())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns whether liquid effluent from an outside dairy exists in the entire farm and therefore may be input to any management system on farm
        /// </summary>
        /// <param name="scenario"></param>
        /// <returns></returns>
        public static bool LiquidImportedEffluentDairyExists(OverseerAnalysisTypeScenario scenario)
        {
            var importedNutrientRules = scenario.Management.ListOfOtherManagementRules.Where(record => record is ImportedNutrientRuleType);

            double netImportedN = 0;
            foreach (ImportedNutrientRuleType rule in importedNutrientRules)
            {
                // Nitrogen is summed over all import rules, so a negative rule can cancel a
                // positive one; the result is true only when the net is above zero, e.g. 30 +
                // (-30) = 0 gives false.
                netImportedN += rule.ListOfNutrients.Get(NutrientEnum.N).Value;
            }

            return netImportedN > 0;
        }

        #region Private Helpers

        /// <summary>
        /// A wintering pad counts only if some wintering pad rule refers to it by StructureID, so a
        /// pad no enterprise uses never makes effluent exist.
        /// </summary>
        private static bool DoesWinteringPadEffluentExist(OverseerAnalysisTypeScenario scenario, BooleanDelegate<WinteringPadStructureType> isRequired)
        {
            var winteringPadStructures = scenario.Resources.ListOfStructures.Where(p => p is WinteringPadStructureType).ToList();
            foreach (WinteringPadStructureType winteringPad in winteringPadStructures)
            {
                foreach (StockManagementRuleType stockManagementRuleType in scenario.Management.ListOfStockManagementRules)
                {
                    var winteringPadRule = stockManagementRuleType as WinteringPadRuleType;
                    if (winteringPadRule != null)
                    {
                        if (winteringPadRule.StructureID == winteringPad.ID)
                        {
                            // The predicate is evaluated once for each matching rule, so a pad
                            // linked by several rules is tested more than once; the answer is the
                            // same each time.
                            if (isRequired(winteringPad))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        #endregion
    }
}
