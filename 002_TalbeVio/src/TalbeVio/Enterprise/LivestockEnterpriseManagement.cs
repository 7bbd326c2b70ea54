/*
 * Holds every livestock enterprise on the farm and gives farm-wide totals and checks over their
 * revised stock units (RSU).
 */
using System.Collections.Generic;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Generic;
using System.Linq;
using System;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise
{
    internal class LivestockEnterpriseManagement : List<LivestockEnterprise>
    {
        public double GetTotalStockUnits()
        {
            return this.Sum(p => p.RSU);
        }

        public void ValidateStockunits(double areaGrazed)
        {
            double sumRSU = GetTotalStockUnits();
            // The density check is skipped when there is no stock or no grazed area, which also
            // avoids dividing by zero.
            if (sumRSU > 0 && areaGrazed > 0)
            {
                //only protect if we are going through pastural model.
                double sumRSUPerHA = sumRSU / areaGrazed;

                // For example, 5 RSU over 100 ha is 0.05 RSU/ha, which throws.
                if (sumRSUPerHA < 0.1)
                {
                    throw new TalbeVioValidationException(string.Format("Total stockunits must be greater than or equal to 0.1 RSU/ha on grazed area of farm.  Currently it is set at {0}", sumRSUPerHA.Round(2)));
                }

            }
        }

        public double GetStockClassCount()
        {
            // Counts only enterprises with a positive RSU, but returns the count as a double.
            return this.Count(p => p.RSU > 0);
        }
    }
}
