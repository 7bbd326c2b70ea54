/*
 * Per-supplement feed values, with a way to derive a scaled copy for a given amount of pasture
 * consumed and a utilisation.
 */
using System;
using TalbeVio.Enterprise;

namespace TalbeVio.Supplements
{
    internal class SupplementAttributes
    {

        public double DryMatter { get; set; }
        public double MetabolicEnergy { get; set; }
        public double Digestibility { get; set; }
        public double WetWeight { get; set; }

        public double Utilisation { get; private set; }

        public void SetUtilisation(double utilisation)
        {
            Utilisation = utilisation;
        }

        /// <summary>
        /// Activator.CreateInstance on the runtime type keeps subclasses as their own type, so each
        /// subclass needs a public parameterless constructor. Quantities are scaled by
        /// pastureConsumed while Digestibility is copied unchanged. For example, DryMatter 1000 and
        /// pastureConsumed 0.5 give 500.
        /// </summary>
        public virtual SupplementAttributes CreateAttributesFactored(double pastureConsumed, double utilisation,
                                                              EnterpriseOnBlock enterpriseOnBlock)
        {
            var ret = Activator.CreateInstance(this.GetType()) as SupplementAttributes;
            ret.Digestibility = Digestibility;
            ret.DryMatter = DryMatter * pastureConsumed;
            ret.MetabolicEnergy = MetabolicEnergy * pastureConsumed;
            ret.WetWeight = WetWeight * pastureConsumed;
            ret.Utilisation = utilisation;
            return ret;
        }

    }
}
