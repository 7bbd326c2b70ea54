using System.Linq;

using TalbeVio.Generic;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.Soil
{
    /// <summary>
    /// Event used for setting new SoilData properties
    /// </summary>
    internal class SoilDataEventArgs : DoubleValueEventArgs
    {
        public SoilDataEnum SoilData;

        public SoilGroupEnum SoilGroup;
        public SoilOrderEnum SoilOrder;

        /// <summary>
        /// If -1, use the default for the soilorder
        /// </summary>
        public double SoilTypeValue;

        /// <summary>
        /// Update from user input
        /// </summary>
        public double InputValue;

        /// <summary>
        /// Whether the SoilOrder is a sand
        /// </summary>
        public bool IsSand;

        public SoilDataEventArgs() : base()
        { 
        }

        /// <summary>
        /// Defaults: soil type value -1 means use the soil order default, no input value, not sand.
        /// </summary>
        public SoilDataEventArgs(SoilDataEnum data, SoilData soil) :
            this(data, soil.Description.SoilGroup, soil.Description.SoilOrder, -1, 0, false)
        {                       
        }

        public SoilDataEventArgs(SoilDataEnum data, SoilData soil, double soiltypevalue, double inputvalue, bool issand = false) :
            this(data, soil.Description.SoilGroup, soil.Description.SoilOrder, soiltypevalue, inputvalue, issand)
        {                              
        }

        /// <summary>
        /// All other constructors chain here; soil group and order are copied from the soil
        /// description so later changes to the soil are not seen.
        /// </summary>
        public SoilDataEventArgs(SoilDataEnum data, 
            SoilGroupEnum group, 
            SoilOrderEnum order, 
            double soiltypevalue, 
            double inputvalue,
            bool issand)
        {
            SoilData = data;

            SoilGroup = group;
            SoilOrder = order;
            SoilTypeValue = soiltypevalue;
            InputValue = inputvalue;
            IsSand = issand;
        }
    }
}
