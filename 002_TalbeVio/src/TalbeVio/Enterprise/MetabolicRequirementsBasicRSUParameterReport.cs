/*
 * Builds the parameter report for an enterprise whose stock is entered as RSU.
 * CreateParameterReport opens the titled section, then runs three overridable steps in order: RSU
 * items, production items (empty here) and the winter grazing-off subsection. Subclasses such as
 * the beef report extend these steps and call the base to keep the RSU line.
 */
namespace TalbeVio.Enterprise
{
	using TalbeVio.Farm;
	using TalbeVio.Reports;
	using TalbeVio.Schema;

	internal class MetabolicRequirementsBasicRSUParameterReport : MetabolicRequirementsParameterReport<LivestockEnterprise>
	{
		public MetabolicRequirementsBasicRSUParameterReport(FarmManagement farmManager, LivestockEnterprise enterprise) : base(farmManager, enterprise) { }

		public override ParametersSectionReportType CreateParameterReport()
		{
			ParametersSectionReportType result = this.NewSection(string.Format("Stock numbers entered via RSU - {0}", this.Enterprise.ToString()));
			this.CreateRSUReport();
			this.CreateProductionReport();
			this.CreateGrazingOffReport();
			return result;
		}

		protected virtual void CreateProductionReport()
		{
		}

		protected virtual void CreateRSUReport()
		{
			this.CreateItem("RSU", this.Enterprise.RSU);
		}

		protected virtual void CreateGrazingOffReport()
		{
			// The whole subsection is left out unless grazing off is set.
			if (this.Enterprise.GrazingOff.IsGrazingOff)
			{
				ParameterReportBuilder grazingOffSection = this.NewSubSection("Winter grazing off of breeding stock");
				grazingOffSection.CreateItem("Grazed out most of farm prior to removal of animals", this.Enterprise.GrazingOff.IsHardGrazing);
				ParameterReportBuilder grazedOffSection = grazingOffSection.NewSubSection("Months grazing off");
				// Only months with a positive grazed-off percentage get a line; for example, 0% in
				// June is skipped while 40% in July shows as a July item, labelled with the month
				// enum's XML attribute text.
				foreach (var month in MonthEnumEnumerator.GetValues())
				{
					double percentageOfMonthGrazedOff = this.Enterprise.GrazingOff.PercentageGrazedOff[month];
					if (percentageOfMonthGrazedOff > 0)
					{
						grazedOffSection.CreateItem(this.GetXmlEnumAttributeValue(month), "%", percentageOfMonthGrazedOff);
					}
				}
			}
		}
	}
}
