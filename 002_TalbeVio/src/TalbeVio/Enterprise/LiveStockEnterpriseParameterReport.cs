/*
 * Builds the parameter report for a farm's livestock enterprises by running a fixed sequence of
 * section builders against the inherited report-builder state, then wrapping the accumulated
 * Sections in a ParametersSectionItemReportType. Every section reads from the FarmManagement given
 * to the constructor, mostly through its Scenario. Some sections come ready-made from other models
 * (metabolic requirements, animals on structure, effluent system, drenches, supplements, DCD) and
 * are appended whole. Others are assembled here item by item with NewSection, NewSubSection and
 * CreateItem. The order of calls in CreateParameterReport is the order of sections in the output,
 * and the "none" messages for supplements are written into whichever section is current at the
 * time.
 */
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Schema;
using TalbeVio.Farm.Block;
using TalbeVio.Farm.Block.ObjectModel.Pastoral;
using TalbeVio.Supplements;
using TalbeVio.Reports;
using TalbeVio.Model;
using TalbeVio.Farm;

namespace TalbeVio.Enterprise
{
    /// <summary>
    /// Report builder whose sections describe stock numbers, management, excreta, effluent, health
    /// supplements, left-over feeding, supplements and DCD for one farm.
    /// </summary>
    class LiveStockEnterpriseParameterReport : ParameterReportBuilder
    {
        /// <summary>
        /// Assigned only by the constructor; every section reads the farm from here.
        /// </summary>
        protected FarmManagement FarmManager { get; private set; }
        /// <summary>
        /// Reads through to FarmManager on each access, so it always reflects the farm's current
        /// scenario.
        /// </summary>
        protected OverseerAnalysisTypeScenario Scenario { get { return FarmManager.Scenario; } }

        #region constructors
        public LiveStockEnterpriseParameterReport(FarmManagement farm)
        {
            FarmManager = farm;
        }
        #endregion constructors
        #region public methods
        /// <summary>
        /// Sections are appended to the inherited Sections in the order of these calls, so
        /// reordering the calls reorders the report.
        /// </summary>
        public ParametersSectionItemReportType CreateParameterReport()
        {
            ParametersSectionItemReportType parameters = new ParametersSectionItemReportType();
            
            AddSectionStockNumbers();
            AddSectionStockManagement();
            AddSectionExcretaDistribution();
            AddSectionEffluentSystem();
            AddSectionHealthSupplements();
            AddSectionLeftOverFeeding();
            AddSectionSupplementsFromStorage();
            AddSectionSupplementsAdded();
            AddSectionFarmDCD();

            parameters.Sections = Sections;
            return parameters;
        }
        #endregion public methods

