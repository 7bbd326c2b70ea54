/*
 * Sets an other-stock enterprise's RSU from the head counts in its four stock lists, then spreads
 * a monthly ME requirement over the year using a supplied distribution.
 */
using System.Linq;
using TalbeVio.Generic.Calendar;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise.Other
{
    internal class OtherMetabolicRequirementBasicRSU : MetabolicRequirements
    {

        private OtherEnterprise _enterprise;
        private MonthDataDouble _distribution;

        public OtherMetabolicRequirementBasicRSU(TalbeVio.Farm.FarmManagement farmManager, OtherEnterprise enterprise, MonthDataDouble distribution)
            : base(farmManager)
        {
            _enterprise = enterprise;

            _distribution = distribution;
        }
        public override void Calculate()
        {
            // If UnderlyingType is not an OtherStockEnterpriseType the cast yields null and the
            // first list access throws.
            var otherStockEnterprise = _enterprise.UnderlyingType as OtherStockEnterpriseType;

            //Load RSU
            double rsu =  GetSumOfRSU(otherStockEnterprise.ListOfCamelids) +
                          GetSumOfRSU(otherStockEnterprise.ListOfGoats) +
                          GetSumOfRSU(otherStockEnterprise.ListOfHorses) +
                          GetSumOfRSU(otherStockEnterprise.ListOfUserDefinedStock);

            _enterprise.RSU = rsu;

            foreach (var item in MonthEnumEnumerator.GetValues())
            {
                // Each month's requirement is RSU times 6000 times that month's share; for
                // example, 10 RSU with a share of 0.1 gives 6000.
                _enterprise.MEIntake.Requirements[item] = _enterprise.RSU * 6000 * _distribution[item];
            } 
        }

        public override ParametersSectionReportType CreateParameterReport()
        {
            return new OtherMetabolicBasicRSUParameterReport(this.FarmManager, _enterprise).CreateParameterReport();
        }

        protected override double GetWeightProportionAtAge(int ageInMonths)
        {
            return _enterprise.UnderlyingType.GetWeightProportionAtAge(ageInMonths);
        }

        private double GetSumOfRSU(System.Collections.Generic.List<OtherStockNumberTypeOtherNumber> listOfRSU)
        {
            // Each entry contributes its RSU times its head count, and an empty list adds 0.
            return listOfRSU.Sum(p => p.RSU*p.Number);
        }
    }
}
