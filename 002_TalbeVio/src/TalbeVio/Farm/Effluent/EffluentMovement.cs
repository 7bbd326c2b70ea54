/*
 * Declares effluent contracts and enums. IEffluentMovement works on an enterprise on a structure,
 * both for the nutrients coming from it and for spreading a monthly nitrogen proportion. Two enums
 * name structures and atmospheric loss types for nitrogen.
 */
using TalbeVio.Enterprise;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Effluent
{
    internal interface IEffluentMovement
    {
        void CalculateEffluentMovement(EnterpriseOnStructure onStructure, CompositeNutrient nutrientsFromStructure);
        void ProportionOverMonths(EnterpriseOnStructure onStructure, MonthDataDouble proportionOfNitrogenDeposited);
    }

    /// <summary>
    /// No explicit values are given, so members number from 0 in the order listed, and reordering
    /// them changes their integer values.
    /// </summary>
    public enum NitrogenLossAtmosphericStructureEnum
    {
        Lshed,
        Lspray,
        Lpond,
        LHoldingPond,
        Lsludge,
        Lfeedpad,
        LwinPad,
        Lstandoff,
        Lstack,
        Lbunker,
        Lrace
    }

    public enum NitrogenLossAtmosphericTypesEnum
    {
        Atvolat,
        Atdenit,
        AtN2O
    }

    public interface IBlockUrineDungDistribution
    {
        void DistributeUrineDung();
    }
}
