/*
 * Assembles the parameter report for one farm block as a tree of titled sections. It inherits the
 * builder's current-section state. NewSection starts a top-level section that later items fall
 * into, and AddSection nests a prebuilt report under whatever section is current. Most sections
 * are produced by the block's own managers (irrigation, soil, climate, fertiliser, supplements,
 * lime); others are composed here. Subclasses implement CreateReport and pick which Add methods to
 * call and in what order.
 */
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Analysis;
using TalbeVio.Farm.Block.Fertiliser;
using TalbeVio.Farm.Effluent;
using TalbeVio.Generic.Calendar;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block
{
    abstract class BlockParameterReport : ParameterReportBuilder
    {
        /// <summary>
        /// The block being reported. It is read by every Add method and set once in the
        /// constructor.
        /// </summary>
        protected BaseBlock Block { get; private set; }

        protected BlockParameterReport(BaseBlock block)
        {
            Block = block;
        }

        /// <summary>
        /// Implementations return an item whose Sections hold everything built through the Add
        /// calls they make.
        /// </summary>
        public abstract ParametersSectionItemReportType CreateReport(string title);

        /// <summary>
        /// NewSection makes this the current section, so the three items that follow are added to
        /// it. Area comes from the schema block's Area_ha.
        /// </summary>
        protected virtual ParametersSectionReportType AddSectionBlockDetails()
        {
            // Block section only
            NewSection("Block - " + Block.Name);
            CreateItem("Block name", Block.Name);
            CreateItem("Block type", GetXmlEnumAttributeValue(Block.TypeOfBlock));
            CreateItem("Area", GetXmlEnumAttributeValue(ReportUnitEnum.Ha), Block.Block.Area_ha);

            return CurrentSection;
        }

        protected virtual ParametersSectionReportType AddAnimalsOnBlock()
        {
            NewSection("Animals on block");
            // True when the block setup option to recompute stock ratios is selected in the
            // scenario's animal distribution.
            var countTotalRatioInputsChecked = Block.FarmManager.Scenario.Resources.AnimalDistribution.UpdateStockRatios;

            // True when exactly one block on the farm reports animal grazing for the scenario.
            var blockIsOnlyBlockWithAnimals = Block.FarmManager.Blocks.Count(p => p.Block.IsAnimalGrazing(Block.FarmManager.Scenario)) == 1;

            var farmIsForSingleType = Block.FarmManager.Enterprises.Count() == 1;

            // Any one of these conditions means whole-farm values were used. The note names only
            // the first true condition, checked in this order: the setup option, then the single
            // grazed block, then the single enterprise.
            if (countTotalRatioInputsChecked || 
                blockIsOnlyBlockWithAnimals || 
                farmIsForSingleType)
            {
                var info = "Ratio and type of stock based on whole farm values due to ";
                if (countTotalRatioInputsChecked)
                {
                    info += " this option being selected on block set up";
                }
                else if (blockIsOnlyBlockWithAnimals)
                {
                    info += " there only being one block grazed";
                }
                else
                {
                    info += " there being only one enterprise on the farm";
                }

                 CreateNamedItem(info);
            }

            // Each enterprise report is nested under "Animals on block" through AddSection. Its
            // grazing months are then appended inside that enterprise report rather than beside
            // it.
            foreach (var enterpriseOnBlock in Block.EnterpriseManager)
            {
                var animalTypeReport = enterpriseOnBlock.CreateParameterReport();
                AddSection(animalTypeReport);
                var animalTypeGrazingReport = CreateAnimalGrazingSection(enterpriseOnBlock);
                animalTypeReport.Add(animalTypeGrazingReport);
            }

            return CurrentSection;
        }

        protected virtual ParametersSectionReportType AddIrrigation()
        {
            return AddSection(Block.IrrigationManager.CreateParameterReport());
        }

        protected virtual ParametersSectionReportType AddSoilTests()
        {
            return AddSection(Block.Soil.CreateSoilTestsParameterReport(true));
        }

        protected virtual ParametersSectionReportType AddSoilDescription()
        {
            return AddSection(Block.Soil.CreateSoilDescriptionParameterReport());
        }

        protected virtual ParametersSectionReportType AddSoilSettings()
        {
            return AddSection(Block.Soil.CreateSoilSettingsParameterReport());
        }

        protected virtual ParametersSectionReportType AddClimate()
        {
            return AddSection(Block.Climate.CreateParameterReport("Climate"));
        }

        protected virtual ParametersSectionReportType AddEffluentApplication(EffluentApplication application, double effluentArea)
        {
            // A builder created with new has no current section, so its Create calls only build
            // items. Each item below is therefore added to section2 or section by hand.
            var section = NewSection("Effluent application");
            var builder = new ParameterReportBuilder();
            // Solids count only when at least one solid application has a source other than None.
            var receivesSolids = application.SolidApplications.Any(p => p.SolidEffluentSource != SolidEffluentSourceEnum.None);
            var receivesLiquids = application.IsLiquidEffluentApplied();

            if (receivesSolids || receivesLiquids)
            {
                if (receivesLiquids)
                {
                    // The liquid details go in their own subsection, nested under an empty-named
                    // item of the effluent section.
                    var section2 = section
                                .CreateSubItem(string.Empty)
                                .CreateSection("Liquid effluents");
                    if (application.DairyLiquid)
                    {
                        section2.Add(builder.CreateNamedItem("Receives farm dairy effluent"));
                    }
                    if (application.WinteringPadLiquid)
                    {
                        section2.Add(builder.CreateNamedItem("Receives effluent from wintering pad/barns or animal shelters"));
                    }
                    if (application.PigImported)
                    {
                        section2.Add(builder.CreateNamedItem("Receives imported piggery effluent"));
                    }
                    if (application.DairyImported)
                    {
                        section2.Add(builder.CreateNamedItem("Receives imported farm dairy effluent"));
                    }

                    section2.Add(builder.CreateItem("Effluent application depth", application.ApplicationDepth));

                    if (application.ActiveManagement)
                    {
                        section2.Add(builder.CreateNamedItem("Active management occurs"));
                    }

                    // AreaEffluent is reported in percent of the block.
                    section2.Add(builder.CreateItem("Percentage of block effluent applied to", "%", application.AreaEffluent));
                }

                if (receivesSolids)
                {
                    var section2 = section
                                .CreateSubItem(string.Empty)
                                .CreateSection("Solid effluents");

                    // Adds one item per application with a real source. The month goes in the
                    // units slot and the source in the value slot, and Format renders enum values
                    // through their attribute descriptions.
                    foreach (var solidApp in application.SolidApplications.Where(p => p.SolidEffluentSource != SolidEffluentSourceEnum.None))
                    {
                        section2.Add(builder.CreateItem("Effluent type added", solidApp.Month, solidApp.SolidEffluentSource));
                    }
                }
            }
            else
            {
                section.Add(builder.CreateNamedItem("Receives no liquid or solid effluents"));
            }
            return section;
        }

        protected virtual ParametersSectionReportType AddFertiliser()
        {
            ParametersSectionReportType fertiliserCharacteristicsSection = Block.FertiliserManager.CreateParameterReport();

            return AddSection(fertiliserCharacteristicsSection);
        }

        protected virtual void AddSupplementRemoved()
        {
            ParametersSectionReportType supplementsRemoved = Block.SupplementRemoval.CreateParameterReport();

            AddSection(supplementsRemoved);
        }

        protected virtual void AddPreviousYearLimeApplication()
        {
            // The lime section is added only when the previous application is flagged as being for
            // the previous year. Otherwise nothing is added.
            if (Block.PreviousLimeApplication.ForPreviousYear)
            {
                var limeFertiliser = new LimeFertiliserModel(Block.PreviousLimeApplication, Block.Area);
                ParametersSectionReportType previousLime = limeFertiliser.CreatePreviousYearParameterReport();

                AddSection(previousLime);
            }
        }

        protected virtual ParametersSectionReportType CreateAnimalGrazingSection(EnterpriseOnBlock onBlock)
        {
            var builder = new ParameterReportBuilder();
            // The separate builder's NewSection makes this section current there, so the items
            // created below land in it.
            var section = builder.NewSection("Animal grazing");

            var grazingMonths = new MonthData<bool>();
            foreach (MonthEnum monthEnum in MonthEnumEnumerator.GetValues())
            {
                grazingMonths[monthEnum] = onBlock.IsGrazingOnMonth(monthEnum);
            }

            // True only when the stock grazes in all twelve months. Grazing in no month takes the
            // else branch and lists no months.
            var grazingMonthsAreTheSame = grazingMonths.All(p => p.Value);

            if (grazingMonthsAreTheSame)
            {
                builder.CreateNamedItem(string.Format("{0} graze block all year round", onBlock.Enterprise));
            }
            else
            {
                foreach (var m in grazingMonths.Where(p => p.Value))
                {
                    // Lists each grazed month by its enum description with the value true.
                    builder.CreateItem(builder.GetXmlEnumAttributeValue(m.Key), true);
                }
            }

            return section;
        }
    }
}
