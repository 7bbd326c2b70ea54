using TalbeVio.Schema;
using TalbeVio.Farm.GreenHouseGas;
using TalbeVio.GreenhouseGasAndEnergy;
using TalbeVio.Nutrients;
using TalbeVio.Generic.Calendar;

namespace TalbeVio.Enterprise
{
    /// <summary>
    /// Class internal to Overseer holds Emissions weighting
    /// </summary>
    class GreenhouseGas
    {
        #region Fields

        /// <summary>
        /// Per-enterprise emission totals. The plain fields start at zero and
        /// FuelAnimalTransportWinteroff stays null until it is set.
        /// </summary>
        double _emissions;
        double _methaneDung;
        double _methaneEffluent;
        double _methaneEnteric;
        FuelAndElectricityEmissionFactorData _fuelAnimalTransportWinteroff;
        CO2EnergyData _supplementsImported;
        CO2EnergyData _fuelTransportBrought;

        #endregion Fields

        #region Properties

        public double Emissions
        {
            get { return _emissions; }
            set { _emissions = value; }
        }

        public double MethaneDung
        {
            get { return _methaneDung; }
            set { _methaneDung = value; }
        }

        public double MethaneEffluent
        {
            get { return _methaneEffluent; }
            set { _methaneEffluent = value; }
        }

        public double MethaneEnteric
        {
            get { return _methaneEnteric; }
            set { _methaneEnteric = value; }
        }

        public double N20EmissionsExcreta { get; set; }
        public double N20EmissionsEffluent { get; set; }

        public FuelAndElectricityEmissionFactorData FuelAnimalTransportWinteroff
        {
            get { return _fuelAnimalTransportWinteroff; }
            set { _fuelAnimalTransportWinteroff = value; }
        }

        /// <summary>
        /// Addition fuel required to grow / obtain feed for animals both in the paddock and in sheds.
        /// Fuel type is adjusted due to replacement (for example, in the dairy shed)
        /// </summary>
        public CO2EnergyData SupplementsImported
        {
            // Created on first read so callers can add to it without a null check. Setting null
            // makes the next read create a fresh, empty instance.
            get
            {
                if(_supplementsImported==null)
                { _supplementsImported = new CO2EnergyData(); }
                return _supplementsImported;
            }
            set { _supplementsImported = value; }
        }

        /// <summary>
        /// Addition required to transport feed to the farm
        /// </summary>
        public CO2EnergyData FuelTransportBrought
        {
            // Follows the same lazy rule as SupplementsImported.
            get
            {
                if (_fuelTransportBrought == null)
                { _fuelTransportBrought = new CO2EnergyData(); }
                return _fuelTransportBrought;
            }
            set { _fuelTransportBrought = value; }
        }

        #endregion Properties
    }
}
