using System.Collections.Generic;

namespace TalbeVio.Enterprise.Dairy
{
    using Reports;
    using Schema;

    /// <summary>
    /// Report sections shared by the RSU and the stock reconciliation dairy parameter reports:
    /// milk production and calving times.
    /// </summary>
    internal class DairyParameterReportSection : ParameterReportBuilder
    {
        public ParametersSectionReportType CreateProductionReportSection(DairyEnterprise enterprise)
        {
            // The as-cast gives null when the underlying type is not a dairy enterprise type, and
            // the first CreateItem then throws NullReferenceException.
            DairyEnterpriseType ent = enterprise.UnderlyingType as DairyEnterpriseType;
            ParametersSectionReportType section = NewSection("Production");

            CreateItem("Milk solids", ReportUnitEnum.KgYr, ent.AnnualMilkSolidsYield_kgyr, ZeroOrMore);
            CreateItem("Milk volume", "l/yr", ent.AnnualMilkVolumeYield_ltyr, ZeroOrMore);
            CreateItem("Milk fat", ReportUnitEnum.KgYr, ent.AnnualMilkFatYield_kgyr, ZeroOrMore);
            CreateItem("Lactation length", "days", ent.LactationLength_days, ZeroOrMore);

            return section;
        }

        /// <summary>
        /// One sub-section per calving; a stock class has a single calving, the herd one per
        /// calving period, numbered.
        /// </summary>
        public ParametersSectionReportType CreateCalvingTimesSection(List<CalvingTimesType> calvingTimes, bool isStockClass)
        {
            ParametersSectionReportType section = NewSection("Calving times");

            for (int i = 0; i < calvingTimes.Count; i++)
            {
                CalvingTimesType calving = calvingTimes[i];
                // For a stock class the items go straight onto this builder with no sub-section.
                // Herd sub-sections are numbered from 1, not 0.
                ParameterReportBuilder calvingSection = isStockClass ? this : NewSubSection(string.Format("Calving {0}", i + 1));

                calvingSection.CreateItem("Percentage of herd calving", ReportUnitEnum.Percent, calving.CalvingHerdPercentage, ZeroOrMore);
                calvingSection.CreateItem("Mean calving date", FormatDate(calving.MidCalvingDay, calving.MidCalvingMonth));
                calvingSection.CreateItem("Drying off date", FormatDate(calving.DryDay, calving.DryMonth));
            }

            return section;
        }

        private string FormatDate(int day, MonthEnum month)
        {
            // An undefined month shows "Not entered" whatever the day holds. Otherwise the day
            // comes first, e.g. 15 and August give "15 August".
            if (month == MonthEnum.Undefined)
            {
                return "Not entered";
            }
            return string.Format("{0} {1}", day, month);
        }
    }
}
