/*
 * Builds the RSU parameter report for the other-stock enterprise, with one subsection per animal
 * group. CreateRSUReport reads the enterprise's underlying schema type and passes its goat, horse,
 * camelid and user-defined lists in that fixed order. AddRSUSubSection then lists each animal by
 * name, RSU and number.
 */
using System.Collections.Generic;
using TalbeVio.Farm;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise.Other
{
    internal class OtherMetabolicBasicRSUParameterReport
        : MetabolicRequirementsBasicRSUParameterReport
    {
        #region Constructor

        public OtherMetabolicBasicRSUParameterReport(FarmManagement farmManager, OtherEnterprise enterprise)
            : base(farmManager, enterprise)
        {

        }

        #endregion

        protected override void CreateRSUReport()
        {
            OtherStockEnterpriseType schemaEnterprise = Enterprise.UnderlyingType as OtherStockEnterpriseType;

            AddRSUSubSection(schemaEnterprise.ListOfGoats, "Goats");
            AddRSUSubSection(schemaEnterprise.ListOfHorses, "Horses");
            AddRSUSubSection(schemaEnterprise.ListOfCamelids, "Llamas and Alpacas");
            AddRSUSubSection(schemaEnterprise.ListOfUserDefinedStock, "User defined stock");
        }

        private void AddRSUSubSection(List<OtherStockNumberTypeOtherNumber> animals, string title)
        {
            // A subsection header is created whenever the list has entries, so it can still end up
            // with no items if every Number is 0 or less.
            if (animals.IsNotEmpty())
            {
                ParameterReportBuilder builder = NewSubSection(title);

                foreach (OtherStockNumberTypeOtherNumber animal in animals)
                {
                    // Animals with a zero or negative count are left out of the report.
                    if (animal.Number > 0)
                    {
                        builder.CreateItem(animal.Name, animal.RSU, animal.Number);
                    }
                }
            }
        }
    }

}
