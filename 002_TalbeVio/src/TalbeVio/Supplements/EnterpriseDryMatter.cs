/*
 * Keeps a running dry-matter total per enterprise ID, seeded from the farm's enterprises, and can
 * add every total into another ID-keyed dictionary.
 */
using System.Collections.Generic;
using TalbeVio.Farm;

namespace TalbeVio.Supplements
{
    internal class EnterpriseDryMatter
    {
        public EnterpriseDryMatter(FarmManagement farmManager)
        {
            _enterpriseDryMatter = farmManager.Enterprises.ToKeyValuePair();
        }

        public void Zero(int enterpriseID)
        {
            _enterpriseDryMatter[enterpriseID] = 0;
        }

        public void AddDryMatter(int enterpriseID, double amount)
        {
            // An unknown ID throws KeyNotFoundException because += reads the value first; Zero
            // would instead add the key.
            _enterpriseDryMatter[enterpriseID] += amount;
        }

        public double GetDryMatter(int enterpriseID)
        {
            return _enterpriseDryMatter[enterpriseID];
        }

        public void AddTo(Dictionary<int, double> existingContainer)
        {
            // existingContainer must already hold every key kept here, or the += throws.
            foreach (KeyValuePair<int, double> dryMatter in _enterpriseDryMatter)
                existingContainer[dryMatter.Key] += dryMatter.Value;
        }

        protected Dictionary<int, double> _enterpriseDryMatter = new Dictionary<int, double>();
    }
}
