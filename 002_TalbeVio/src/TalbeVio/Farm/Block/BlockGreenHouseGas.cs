/*
 * Stores one block's greenhouse gas and energy figures. Most members are plain doubles that start
 * at 0 and are filled in by callers; this class does no calculation. The two GhGSourceDataDouble
 * properties create an empty instance on first read, so they never return null. EmissionFactors is
 * built once, on first access.
 */
using TalbeVio.GreenhouseGasAndEnergy;

namespace TalbeVio.Farm.Block
{
    internal class BlockGreenhouseGas
    {
        GhGSourceDataDouble _source;

        /// <summary>
        /// The Lazy builds one BlockGreenHouseGasEmissionFactors with its parameterless constructor
        /// on the first read. Every later read returns that same instance.
        /// </summary>
        public BlockGreenHouseGasEmissionFactors EmissionFactors
        {
            get { return _emissionFactors.Value; }
        }

        public double DieselUsage { get; set; }

        /// <summary>
        /// Reading this never returns null. If nothing was set, or null was assigned, the getter
        /// creates and keeps a new empty GhGSourceDataDouble.
        /// </summary>
        public GhGSourceDataDouble Source
        {
            get
            {
                if (_source == null)
                {
                    _source = new GhGSourceDataDouble();
                }
                return _source;
            }
            set { _source = value; }
        }

        GhGSourceDataDouble _ghGSourcePlastic;
        /// <summary>
        /// Same lazy rule as Source, kept separately for plastic. Assigning null just causes a new
        /// empty instance to be created on the next read.
        /// </summary>
        public GhGSourceDataDouble GhGSourcePlastic
        {
            get
            {
                if (_ghGSourcePlastic == null)
                {
                    _ghGSourcePlastic = new GhGSourceDataDouble();
                }
                return _ghGSourcePlastic;
            }
            set { _ghGSourcePlastic = value; }
        }

        /// <summary>
        /// This double and the ones after it are stored exactly as assigned, with no range check or
        /// unit conversion. Each reads as 0 until a caller sets it.
        /// </summary>
        double _dissolutionCO2NFert;
        public double DissolutionCO2NFert
        {
            get { return _dissolutionCO2NFert; }
            set { _dissolutionCO2NFert = value; }
        }

        double _dissolutionCO2Lime;
        public double DissolutionCO2Lime
        {
            get { return _dissolutionCO2Lime; }
            set { _dissolutionCO2Lime = value; }
        }

        double _capitalEffluentCO2;
        public double CapitalEffluentCO2
        {
            get { return _capitalEffluentCO2; }
            set { _capitalEffluentCO2 = value; }
        }

        double _capitalEffluentEnergy;
        public double CapitalEffluentEnergy
        {
            get { return _capitalEffluentEnergy; }
            set { _capitalEffluentEnergy = value; }
        }

        double _electricity;
        public double Electricity
        {
            get { return _electricity; }
            set { _electricity = value; }
        }

        double _chemSpray;
        public double ChemSpray
        {
            get { return _chemSpray; }
            set { _chemSpray = value; }
        }

        double _fertNCO2;
        public double FertNCO2
        {
            get { return _fertNCO2; }
            set { _fertNCO2 = value; }
        }

        double _fertNEnergy;
        public double FertNEnergy
        {
            get { return _fertNEnergy; }
            set { _fertNEnergy = value; }
        }

        double _fertCO2;
        public double FertCO2
        {
            get { return _fertCO2; }
            set { _fertCO2 = value; }
        }

        double _fertEnergy;
        public double FertEnergy
        {
            get { return _fertEnergy; }
            set { _fertEnergy = value; }
        }

        double _n2OInDirect;
        /// <summary>
        /// This is for budget calculation different from n20 inDirect on block's values
        /// </summary>
        public double N2OInDirect
        {
            get { return _n2OInDirect; }
            set { _n2OInDirect = value; }
        }

        /// <summary>
        /// A field initializer runs before any constructor, so the Lazy exists even though it is
        /// declared at the end of the class. The first EmissionFactors read triggers construction,
        /// using the default thread-safe Lazy mode.
        /// </summary>
        private System.Lazy<BlockGreenHouseGasEmissionFactors> _emissionFactors
            = new System.Lazy<BlockGreenHouseGasEmissionFactors>();

    }
}
