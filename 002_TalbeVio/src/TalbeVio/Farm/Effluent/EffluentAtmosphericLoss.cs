namespace TalbeVio.Farm.Effluent
{
    using System;
    using System.Linq;
    using System.Collections.Generic;

    using TalbeVio.Schema;

    /// <summary>
    /// Effluent atmospheric loss.
    /// </summary>
    internal class EffluentAtmosphericLoss
    {
        /// <summary>
        /// The _nitrogen losses.
        /// </summary>
        private Dictionary<NitrogenLossAtmosphericStructureEnum, Dictionary<NitrogenLossAtmosphericTypesEnum, double>> _nitrogenLosses = new Dictionary<NitrogenLossAtmosphericStructureEnum,Dictionary<NitrogenLossAtmosphericTypesEnum,double>>();

        /// <summary>
        /// Initializes a new instance of the <see cref="TalbeVio.Farm.Effluent.EffluentAtmosphericLoss"/> class.
        /// </summary>
        public EffluentAtmosphericLoss()
        {
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <returns>The value.</returns>
        /// <param name="structure">Structure.</param>
        /// <param name="atmosphericType">Atmospheric type.</param>
        public double GetValue(NitrogenLossAtmosphericStructureEnum structure, NitrogenLossAtmosphericTypesEnum atmosphericType)
        {
            if (this.Exists(structure))
            {
                return this._nitrogenLosses[structure][atmosphericType];
            }

            return 0;
        }

        /// <summary>
        /// Zero this instance.
        /// </summary>
        public void Zero()
        {
            // Zero creates an entry for every structure, so afterwards Sum covers every structure
            // and GetValue never falls back to its default.
            foreach (NitrogenLossAtmosphericStructureEnum structure in Enum.GetValues(typeof(NitrogenLossAtmosphericStructureEnum)))
            {
                // The array holds one slot per atmospheric type, indexed by the enum's integer
                // value.
                double[] atmosphericTypes = new double[]
                                                {
                                                    0,
                                                    0,
                                                    0
                                                };
                this.SetValue(structure, atmosphericTypes);
            }
        }

        /// <summary>
        /// Adds the value.
        /// </summary>
        /// <param name="structure">Structure.</param>
        /// <param name="atmosphericType">Atmospheric type.</param>
        /// <param name="value">Value.</param>
        public void AddValue(NitrogenLossAtmosphericStructureEnum structure, NitrogenLossAtmosphericTypesEnum atmosphericType, double value)
        {
            var current = this.GetValue(structure, atmosphericType);
            this.SetValue(structure, atmosphericType, current + value);
        }

        /// <summary>
        /// Adds the value.
        /// </summary>
        /// <param name="structure">Structure.</param>
        /// <param name="atmosphericTypes">Atmospheric types.</param>
        public void AddValue(NitrogenLossAtmosphericStructureEnum structure, double[] atmosphericTypes)
        {
            // AddValue and SetValue with arrays use each enum value as the array index, so the
            // array needs at least as many items as the highest type value plus one.
            foreach (NitrogenLossAtmosphericTypesEnum atmosphericType in System.Enum.GetValues(typeof(NitrogenLossAtmosphericTypesEnum)))
            {
                var current = this.GetValue(structure, atmosphericType);
                this.SetValue(structure, atmosphericType, current + atmosphericTypes[(int)atmosphericType]);
            }
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="structure">Structure.</param>
        /// <param name="atmosphericTypes">Atmospheric types.</param>
        public void SetValue(NitrogenLossAtmosphericStructureEnum structure, double[] atmosphericTypes)
        {
            foreach (NitrogenLossAtmosphericTypesEnum atmosphericType in Enum.GetValues(typeof(NitrogenLossAtmosphericTypesEnum)))
            {
                this.SetValue(structure, atmosphericType, atmosphericTypes[(int)atmosphericType]);
            }
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="structure">Structure.</param>
        /// <param name="atmosphericType">Atmospheric type.</param>
        /// <param name="value">Value.</param>
        public void SetValue(NitrogenLossAtmosphericStructureEnum structure, NitrogenLossAtmosphericTypesEnum atmosphericType, double value)
        {
            if (!this.Exists(structure))
            {
                // A new structure starts with all three types at 0, so later reads by type do not
                // throw.
                this._nitrogenLosses[structure] = new Dictionary<NitrogenLossAtmosphericTypesEnum, double>()
                {
                    { NitrogenLossAtmosphericTypesEnum.Atvolat, 0 },
                    { NitrogenLossAtmosphericTypesEnum.Atdenit, 0 },
                    { NitrogenLossAtmosphericTypesEnum.AtN2O, 0 }
                };
            }

            this._nitrogenLosses[structure][atmosphericType] = value;
        }

        /// <summary>
        /// Sum the specified atmosphericType.
        /// </summary>
        /// <param name="atmosphericType">Atmospheric type.</param>
        public double Sum(NitrogenLossAtmosphericTypesEnum atmosphericType)
        {
            // Types missing from a structure are skipped; a structure with no entry adds nothing,
            // and an empty store sums to 0.
            var values = (from structure in this._nitrogenLosses
                        where structure.Value.ContainsKey(atmosphericType)
                        select structure.Value[atmosphericType]);
            return values.Sum();
        }

        /// <summary>
        /// Exists the specified structure.
        /// </summary>
        /// <returns><c>true</c>, if was exisited, <c>false</c> otherwise.</returns>
        /// <param name="structure">Structure.</param>
        private bool Exists(NitrogenLossAtmosphericStructureEnum structure)
        {
            return this._nitrogenLosses.ContainsKey(structure);
        }
    }
}
