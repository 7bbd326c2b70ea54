/*
 * Wraps an in-shed feeding system as a stock pad keyed by the system's ID and named after it, and
 * keeps its feeding rule for later reads. The parameterless constructor uses new, empty system and
 * rule objects.
 */
using TalbeVio.Schema;
using TalbeVio.Farm.Effluent;

namespace TalbeVio.Farm.Structures
{
    internal class InShedFeed : StockPad
    {
        private InShedFeedingRuleType _rule;
        /// <summary>
        /// Gets the rule.
        /// </summary>
        /// <value>
        /// The rule.
        /// </value>
        public InShedFeedingRuleType Rule
        {
            get { return _rule; }
        }


        public InShedFeed() : this(new InShedFeedingSystemType(), new InShedFeedingRuleType())
        { }

        public InShedFeed(InShedFeedingSystemType structure, InShedFeedingRuleType rule) : base(structure.ID)
        {
            _rule = rule;
            Name = structure.Name;
        }
    }
}
