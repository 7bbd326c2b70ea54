/*
 * Holds report settings: a file and directory name, three integer options, and one Double cost
 * each for N, P, K, S, Ca, Mg and Na, with no logic.
 */
using System;

namespace TalbeVio
{
 internal class OvrReportSettingsV6
 {
  public String FileName { get; set; }

  public String DirectoryName { get; set; }

  public Int32 BenchMarkFarm { get; set; }

  public Int32 GreenHouseUnits { get; set; }

  public Int32 TargetEffluent { get; set; }

  public Double FertCostN { get; set; }

  public Double FertCostP { get; set; }

  public Double FertCostK { get; set; }

  public Double FertCostS { get; set; }

  public Double FertCostCa { get; set; }

  public Double FertCostMg { get; set; }

  public Double FertCostNa { get; set; }
 }
}
