using TalbeVio.Enterprise;

namespace TalbeVio.Supplements.Removed
{
    /// <summary>
    /// Supplement attributes that also carry dry matter made. When factored copies are created, dry
    /// matter made and wet weight are scaled by the enterprise's share of pasture consumed.
    /// </summary>
    internal class SupplementRemovedAttributes : SupplementAttributes
    {
        public double DryMatterMade { get; set; }

        public override SupplementAttributes CreateAttributesFactored(double pastureConsumed, double utilisation, EnterpriseOnBlock enterpriseOnBlock)
        {
            SupplementRemovedAttributes attributes = base.CreateAttributesFactored(pastureConsumed, utilisation, enterpriseOnBlock) as SupplementRemovedAttributes;

            // For example, 60% consumed turns 1000 kg of dry matter made into 600 kg.
            double factor = enterpriseOnBlock.PercentageOfPastureConsumed / 100.0;

            attributes.DryMatterMade = DryMatterMade * factor;
            attributes.WetWeight = WetWeight * factor;

            return attributes;
        }
    }
}
