/*
 * Fills a soil-test request's result with derived soil values. Calculate first marks the result
 * successful, then builds a BlockTypeSoil from the request's soil group and order plus a
 * SoilTypeType holding only the measurements that were given. It hands that to SoilData and copies
 * the derived bulk density, carbon, clay, subsoil clay, structural integrity and pH back into
 * Request.Result. On any exception it marks the result failed, stores the message and rethrows the
 * exception wrapped in a TalbeVioComputationalException.
 */
using System;
using TalbeVio.Farm.Block.Soil;
using TalbeVio.Generic;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Schema;

namespace TalbeVio.Defaults.Model
{
    internal class SoilAdvancedTestDefaultModel : IComputational
    {
        protected TalbeVio.Schema.ModelSoilTestAdvancedRequest Request { get; private set; }

        public SoilAdvancedTestDefaultModel(TalbeVio.Schema.ModelSoilTestAdvancedRequest request)
        {
            Request = request;
        }

        public void Calculate()
        {
            TalbeVio.Farm.Block.Soil.SoilData soilData = null;
            try
            {
                // Calculate
                Request.Result.Success = (int)TalbeVio.Generic.ErrorHandling.ErrorLevel.Success;

                // Soil group and order go into the existing SoilDescription through a nested
                // initializer, while SoilType is replaced by the object that BuildSoilType builds
                // from the request's measurements.
                BlockTypeSoil blockTypeSoil = new BlockTypeSoil()
                {
                    SoilDescription = { SoilGroup = Request.SoilGroup, SoilOrder = Request.SoilOrder },
                    SoilType = BuildSoilType()
                };

                soilData = new TalbeVio.Farm.Block.Soil.SoilData(blockTypeSoil);

                // If these values are fractional, Convert.ToInt32 rounds them to the nearest
                // integer and sends halves to the even neighbour, so 1.5 becomes 2 and 2.5 also
                // becomes 2; Carbon and StructuralIntegrity are copied unrounded.
                Request.Result.BulkDensity = Convert.ToInt32(soilData.BulkDensity);
                Request.Result.Carbon = soilData.Carbon;
                Request.Result.Clay = Convert.ToInt32(soilData.Clay);
                Request.Result.SubSoilClay = Convert.ToInt32(soilData.ClaySubSoil);
                Request.Result.StructuralIntegrity = soilData.StructInteg;
                // The pH depends on whether dairy is on the block, so the request flag is passed
                // through.
                Request.Result.QTpH = soilData.GetSoilpH(Request.IsDairyOnBlock);
            }
            catch (Exception ex)
            {
                // The result keeps the failure flag and message even though the exception still
                // propagates to the caller.
                Request.Result.Success = (int)TalbeVio.Generic.ErrorHandling.ErrorLevel.Failed;
                Request.Result.ErrorMessage = ex.Message;

                throw new TalbeVioComputationalException("SoilAdvancedTestDefaultModel", ex.Message, ex);
            }
        }

        // Supporting methods

        SoilTypeType BuildSoilType()
        {
            // Starts from a fresh SoilTypeType so that any measurement left out keeps that type's
            // own default.
            TalbeVio.Schema.SoilTypeType soilType = new SoilTypeType();

            // Zero or negative request values count as not supplied and are not copied, so a
            // carbon of 0 leaves CarbonPercent at its default; bulk density and clay below follow
            // the same rule.
            if (Request.Carbon > 0)
            {
                soilType.CarbonPercent = Request.Carbon;
            }
            if (Request.BulkDensity > 0)
            {
                soilType.BulkDensity = Request.BulkDensity;
            }
            if (Request.Clay > 0)
            {
                soilType.ClayPercent = Request.Clay;
            }

            return soilType;
        }
    }
}
