/*
 * Extends the basic RSU parameter report for beef: after the base RSU item, it adds the male
 * percentage, or a single line stating the herd is all female when that percentage is zero or
 * below.
 */
namespace TalbeVio.Enterprise.Beef
{
	using TalbeVio.Farm;

	internal class BeefMetabolicBasicRSUParameterReport : MetabolicRequirementsBasicRSUParameterReport
	{
		public BeefMetabolicBasicRSUParameterReport(FarmManagement farmManager, BeefEnterprise enterprise) : base(farmManager, enterprise) { }

		protected override void CreateRSUReport()
		{
			base.CreateRSUReport();
			BeefEnterprise beefEnterprise = this.Enterprise as BeefEnterprise;
			if (beefEnterprise.PercentageOfMale > 0)
			{
				this.CreateItem("Male percentage", "%", beefEnterprise.PercentageOfMale);
			}
			else
			{
				this.CreateNamedItem("All beef animals are female");
			}
		}
	}
}
