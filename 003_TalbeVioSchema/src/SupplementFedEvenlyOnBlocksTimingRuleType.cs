/*
 * Copies a supplement timing rule and splits its monthly pasture amounts into equal whole-number
 * shares.
 */
using System.Xml.Serialization;

using System.Collections.Generic;
using System.Linq;

namespace TalbeVio.Schema
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class SupplementFedEvenlyOnBlocksTimingRuleType : SupplementTimingRuleType {

		public SupplementFedEvenlyOnBlocksTimingRuleType Clone()
		{
			var clone = new SupplementFedEvenlyOnBlocksTimingRuleType
			{ 
				ID = ID,
				Name = Name,
				ResourceID = ResourceID,
				SupplementID = SupplementID,
				Tag = Tag,
			};
			foreach (var item in PastureSupplementMonth)
			{
				// Each month gets a new entry, so changing the clone's months leaves the source
				// rule's months untouched.
				clone.PastureSupplementMonth.Add(new SupplementTimingRuleTypePastureSupplementMonth
				                                 	{
														Month = item.Month,
														Amount = item.Amount
				                                 	});
			}
			return clone;
		}

		public List<SupplementTimingRuleTypePastureSupplementMonth> ProportionEvenlyPastoral(int proportionEvenlyOverAmount)
		{
			// Integer division truncates, so an Amount of 10 split over 3 gives 3 per month; a
			// divisor of 0 throws DivideByZeroException.
			return PastureSupplementMonth.Select(item => new SupplementTimingRuleTypePastureSupplementMonth
			{
				Month = item.Month,
				Amount = item.Amount / proportionEvenlyOverAmount
			}).ToList();
		}
	}
}
