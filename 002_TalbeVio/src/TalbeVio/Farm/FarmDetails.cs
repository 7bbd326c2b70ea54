/*
 * Builds a scenario parameter report for a farm by filling sections in a fixed order. Each step
 * opens a section with NewSection and adds items or sub-reports to CurrentSection. Those sections
 * are then copied into the result. Every step is virtual, so a subclass can override what each
 * section holds. The greenhouse gas, emission factor and farm link steps return null here and add
 * no section.
 */
using System;
using System.Linq;
using TalbeVio.Schema;
using TalbeVio.Analysis;
using TalbeVio.Farm.Block;
using System.Xml.Serialization;

namespace TalbeVio.Farm
{
    internal class FarmParameterReport : Reports.ParameterReportBuilder
    {
        protected FarmManagement FarmManager { get; private set; }

        protected OverseerAnalysisTypeScenario Scenario { get { return FarmManager.Scenario; } }

        public FarmParameterReport(FarmManagement farm)
        {
            FarmManager = farm; 
        }

        /// <summary>
        /// Order matters: each NewSection call becomes the section that later additions go to.
        /// Sections is read only after every step has run.
        /// </summary>
        public Reports.ScenarioParametersReportType CreateParameterReport()
        {

            Reports.ScenarioParametersReportType result = new Reports.ScenarioParametersReportType();

            CreateSectionDetails();

            CreateSectionBlockDescriptions();

            // The "Farm animals" section is left out when the farm has no enterprises.
            if (FarmManager.Enterprises.IsNotEmpty())
            {
                CreateSectionEnterprises();
            }

            CreateSectionWetlands();

            CreateSectionGHG();

            CreateSectionGHGEmissionFactors();

            CreateSectionFarmLinks();

            CreateSectionBlocks();

            CreateSectionReportSettings();

            result.Sections = Sections;

            return result;
        }

        protected virtual void CreateSectionEnterprises()
        {
            // The livestock enterprise report is built from the whole farm manager and added as a
            // single item.
            NewSection("Farm animals");

            Enterprise.LiveStockEnterpriseParameterReport enterpriseReport = new Enterprise.LiveStockEnterpriseParameterReport(FarmManager);
            Reports.ParametersSectionItemReportType r = enterpriseReport.CreateParameterReport();

            CurrentSection.Add(r);
        }

        protected virtual Reports.ParametersSectionReportType CreateSectionWetlands()
        {
            // No "Wetlands" section is opened when there are no natural wetlands, and null is
            // returned then.
            if (FarmManager.Scenario.Resources.ListOfNaturalWetlands.IsNotEmpty())
            {
                NewSection("Wetlands");

                for (int i = 0; i < FarmManager.Scenario.Resources.ListOfNaturalWetlands.Count(); i++)
                {
                    WetlandType natural = FarmManager.Scenario.Resources.ListOfNaturalWetlands[i];

                    // Labels count from 1, so the first wetland in the list is "Wetland 1".
                    Reports.ParametersSectionReportType reportWetlandBlock = new Model.WetLandModel().CreateParameterReport(FarmManager, natural, "Wetland " + (i + 1));

                    Reports.ParametersSectionItemReportType newWetlandBlock = new Reports.ParametersSectionItemReportType();
                    newWetlandBlock.Sections.Add(reportWetlandBlock);

                    CurrentSection.Add(newWetlandBlock);
                }
                return CurrentSection;
            }
            return null;
        }

        protected virtual Reports.ParametersSectionReportType CreateSectionGHG()
        {
            return null;
        }

        protected virtual Reports.ParametersSectionReportType CreateSectionGHGEmissionFactors()
        {
            return null;
        }

        protected virtual Reports.ParametersSectionReportType CreateSectionFarmLinks()
        {
            return null;
        }
        
        /// <summary>
        /// Each block builds its own report, and these are added in the order of
        /// FarmManager.Blocks.
        /// </summary>
        protected virtual Reports.ParametersSectionReportType CreateSectionBlocks()
        {
            NewSection("Block Information");

            foreach (BaseBlock block in FarmManager.Blocks)
            {
                var blockReport = block.CreateParameterReport();
                CurrentSection.Add(blockReport);
            }
            return CurrentSection;
            
        }

