/*
 * Builds the parameters report for an arable crop block. CreateReport calls a fixed series of
 * section builders, and each adds sections through the base class's section builder; the finished
 * Sections list is then attached to a new report item, so the call order sets the order of
 * sections. The crop-rotation part goes through the crop manager's land-management entries twice.
 * The first pass lists each month's crop with short notes, split into previous and current
 * assessment years, and the second adds detailed sowing or defoliation subsections. The farm
 * manager supplies the assessment period used in the year headings.
 */
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Analysis;
using TalbeVio.Enterprise;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.ObjectModel.Crop
{
    internal class CropParameterReport : BlockParameterReport
    {
        public CropParameterReport(FarmManagement farmManager, CropBlock block)
            : base(block)
        {
            // Kept for the assessment period, which appears in the current-year headings.
            FarmManager = farmManager;
        }

        protected FarmManagement FarmManager { get; private set; }

        /// <summary>
        /// Sections are collected in the base class while the builders run and are assigned to the
        /// report only after all of them have finished.
        /// </summary>
        public override ParametersSectionItemReportType CreateReport(string title)
        {
            var report = new ParametersSectionItemReportType();

            AddSectionBlockDetails();
            AddClimate();
            AddSoilDescription();
            AddSoilSettings();
            AddSoilTests();
            AddCropHistory();
            AddCropRotations();
            AddFertiliser();
            AddPreviousYearLimeApplication();

            // Build report
            report.Sections = Sections;
            return report;
        }

        protected override ParametersSectionReportType AddSectionBlockDetails()
        {
            // The crop items below have no new section of their own, so they are added to the
            // section the base method opened, and CurrentSection is returned.
            base.AddSectionBlockDetails();

            // Crop detail
            var crop = Block as CropBlock;

            // The as-casts give null if the block is not a CropBlock wrapping an
            // ArableCropBlockType, and reading its fields would then throw NullReferenceException.
            var block = crop.Block as ArableCropBlockType;
            CreateItem("Cultivated area", "% of area", block.CultivatedAreaPercent);
            CreateItem("Headland area", "% of area", block.HeadlandAreaPercent);
            CreateItem("Other area", "% of area", block.OtherAreaPercentage);
            // The unit label is the XmlEnum attribute text of Kilometres.
            CreateItem("Distance from coast", GetXmlEnumAttributeValue(DistanceUnitEnum.Kilometres), Block.DistanceFromCoast);
            CreateItem("Final grid month", block.FinalMonth);

            return CurrentSection;
        }

        private void AddCropRotations()
        {
            var model = Block as CropBlock;

            // Crop information comes before crop management, so the month-by-month summary
            // precedes the detailed sowing and defoliation subsections that its notes refer to.
            AddCropInformation(model);
            AddCropManagement(model);             
        }

        private void AddCropHistory()
        {
            NewSection("Crop block history");

            var crop = Block as CropBlock;

            // History
            var block = crop.Block as ArableCropBlockType;

            CreateItem("Years in pasture", block.YearsInPasture);
            CreateItem("Prior history", block.PreCrop);
            // The grazing source is reported only when the prior crop was pasture. A
            // per-enterprise breakdown follows only for integrated animals that do not use the
            // farm ratio.
            if (block.PreCrop == PreCropManagementEnum.Pasture)
            {
                var section = NewSubSection("Source of animal information");
                section.CreateItem("Animal source", block.CropPriorGrazing.AnimalSource);
                if (block.CropPriorGrazing.AnimalSource == AnimalSourceEnum.Integratedwithpastoralblocks)
                {
                    if (block.CropPriorGrazing.PriorFarmRatio)
                    {
                        section.CreateNamedItem("Pasture consumption by each class same as farm ratio");
                    }
                    else
                    {
                        // Breakdown of ratios
                        foreach (var item in block.CropPriorGrazing.ListOfCropGrazedByEnterprises)
                        {
                            section.CreateItem(item.Enterprise.ToString(), "%", item.GrazedPercentage);
                        }
                    }
                }
            }
        }

        private void AddCropInformation(CropBlock model)
        {
            NewSection("Crop information");

            // Get the land usage information from the Crop Rotation Manager
            CropRotationLandUsageResult land1 = new JobModelRequestCropLandUsage().GetLandUsageDescriptions(model.CropManager);

            // The first subsection is labelled as the previous year, and a current-year subsection
            // opens whenever an entry's Year differs from the last one seen. With entries for
            // years 1, 1, 2, 2 the switch comes at the first year-2 entry; if the first entry's
            // year is not 1, the switch happens at once.
            int currentYearNumber = 1;

            // Previous year
            var section = NewSubSection(string.Format("Previous assesment year"));

            foreach (var item in model.CropManager.LandManagement)
            {

                if (currentYearNumber != item.Year)
                {
                    section = NewSubSection(string.Format("Current assessment year {0}", FarmManager.Scenario.AssessmentPeriod));
                    currentYearNumber = item.Year;
                }

                // Create details
                var itemModelCropRotation = land1.LandManagement.Single(p => p.AssessmentYearIndex == item.Year && p.Month == item.Month);
                string cropDisplayName = itemModelCropRotation.IsCropMature ? string.Format("Mature - {0}",
                                                                        GetXmlEnumAttributeValue(itemModelCropRotation.TypeOfCrop))
                                                       : GetXmlEnumAttributeValue(itemModelCropRotation.TypeOfCrop);

                // The month is the label, the crop name fills the units column and the value is
                // left empty.
                section.CreateItem(GetXmlEnumAttributeValue(item.Month), cropDisplayName,
                                   string.Empty);
                // Each month gets its own unnamed subsection for the notes that follow.
                var itemSection = section.NewSubSection(string.Empty);

                if (item.CropDetail.ManagementOption != CropManagementEnum.Undefined)
                {
                    // Defoliation gets "-" in the units column. Any other defined option tells the
                    // reader that details appear below, and Undefined adds no row.
                    if (item.CropDetail.ManagementOption == CropManagementEnum.Defoliation ||
                        item.CropDetail.ManagementOption == CropManagementEnum.Defoliation ||
                        item.CropDetail.ManagementOption == CropManagementEnum.Defoliation ||
                        item.CropDetail.ManagementOption == CropManagementEnum.Defoliation)
                    {
                        itemSection.CreateItem("Crop management", "-", item.CropDetail.ManagementOption);
                    }
                    else
                    {
                        itemSection.CreateItem("Crop management", "See details below", item.CropDetail.ManagementOption);
                    }
                }
                // The fertiliser note depends on the fertiliser manager finding an application for
                // this crop's ID in this month.
                if (model.FertiliserManager.IsFertiliserApplied(item.CropDetail.ID, item.Month))
                {
                    itemSection.CreateNamedItem("Fertiliser or lime added - details are listed below");
                }

                // Irrigation is checked by month on the block's irrigation manager, while the rate
                // and method come from the crop detail.
                if (Block.IrrigationManager.IsIrrigationAppliedOnMonth(item.Month))
                {
                    itemSection.CreateItem("Irrigation rate", "mm",
                                       item.CropDetail.Irrigation_mm);
                    itemSection.CreateItem("Irrigation method", string.Empty,
                                       item.CropDetail.IrrigationMethod);
                }
            }
        }

        private void AddCropManagement(CropBlock model)
        {
            // The title starts as the previous assessment. Once an entry's Year equals the
            // assessment-year index the title switches to the current year and does not switch
            // back, so every later entry also gets the current-year title.
            string title = "Previous assessment";
            foreach (CropLandUsage item in model.CropManager.LandManagement)
            {
                if(item.Year == model.CropManager.IndexOfAssessmentYear)
                {
                    title = string.Format("Current assessment year {0}", FarmManager.Scenario.AssessmentPeriod);
                }

                // Only sown and defoliation entries get detail subsections; other management
                // options are skipped.
                if (item.CropDetail.ManagementOption == CropManagementEnum.Cropsown)
                {
                    AddCropSowen(model, item, title);
                }
                else if (item.CropDetail.ManagementOption == CropManagementEnum.Defoliation)
                {
                    AddCropDefoliation(model, item, title);
                }
            }
        }

        private void AddCropSowen(CropBlock model, CropLandUsage land, string title)
        {
            // The month appears in its default string form here, while AddCropInformation uses its
            // XmlEnum attribute text.
            var section = NewSubSection(string.Format("Crop sowing information - {0} of the {1}", 
                land.Month, title));

            var crop = land.CropDetail.Crop;
            
            // Common
            section.CreateItem("Crop category", crop.Category);
            section.CreateItem("Crop type", crop.CropSeqNumber);

            // Crop yield units and data
            double ctkYield = CropData.GetCropData(crop.CropSeqNumber, CropDataEnum.Crop_TypicalYieldUnits);
            // The units text appends the typical-yield-units value looked up from CropData for
            // this crop type, so a value of 1 gives "tonnes/ha 1".
            string units = string.Format("tonnes/ha {0}", ctkYield);

            // Differing
            if (crop.Category == CropCategoriesEnum.Pasture)
            {
                // Animal information
                section.CreateItem("Source of animals", crop.AnimalGrazingPasture.AnimalSource);
                // Standalone generalised animals are described by the animal type on the land
                // entry's defoliation grazing. Otherwise a percentage is listed for each grazing
                // enterprise.
                if (crop.AnimalGrazingPasture.AnimalSource == AnimalSourceEnum.Standalonegeneralisedanimaltype)
                {
                    section.CreateItem("Generalised animal type", land.CropDetail.CropDefoliationGrazing.AnimalType);
                }
                else
                {
                    var itemSection = section.NewSubSection("Percentage of crop eaten by animals");

                    // List of enterprises
                    foreach (var item in crop.AnimalGrazingPasture.ListOfCropGrazedByEnterprises)
                    {
                        // Each enterprise is looked up by ID through the block's farm manager, and
                        // its ToString text is used as the row label.
                        TalbeVio.Enterprise.LivestockEnterprise enterprize = model.FarmManager.GetEnterprise(item.EnterpriseID);

                        itemSection.CreateItem(enterprize.ToString(),
                                    "%",
                                    item.GrazedPercentage);
                    }
                }
            }
            else if (crop.Category == CropCategoriesEnum.Fodder)
            {
                // Product yield
                section.CreateItem("Yield at final defoliation", units, crop.ProductYield);

                // Cultivation
                section.CreateItem("Cultivation practice at sowing", crop.CultivationPractice);
            }
            else if (crop.Category == CropCategoriesEnum.Grain)
            {                
                // Grain, like the default branch, goes through AddProductYield and so falls back
                // to a default yield. Fodder reports ProductYield as entered, even when it is
                // zero.
                AddProductYield(section, crop, units);

                // Cultivation
                section.CreateItem("Cultivation practice at sowing", crop.CultivationPractice);
            }
            else if (crop.Category == CropCategoriesEnum.Forages)
            {
                // Cultivation
                section.CreateItem("Cultivation practice at sowing", crop.CultivationPractice);
            }
            else
            {
                // Yield
                AddProductYield(section, crop, units); 

                // Cut type for Brassica and PastureForage (ignore other types)
                if (crop.CropSeqNumber == CropSeqNumEnum.Brassica ||
                    crop.CropSeqNumber == CropSeqNumEnum.Oatsandrye)
                {
                    // The cut row appears only for Brassica and Oatsandrye; ChineseCut true shows
                    // "Chinese", and false shows "Standard".
                    section.CreateItem("Cut", crop.ChineseCut ? "Chinese" : "Standard");
                }

                // Cultivation
                section.CreateItem("Cultivation practice at sowing", crop.CultivationPractice);

                // Residual Disposal
                section.CreateItem("Residual disposal method", crop.ResidualDisposalMethod);
            }
        }

        void AddProductYield(ParameterReportBuilder section, CropType crop, string units)
        {
            // A positive yield is reported as entered. Zero or below is replaced by the CropData
            // default for the crop type and cut, and the row is labelled as a default.
            if (crop.ProductYield > 0)
            {
                section.CreateItem("Product yield", units, crop.ProductYield);
                return;
            }
            section.CreateItem("Default product yield used", units,
                CropData.GetCropDefaultYield(crop.CropSeqNumber, crop.ChineseCut));
        }

        private void AddCropDefoliation(CropBlock model, CropLandUsage land, string title)
        {
            // Header
            var section = NewSubSection(string.Format("Defoliation information - {0} of the {1}", 
                land.Month, title));

            // Cut and carry reports where the cut material goes; any other method reports the
            // animal source and the generalised animal type.
            section.CreateItem("Defoliation method", land.CropDetail.CropDefoliationGrazing.DefoliationMethod);

            // Differing
            if (land.CropDetail.CropDefoliationGrazing.DefoliationMethod == DefoliationMethodEnum.CutandCarry)
            {
                section.CreateItem("Destination of group", land.CropDetail.CropDefoliationGrazing.DefoliationFate);
            }
            else
            {
                section.CreateItem("Source of animal", land.CropDetail.CropDefoliationGrazing.AnimalSource);
                section.CreateItem("Generalised animal type", land.CropDetail.CropDefoliationGrazing.AnimalType);
            }
        }        
    }
}
