/*
 * Base for beef metabolic requirement calculations. It keeps the owning enterprise and its beef
 * data, and answers weight-at-age lookups from that data for the MetabolicRequirements base.
 */
using TalbeVio.Nutrients;
using TalbeVio.Enterprise.Beef;
using TalbeVio.Schema;
using TalbeVio.Farm;
using TalbeVio.Reports;
using TalbeVio.Generic.Calendar;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Farm.Geographic;


namespace TalbeVio.Enterprise.Beef
{
    internal partial class BeefEnterprise
    {
        internal abstract class BeefMetabolicRequirements : MetabolicRequirements
        {
            protected BeefEnterpriseType _beefData;

            protected BeefEnterprise _enterprise;

            protected BeefMetabolicRequirements(FarmManagement farmManager, BeefEnterprise enterprise)
                : base(farmManager)
            {
                _enterprise = enterprise;

                // BeefEnterprise returns its BeefEnterpriseType field as UnderlyingType, so this
                // cast matches it.
                _beefData = enterprise.UnderlyingType as BeefEnterpriseType;
            }

            protected override double GetWeightProportionAtAge(int ageInMonths)
            {
                return _beefData.GetWeightProportionAtAge(ageInMonths);
            }
        }
    }
}
