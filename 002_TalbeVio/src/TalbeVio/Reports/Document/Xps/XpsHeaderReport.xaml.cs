/*
 * Collects the header text for an XPS report from an analysis, a farm name and an assessment year.
 * Every value is fixed in the constructor except Title. Title is rebuilt on each read from the
 * current year, the stored version and the generation time.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TalbeVio.Reports.Document.Xps;
using System.Windows.Threading;
using System.Windows.Xps.Packaging;
using TalbeVio.Schema;

namespace TalbeVio.Reports.Document.Xps
{
    public class XpsHeaderReportModel
    {
        public string Title { get
        {
            // The current year fills both {0} slots; {1} gets "Version " plus Version and {2} gets
            // ", on " plus GeneratedOn.
            int currentYear = DateTime.Now.Year;

            string template = "Report from OVERSEER® Nutrient budgets {0}, Copyright© {0} Example Nutrient Partners.  All rights Reserved.  {1}{2}";
            
            return string.Format(template, currentYear,"Version " + Version, ", on " + GeneratedOn);

            } }
        public string Version { get; private set; }
        public string GeneratedOn { get; private set; }
        public string PersonName { get; private set; }

        public string FarmName { get; private set; }

        public string PropertyName { get; private set; }

        public string ClientReference { get; private set; }
        public string ConsultantName { get; private set; }

        public string Company1 { get; private set; }
        public string Company2 { get; private set; }

        /// <summary>
        /// Create a new instance of the <see cref="XpsHeaderReportModel"/> class
        /// with the specified data.
        /// </summary>
        public XpsHeaderReportModel(OverseerAnalysisType analysis, string farmName, string assessmentYear)
        {
            Version = analysis.Version;
            // Taken from the local clock when the model is built, as year-month-day with 24-hour
            // time.
            GeneratedOn = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Reads through Customer, Person, Address and Advisor, so each must be non-null or the
            // constructor throws NullReferenceException.
            PersonName = analysis.Customer.Person.FullName;
            PropertyName = analysis.Customer.Address.PropertyName;
            ClientReference = "Client reference: " + analysis.Customer.Reference;
            ConsultantName = analysis.Advisor.Person.FullName;
            Company1 = analysis.Advisor.Company;
            Company2 = analysis.Advisor.AlternativeCompany;

            // A null or blank year leaves the farm name followed by a space; any other year goes
            // in brackets after the name, such as "Farm (Y)".
            FarmName = String.Format(String.IsNullOrWhiteSpace(assessmentYear) ? "{0} {1}" : "{0} ({1})", farmName, assessmentYear);
        }
    }
}
