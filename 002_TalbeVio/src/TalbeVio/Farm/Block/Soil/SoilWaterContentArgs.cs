/*
 * Holds soil water totals (field capacity, wilting point and SMmax) summed over layers, alongside
 * a record of up to 16 per-layer entries. PlusEquals with a layer stores the entry and adds it to
 * the totals. GetPotentialAvailableWaterToLayer then sums field capacity minus wilting point over
 * the stored layers.
 */
namespace TalbeVio.Farm.Block.Soil
{
    internal class SoilWaterContentArgs
    {
        public double FieldCapacity { get; set; }
        public double WiltingPoint { get; set; }
        public double SMmax { get; set; }
        public double PotentialAvailableWater { get; set; }

        /// <summary>
        /// Holds layers 0 to 15; entries are stored by reference and start as null.
        /// </summary>
        SoilWaterContentArgs[] _soilWaterAtLayers = new SoilWaterContentArgs[16];
        public SoilWaterContentArgs()
        {
        }

        public void Copy(SoilWaterContentArgs args)
        {
            this.FieldCapacity = args.FieldCapacity;
            this.WiltingPoint = args.WiltingPoint;
            this.SMmax = args.SMmax;
        }

        public void PlusEquals(SoilWaterContentArgs args)
        {
            this.FieldCapacity += args.FieldCapacity;
            this.WiltingPoint += args.WiltingPoint;
            this.SMmax += args.SMmax;
        }

        public void PlusEquals(SoilWaterContentArgs args, int layer)
        {
            // Stores the args object itself, so later changes to it show in the layer record but
            // not in the totals already added.
            SetAtLayer(args, layer);
            PlusEquals(args);
        }

        /// <summary>
        /// Sums layers 0 to layer − 1; e.g. layers holding 0.3/0.1 and 0.25/0.1 give 0.35 for layer
        /// 2. Each layer summed must have been set, or its null entry throws.
        /// </summary>
        public double GetPotentialAvailableWaterToLayer(int layer)
        {
            double pawl = 0;
            for (int i = 0; i < layer; i++)
            {
                SoilWaterContentArgs args = GetAtLayer(i);
                pawl += args.FieldCapacity - args.WiltingPoint;
            }

            return pawl;
        }

        public SoilWaterContentArgs GetAtLayer(int layer)
        {
            // Out-of-range layers get a fresh all-zero object instead of an error.
            if (layer >= 0 && layer <= 15)
                return _soilWaterAtLayers[layer];
            else
                return new SoilWaterContentArgs();
        }

        /// <summary>
        /// Only indexes 0-15 are stored. Other indexes are ignored without error.
        /// </summary>
        private void SetAtLayer(SoilWaterContentArgs args, int layer)
        {
            if (layer >= 0 && layer <= 15)
                _soilWaterAtLayers[layer] = args;
        }
    }
}