        protected virtual Reports.ParametersSectionReportType CreateSectionReportSettings()
        {
            NewSection("Report settings");

            AnalysisReportSettings reporting = FarmManager.ReportingOptions;

            CreateNamedItem("Greenhouse gas emission report units", GetXmlEnumAttributeValue(reporting.GreenhouseUnits));
            CreateNamedItem("Target N application rate as effluent", GetXmlEnumAttributeValue(ReportUnitEnum.KgNHaYr));
            

            double totalFertCost = reporting.GetTotalFertiliserCost();
            
            // The fertiliser cost table appears only when the total cost is positive.
            if (totalFertCost > 0)
            {
                Reports.ParametersSectionItemReportType outsection = new Reports.ParametersSectionItemReportType();
                
                // A separate builder makes the nested section, so this report's CurrentSection
                // stays on "Report settings".
                Reports.ParameterReportBuilder aa = new Reports.ParameterReportBuilder();
                aa.NewSection("Fertiliser costs $/kg nutrient");
                Reports.ParametersSectionNutrientListReportType list = new Reports.ParametersSectionNutrientListReportType();
                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    // Sulphur is left out of the cost list, and all other nutrients are listed in
                    // enum order.
                    if (nutrient != NutrientEnum.S)
                    {
                        list.Add(aa.GetXmlEnumAttributeValue(nutrient), reporting.FertiliserCost[nutrient].Value);
                    }
                }

                Reports.ParametersSectionNutrientListsReportType pab = new Reports.ParametersSectionNutrientListsReportType();
                pab.Add(list);
                aa.CurrentSection.Add(pab);

                outsection.Add(aa.CurrentSection);

               

                CurrentSection.Add(outsection);
            }

            return CurrentSection;
        }

        protected virtual Reports.ParametersSectionReportType CreateSectionBlockDescriptions()
        {
            NewSection("Farm blocks");

            foreach (BaseBlock block in FarmManager.Blocks)
            {
                // Fodder blocks show an empty area and are left out of the total below.
                object area = (block.TypeOfBlock == BlockTypeEnum.Fodder) ? string.Empty : block.Area.ToString();

                CreateItem(block.Name, GetXmlEnumAttributeValue(block.TypeOfBlock), area);
            }

            // The total is rounded to one decimal: non-fodder areas of 60.02 and 40.02 give 100.0.
            double blockTotal = FarmManager.Blocks.Where(p => p.TypeOfBlock != BlockTypeEnum.Fodder).Sum(p => ((Schema.PhysicalStructureType)p.Block).Area_ha).Round(1);
            CreateItem("Total farm area declared in blocks", GetXmlEnumAttributeValue(ReportUnitEnum.Ha), blockTotal);

            // The total and non-productive rows depend on Scenario.TotalFarmArea, but they print
            // FarmManager.Area.
            if (FarmManager.Scenario.TotalFarmArea > 0)
            {
                CreateItem("Total farm area", GetXmlEnumAttributeValue(ReportUnitEnum.Ha), FarmManager.Area);

                // The non-productive area is what remains outside the declared blocks: 120 ha
                // minus 100.0 ha gives 20 ha.
                CreateItem("Non-productive area", GetXmlEnumAttributeValue(ReportUnitEnum.Ha), FarmManager.Area - blockTotal);
            }
                return CurrentSection;
            
        }
        
        protected virtual Reports.ParametersSectionReportType CreateSectionDetails()
        {
            NewSection("Farm details");

            CreateItem("Type", "Farm type", "Full range");

            // The assessment period is given with ZeroOrMore, which is not used for the other
            // items here.
            CreateItem("Assessment", "Assessment year", Scenario.AssessmentPeriod, ZeroOrMore);

            CreateItem("Region", "Region", FarmManager.Region.Name);
            
            return CurrentSection;
        }

    }
}