        #region protected methods
        /// <summary>
        /// Adds one subsection per enterprise whose CreateMetabolicRequirements returns non-null;
        /// with three enterprises and one null result, two subsections are added.
        /// </summary>
        protected virtual void AddSectionStockNumbers()
        {
            NewSection("Stock numbers");

            MetabolicRequirements metabolicRequirement;
            ParametersSectionReportType subSection;
            foreach (LivestockEnterprise enterprise in FarmManager.Enterprises)
            {
                metabolicRequirement = enterprise.CreateMetabolicRequirements(FarmManager);
                if (metabolicRequirement != null)
                {
                    subSection = metabolicRequirement.CreateParameterReport();
                    AddSection(subSection);
                }
            }
        }
        protected virtual void AddSectionStockManagement()
        {
            // Adds the animals-on-structure report unconditionally, without the null check used
            // for the effluent section.
            ParametersSectionReportType subSection = FarmManager.AnimalsOnStructure.CreateParameterReport();
            AddSection(subSection);
        }
        /// <summary>
        /// The relative productivity method picks the content: "no difference" gives a single
        /// statement, relative yield from soil fertiliser lists each pastoral block's computed
        /// RelativeYield, and any other method lists the RelativeProductivity entered on each
        /// block.
        /// </summary>
        protected virtual ParametersSectionReportType AddSectionExcretaDistribution()
        {
            ParametersSectionReportType section = NewSection("Animal excreta distribution");
            OverseerAnalysisTypeScenarioResourcesAnimalDistribution res = FarmManager.Scenario.Resources.AnimalDistribution;

            CreateItem("Relative productivity assessment method", res.RelProdMethod);
            if (res.RelProdMethod == InterAssessEnum.Nodifferencebetweenblocks)
                CreateNamedItem("All blocks have a relative productivity value of 1");
            else if (res.RelProdMethod == InterAssessEnum.Relativeyieldfromsoilfertiliserinputs)
            {
                ParameterReportBuilder subSection = NewSubSection("Relative productivity calculated for each Pastoral block");
                // The foreach casts each returned block to PastoralBlock, so a block of another
                // type here would throw InvalidCastException.
                foreach (PastoralBlock block in FarmManager.GetBlocksOnFarm(BlockTypeEnum.Pastoral))
                    subSection.CreateItem(block.Name, block.RelativeYield);
            }
            else
            {
                ParameterReportBuilder subSection = NewSubSection("Block relative productivity");
                foreach (PastoralBlock block in FarmManager.GetBlocksOnFarm(BlockTypeEnum.Pastoral))
                    subSection.CreateItem(block.Name, block.Block.RelativeProductivity);
            }

            // Closes the section with a statement of whether block stock ratios follow the farm
            // ratios.
            if (res.UpdateStockRatios)
                CreateNamedItem("Ratio of stock types on pastoral blocks is the same as the farm stock ratios");
            else
                CreateNamedItem("Ratio of stock on blocks can differ from the farm stock ratios");

            return CurrentSection;
        }
        protected virtual ParametersSectionReportType AddSectionEffluentSystem()
        {
            ParametersSectionReportType section = FarmManager.EffluentSystem.CreateParameterReport();
            // A null report means the effluent system has nothing to show; the section is then
            // omitted and null returned.
            if(section != null) 
                return AddSection(section);

            return null;
        }
        /// <summary>
        /// The per-enterprise drench sections are added to a separate builder, and that builder's
        /// "Animal health supplements" section is then added to this report as a single section.
        /// </summary>
        protected virtual void AddSectionHealthSupplements()
        {
            Drenches drenches = new Drenches();
            ParameterReportBuilder reporter = new ParameterReportBuilder();
            ParametersSectionReportType section = reporter.NewSection("Animal health supplements");
            foreach (LivestockEnterprise ent in FarmManager.Enterprises)
            {
                ParametersSectionReportType subSection = drenches.CreateParameterReport(FarmManager, ent);
                reporter.AddSection(subSection);
            }
            AddSection(section);
        }
        /// <summary>
        /// Both left-over rule types write subsections into this section; if it ends with no items,
        /// a placeholder message is written instead.
        /// </summary>
        protected virtual ParametersSectionReportType AddSectionLeftOverFeeding()
        {
            ParametersSectionReportType section = NewSection("Left over feeding");
            AddWinteringPadLeftOverFeeding();
            AddPastoralLeftOverFeeding();
            if (section.Items.IsEmpty())
            {
                // A throwaway builder pointed at the section is used only so the message lands in
                // that section.
                ParameterReportBuilder reporter = new ParameterReportBuilder(){ CurrentSection = section};
                reporter.CreateNamedItem("No left over feeding specified");
            }
            return section;
        }
        protected virtual void AddSectionSupplementsFromStorage()
        {
            SupplementsModel model = new SupplementsModel(FarmManager);
            // OfType filters the mixed supplement rule list down to stored-supplement rules.
            IEnumerable<StoredSupplementRuleType> storedRules = FarmManager.Scenario.Management.ListOfSupplementManagementRules.OfType<StoredSupplementRuleType>();
            if (storedRules.IsEmpty())
            {
                // With no stored rules the message is written into the current section, which at
                // this point is whatever the earlier calls left current.
                ParameterReportBuilder section = new ParameterReportBuilder() { CurrentSection = CurrentSection };
                section.CreateNamedItem("No supplements from storage added to this farm");
            }
            else
            {
                ParametersSectionReportType section = model.CreateParameterReport(storedRules, "Stored supplements");
                AddSection(section);
            }
        }
        protected virtual void AddSectionSupplementsAdded()
        {
            SupplementsModel model = new SupplementsModel(FarmManager);
            // Same pattern as stored supplements, filtered to import rules.
            IEnumerable<ImportSupplementRuleType> importRules = FarmManager.Scenario.Management.ListOfSupplementManagementRules.OfType<ImportSupplementRuleType>();
            if (importRules.IsEmpty())
            {
                ParameterReportBuilder section = new ParameterReportBuilder() { CurrentSection = CurrentSection };
                section.CreateNamedItem("No supplements imported onto this farm");
            }
            else
            {
                ParametersSectionReportType section = model.CreateParameterReport(importRules, "Imported supplements");
                AddSection(section);
            }
        }
        protected virtual ParametersSectionReportType AddSectionFarmDCD()
        {
            NitrateInhibitorType dcd = FarmManager.NitrateInhibitor;
            // The DCD section is only added when the farm's nitrate inhibitor is in use; otherwise
            // nothing is added and null is returned.
            if (dcd.IsUsed)
            {
                ParameterReportBuilder section = new ParameterReportBuilder();
                ParametersSectionReportType subSection = DCDModel.CreateParametersReport(dcd, FarmManager.Enterprises, "DCD");
                return AddSection(subSection);
            }
            return null;
        }
        #endregion protected methods

