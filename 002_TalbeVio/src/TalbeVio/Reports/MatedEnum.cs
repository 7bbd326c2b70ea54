/*
 * Mating states with Description text; Undefined carries an empty description.
 */
using System.ComponentModel;

namespace TalbeVio.Reports
{
    public enum MatedEnum
    {
        [Description("")]
        Undefined,
        [Description("Mated")]
        Mated,
        [Description("No mating")]
        NotMated
    }
}
