/*
 * Writes one CSV row per enterprise for the tblAnimals extraction. Each row holds the source file,
 * run date and case name, the enterprise name and its twelve monthly metabolic requirement
 * numbers, followed by the enterprise's brought, sold-store, sold-works and on-farm live weights.
 * Values are written in the column order of GetFileHeader. HasData decides whether an enterprise
 * month report is worth a row. GetReport finds the scenario's enterprise report, generating the
 * metabolic reports if it is missing.
 */
using System;
using System.Linq;
using TalbeVio.Schema;
using TalbeVio.Farm;
using System.Text;
using TalbeVio.Enterprise;

namespace TalbeVio.Reports.Extraction
{
    /// <summary>
    /// tblAnimals
    /// 
    /// 1 per enterprise
    /// write out the LWT Values for each enterprise
    /// </summary>
    internal class AnimalIntakeExtraction : DataExtraction
    {
        public AnimalIntakeExtraction(string testRun)
            : this(new FarmManagement(), string.Empty, testRun)
        {
            
        }

        private string _sourceFileName = string.Empty;

        public AnimalIntakeExtraction(FarmManagement farmManager, string sourceFile, string testRun)
            : base(farmManager, testRun)
        {
            FileName = "TMPtblAnimals.csv";
            _sourceFileName = sourceFile;
        }

        public override string GetFileHeader()
        {
            return "BlockID,Filename,OVPDateStamp,Scenario,AnimalIdentifier,Jan,Feb,Mar,Apr,May,Jun,Jul,Aug,Sep,Oct,Nov,Dec,lwtBrought,lwtSoldStore,lwtSoldWorks,lwtReared";
        }

        public virtual StringBuilder GetReportLine(EnterpriseMonthReportType report)
        {
            var line = new StringBuilder();
            Append(line, ",");
            Append(line, _sourceFileName);
            Append(line, GetDateTimeFormatted());
            Append(line, GetCaseName());

            // The enterprise's ToString supplies the AnimalIdentifier column, for example
            // "DairyReplacement".
            LivestockEnterprise enterprise = GetEnterprise(report.EnterpriseID);
            Append(line, enterprise.ToString());

            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                // Single requires exactly one entry per month, so a missing or repeated month
                // throws.
                Append(line, report.MetabolicRequirements.Single(p => p.Month == month).Number);
            }
            
            Append(line, (double)enterprise.LiveWeightTransfered.Brought.Round());
            Append(line, (double)enterprise.LiveWeightTransfered.SoldStore.Round());
            Append(line, (double)enterprise.LiveWeightTransfered.SoldWorks.Round());

            // The last column is appended directly rather than through Append, and the line is
            // returned as is.
            line.Append(enterprise.LiveWeightOnFarm.Round());
            
            return line;
        }

        /// <summary>
        /// Check if the enterprise has grazed on a block and needs to have an entry in the table
        /// </summary>
        public virtual bool HasData(EnterpriseMonthReportType report)
        {
            // An empty list and a list whose numbers sum to zero or less both give false.
            if (report.MetabolicRequirements.Any())
            {
                return report.MetabolicRequirements.Sum(p => p.Number) > 0;
            }
            return false;
        }

        public EnterpriseReportType GetReport()
        {
            OverseerAnalysisTypeScenario scenario = GetFarmManagement().Scenario;
            EnterpriseReportType report = GetReport(scenario);

            // Creates the metabolic reports only when none exist yet, then looks again. If there
            // is still none, an empty report is returned so callers never get null.
            if (report == null)
            {
                //Create the correct reports
                FarmReports.CreateMetabolicReport(GetFarmManagement());
                report = GetReport(scenario);
            }

            return report ?? new EnterpriseReportType();
        }

        private EnterpriseReportType GetReport(OverseerAnalysisTypeScenario scenario)
        {
            // SingleOrDefault returns null when there is no enterprise report and throws when
            // there is more than one.
            return scenario.ListOfScenarioReports.OfType<EnterpriseReportType>().SingleOrDefault();
        }
    }
}
