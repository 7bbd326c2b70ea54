/*
 * Works out, for one crop block, whether each year-month of its crop rotation is an allowed land
 * use and whether the crop is mature then. ProcessRequest turns the request parameters into a
 * one-block scenario with one management rule per year-month entry and builds a farm from it. It
 * requires exactly one crop block, pre-calculates it so its crop manager holds the land
 * management, and then converts that into result items. GetLandUsageDescriptions runs the same
 * conversion on a crop manager the caller already has.
 */
using System;
using System.Linq;
using TalbeVio.Farm;
using TalbeVio.Farm.Block.ObjectModel.Crop;
using TalbeVio.Generic.ErrorHandling;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Schema;

namespace TalbeVio.Analysis
{
  internal class JobModelRequestCropLandUsage : JobModelRequest
  {
    /// <summary>
    /// The result has one item per entry in cropManager.LandManagement, so an empty list gives an
    /// empty result.
    /// </summary>
    public CropRotationLandUsageResult GetLandUsageDescriptions(CropManagement cropManager)
    {
      return CreateLandUsageResult(cropManager);
    }

    protected override void ProcessRequest(TalbeVioModelRequestItem request, ComputationalResult result)
    {
      var requestLandUsage = request as ModelCropRotationLandUsageRequest;
      // A request of any other type, or null, stops processing with an exception instead of being
      // skipped.
      if (requestLandUsage == null) throw new NullReferenceException("Model request is not of type ModelCropRotationLandUsageRequest");

      var scenario = CreateScenario(requestLandUsage.Parameters);
      var analysisType = new OverseerAnalysisType();
      analysisType.ListOfScenarios.Add(scenario);

      // A fresh ComputationalResult is used here rather than the result parameter, so anything
      // recorded while the farm is built goes to checkResult and does not reach the caller.
      var checkResult = new ComputationalResult();
      var oC = new OverseerConsultant(analysisType, checkResult);
      var farm = oC.CreateFarmFromScenario(scenario);
      // Zero blocks or several blocks both fall through to the exception in the else branch.
      if (farm.Blocks.Count == 1)
      {
        // The as cast gives null for a block that is not a CropBlock, which the next line turns
        // into an error.
        var block = farm.Blocks.First() as CropBlock;
        if (block == null) throw new System.IO.InvalidDataException("Expected a Arable crop block but didn't receive one");
        try
        {
          block.PreCalculate();
        }
        catch (TalbeVioInvalidDataException)
        {
          // Do nothing, PreCalculate can throw exceptions and still set number of valid months and number of year indexs.
        }
        // Now we have a block with crop management data
        requestLandUsage.Result = CreateLandUsageResult(block.CropManager);
      }
      else throw new System.IO.InvalidDataException("There should only be one block in the ModelCropRotationLandUsage object parameters");
    }

    /// <summary>
    /// The block, town, region and enterprise list from the parameters become the scenario's
    /// resources; the rotation rules are built afterwards from the same parameters.
    /// </summary>
    private OverseerAnalysisTypeScenario CreateScenario(ModelCropRotationLandUsageParameters parameters)
    {
      var scenario = new OverseerAnalysisTypeScenario()
      {
        NearestTown = parameters.NearestTown,
        Region = parameters.Region
      };
      scenario.Resources.ListOfBlocks.Add(parameters.Block);
      scenario.Resources.ListOfEnterprises = parameters.ListOfEnterprises;
      BuildCropRotationManagementRules(scenario, parameters);
      return scenario;
    }

    private void BuildCropRotationManagementRules(OverseerAnalysisTypeScenario scenario, ModelCropRotationLandUsageParameters parameters)
    {
      // Each year-month entry becomes its own rule with a single crop detail month; 24 entries
      // give 24 rules, even when several share the same BlockID and YearIndex.
      foreach (var yearMonth in parameters.LandManagement)
      {
        var managementRule = new CropRotationManagementRuleType
        {
          BlockID = parameters.Block.ID,
          YearIndex = yearMonth.AssessmentYearIndex
        };

        // Crop and CropDefoliationGrazing use nested initializers without new, which set
        // properties on objects the CropDetailMonthType must already hold; if either were null
        // this would throw a NullReferenceException.
        var cropData = new CropDetailMonthType
        {
          ManagementOption = yearMonth.ManagementOption,
          Month = yearMonth.Month,
          Crop =
          {
            CropSeqNumber = yearMonth.TypeOfCrop,
          },
          CropDefoliationGrazing =
          {
            FinalHarvest = yearMonth.FinalHarvest,
          }
        };

        managementRule.ListOfCropDetailMonths.Add(cropData);
        scenario.Management.ListOfOtherManagementRules.Add(managementRule);
      }
    }

    private CropRotationLandUsageResult CreateLandUsageResult(CropManagement cropManager)
    {
      var result = new CropRotationLandUsageResult();

      foreach (var landUse in cropManager.LandManagement)
      {
        var monthResult = new ModelCropRotationLandUsageYearMonthItemResult
        {
          AssessmentYearIndex = landUse.Year,
          Month = landUse.Month,
          ManagementOption = landUse.CropDetail.ManagementOption,
          TypeOfCrop = landUse.CropUsed
        };

        string message;
        // The message is copied whether or not the month is allowed.
        monthResult.Allowed = cropManager.IsLandUsageAllowed(landUse, out message);
        monthResult.Message = message;
        
        // Maturity is only judged for months that are not grazed (tram lines, turnips or set
        // stocking are all defoliation months).
        var isNotTramLinesOrSet = landUse.CropDetail.ManagementOption != CropManagementEnum.Defoliation;
        // For months that are not allowed, and for defoliation months, IsCropMature keeps its
        // default.
        if (monthResult.Allowed)
        {
          if (isNotTramLinesOrSet)
          {
            // Both conditions must hold: a Kale month with NoUptake true still gives false, while
            // a crop outside the IsMature list with NoUptake true gives true.
            monthResult.IsCropMature = landUse.NoUptake && IsMature(landUse.CropUsed);
          }
        }

        result.LandManagement.Add(monthResult);
      }

      return result;
    }

    /// <summary>
    /// Returns false for the eight listed crops and true for every other value.
    /// </summary>
    private bool IsMature(CropSeqNumEnum typeOfCrop)
    {
      return !new[] {
        CropSeqNumEnum.FodderBeets,
        CropSeqNumEnum.Kale,
        CropSeqNumEnum.Rape,
        CropSeqNumEnum.TurnipsBulb,
        CropSeqNumEnum.Maizemedium,
        CropSeqNumEnum.Maizeshort,
        CropSeqNumEnum.Maizelong,
        CropSeqNumEnum.Swedes
      }.Contains(typeOfCrop);
    }
  }
}
