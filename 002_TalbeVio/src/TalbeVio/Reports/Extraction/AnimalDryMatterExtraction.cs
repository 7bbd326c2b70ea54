/*
 * Writes one CSV row per enterprise month report of dry matter consumed, under a header of block
 * ID, file name, date stamp, scenario, animal identifier and twelve month columns. The output file
 * name is set to a fixed name in the constructor.
 */
using System;
using System.Linq;
using System.Text;
using TalbeVio.Farm;
using TalbeVio.Schema;
using TalbeVio.Generic.Calendar;

namespace TalbeVio.Reports.Extraction {
    class AnimalDryMatterExtraction : AnimalIntakeExtraction {

        #region Constructors

        /// <summary>
        /// Builds a fresh FarmManagement and an empty source file name, so rows carry a blank file
        /// name column.
        /// </summary>
        public AnimalDryMatterExtraction(string testRun)
            : this(new TalbeVio.Farm.FarmManagement(), string.Empty, testRun) {
        }

        #endregion

        string _sourceFileName = string.Empty;

        public AnimalDryMatterExtraction(TalbeVio.Farm.FarmManagement farmManager, string sourceFile, string testRun)
            : base(farmManager, sourceFile, testRun) {
                // override variable
                this.FileName = "TMPtblDMIntake.csv";
            _sourceFileName = sourceFile;
        }

        public override string GetFileHeader() {
            return "BlockID, Filename,OVPDateStamp,Scenario,AnimalIdentifier,Jan,Feb,Mar,Apr,May,Jun,Jul,Aug,Sep,Oct,Nov,Dec";
        }

        public override Boolean HasData(TalbeVio.Schema.EnterpriseMonthReportType report) {
            if (report.DryMatterConsumed.Any())
            {
                // Sum above zero means a report whose months are all zero counts as having no data
                // and is skipped.
                return report.DryMatterConsumed.Sum(p => p.Number) > 0;
            }
            return false;
        }

        public override StringBuilder GetReportLine(TalbeVio.Schema.EnterpriseMonthReportType report) {
            var sb = new StringBuilder();
            this.Append(sb, ",");
            this.Append(sb, _sourceFileName);
            this.Append(sb, this.GetDateTimeFormatted());
            this.Append(sb, this.GetCaseName());
            var enterprise = this.GetEnterprise(report.EnterpriseID);
            this.Append(sb, enterprise.ToString());

            // December is written directly with invariant culture rather than through Append, as
            // the last column; Single throws unless each month appears exactly once in
            // DryMatterConsumed.
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues()) {
                if (month == MonthEnum.December) {
                    sb.Append(report.DryMatterConsumed.Single(p => p.Month == month).Number.ToString(System.Globalization.CultureInfo.InvariantCulture));

                } else {
                    this.Append(sb, report.DryMatterConsumed.Single(p => p.Month == month).Number);
                }
            }

            return sb;
        }

    }
}
