/*
 * Declares the fields of a partial greenhouse gas and energy model: a farm management reference,
 * capital CO2 and energy inputs, int-keyed pad and enterprise-area tables, land-slope proportions,
 * transport distances, a fuel switch, and replacement-transport fuel totals.
 */
using System.Collections.Generic;
using TalbeVio.Farm;
using TalbeVio.Farm.Block;
using TalbeVio.Farm.Block.ObjectModel.Crop;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.DairyGoat;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;
using TalbeVio.Supplements;

namespace TalbeVio.GreenhouseGasAndEnergy
{
    partial class GreenhouseGasEnergyModel
    {
        private TalbeVio.Farm.FarmManagement _farmManager;

        private double _capitalCO2In;

        private double _capitalEnergyIn;

        private Dictionary<int, double> _capitalPadCO2;

        private Dictionary<int, double> _capitalPadEnergy;

        private Dictionary<int, double> _areaEnterprises;

        private double _proportionAreaFlat;

        private double _proportionAreaHardHill;

        private double _proportionAreaEasyHill;

        private double _organicDistance;

        private double _fertDistance;

        private double _limeDistance;

        private bool _useFuel;

        private double _distanceSupplementsHaySilage;

        private double _distanceSupplementsOther;

        private double _fuelAnimalTransportDairyRepCO2;

        private double _fuelAnimalTransportDairyRepEnergy;

        private double _fuelAnimalTransportDairyRepReturnCO2;

        private double _fuelAnimalTransportDairyRepReturnEnergy;

        /// <summary>
        /// Two-level lookup, first by block and then by livestock enterprise, holding a dry-matter
        /// amount for each pair.
        /// </summary>
        private Dictionary<BaseBlock, Dictionary<LivestockEnterprise, double>> _supplementMadeDryMatterConsumed;

        /// <summary>
        /// 11/7 equals 44/28, the mass of N2O per mass of its two nitrogen atoms, so 7 kg of
        /// nitrogen scales to 11 kg of N2O.
        /// </summary>
        private const double N2ONconv = 11.0d / 7.0d;
    }
}