        #region private methods
        /// <summary>
        /// One subsection holds all wintering pad rules; each contributes a rate and a fate.
        /// </summary>
        private void AddWinteringPadLeftOverFeeding()
        {
            IEnumerable<LeftOverFeedingWinteringPadRuleType> rules = FarmManager.Scenario.Management.ListOfStockManagementRules.OfType<LeftOverFeedingWinteringPadRuleType>();
            if (rules.IsNotEmpty())
            {
                ParameterReportBuilder builder = NewSubSection("Wintering pad supplement left-over management");
                foreach(LeftOverFeedingWinteringPadRuleType rule in rules)
                {
                    builder.CreateItem("Left-over rate", "%", rule.Rate);
                    builder.CreateItem("Left-over fate", rule.Fate);
                    // Only rules whose fate is FedToEnterprises list the enterprise shares,
                    // followed by the place of feeding in that same subsection.
                    if (rule.Fate == LeftOverFateEnum.FedToEnterprises)
                    {
                        ParameterReportBuilder enterpriseSection = AddLeftOversFedToEnterprisesSection(builder, rule.ListOfPercentageByEnterprise);
                        enterpriseSection.CreateItem("Place of feeding", rule.Place);
                    }
                }
            }
        }  //AddWinteringPadLeftOverFeeding 

        /// <summary>
        /// Unlike the wintering pad rules, every pastoral rule lists enterprise shares, whatever
        /// its fate.
        /// </summary>
        private void AddPastoralLeftOverFeeding()
        {
            IEnumerable<LeftOverFeedingPastoralRuleType> rules = FarmManager.Scenario.Management.ListOfStockManagementRules.OfType<LeftOverFeedingPastoralRuleType>();

            if (rules.IsNotEmpty())
            {
                ParameterReportBuilder builder = NewSubSection("Pasture fed supplements left-over management");
                foreach (LeftOverFeedingPastoralRuleType rule in rules)
                {
                    builder.CreateItem("Left-over rate", "%", rule.Rate);
                    AddLeftOversFedToEnterprisesSection(builder, rule.ListOfPercentageByEnterprise);
                }
            }
        }  //AddPastoralLeftOverFeeding 

        /// <summary>
        /// Writes one item per percentage entry, labelled with the enterprise found by its ID;
        /// entries of 60 and 40 give two items. Returns the subsection so the caller can append
        /// more items to it.
        /// </summary>
        private ParameterReportBuilder AddLeftOversFedToEnterprisesSection(ParameterReportBuilder parent, List<PercentageByEnterpriseType> percentages)
        {
            ParameterReportBuilder builder = parent.NewSubSection("Fed to enterprises");
            LivestockEnterprise enterprise;
            foreach (PercentageByEnterpriseType pct in percentages)
            {
                // The returned enterprise is dereferenced with no null check, so an ID that
                // matches no enterprise fails here.
                enterprise = FarmManager.GetEnterprise(pct.EnterpriseID);
                builder.CreateItem(enterprise.ToString(), "%", pct.Percentage);
            }
            return builder;
        }  //AddLeftOversFedToEnterprisesSection 
        #endregion private methods
    }
}
