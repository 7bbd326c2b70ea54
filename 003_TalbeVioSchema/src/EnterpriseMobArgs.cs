/*
 * Holds settable values with no logic: reproductive status, growth flag, mating flag, sex, birth
 * month, source, fate, and a start age and several weights stored as whole numbers.
 */
namespace TalbeVio.Schema
{
  public class EnterpriseMobArgs
  {
    public ReproStatusEnum ReproductiveStatus { get; set; }

    public bool HighGrowth { get; set; }

    public int StartAge { get; set; }

    public int StartWeight { get; set; }

    public int EndWeight { get; set; }

    public int CarcassWeight { get; set; }

    public int MaxWeight { get; set; }

    public bool Mated { get; set; }

    public SexEnum Sex { get; set; }

    public MonthEnum MonthOfBirth { get; set; }

    public EnterpriseMobSourceEnum Source { get; set; }

    public EnterpriseMobFateEnum Fate { get; set; }
  }
}
