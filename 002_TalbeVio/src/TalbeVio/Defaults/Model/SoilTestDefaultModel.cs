/*
 * Builds a block of the requested type with the request's soil order and group, and fills the
 * request's Result with that block's default soil test values. Subclasses change the block through
 * the virtual CreateBlock, which Calculate calls after creating a FarmManagement whose region
 * comes from a fixed nearest town. On any failure the Result is marked failed with the error text,
 * and the exception is then rethrown wrapped in TalbeVioComputationalException.
 */
using System;
using System.Linq;
using TalbeVio.Farm;
using TalbeVio.Farm.Block;
using TalbeVio.Farm.Block.ObjectModel;
using TalbeVio.Generic;
using TalbeVio.Generic.ErrorHandling;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Defaults.Model {
    internal class SoilTestDefaultModel : IComputational {

        protected ModelSoilTestRequest Request { get; private set; }

        public SoilTestDefaultModel(ModelSoilTestRequest request, BlockTypeEnum typeOfBlock) {
            Request = request;
            _typeOfBlock = typeOfBlock;
        }

        protected virtual BaseBlock CreateBlock(FarmManagement manager, BlockTypeEnum typeOfBlock) {
            // The block gets an empty string and 0.0 from BlockType.Create; only its soil order
            // and group come from the request.
            var block = BlockType.Create(typeOfBlock, string.Empty, 0.0);
            block.Soil.SoilDescription.SoilOrder = Request.SoilOrder;
            block.Soil.SoilDescription.SoilGroup = Request.SoilGroup;

            return BaseBlockFactory.Create(manager, block);
        }


        #region IComputational Members

        public void Calculate() {
            try {
                // Success is set first so that a completed run reports it; the catch overwrites it
                // with Failed.
                Request.Result.Success = (int)ErrorLevel.Success;

                var manager = new FarmManagement();
                manager.Region = Farm.Geographic.NZ.GeographicFactory.Create(NearestTownEnum.Taihape); 

                var block = this.CreateBlock(manager, _typeOfBlock);

                var typicalValues = new CompositeNutrient();
                typicalValues.Copy(block.GetDefaultSoilTestNutrients(Request.IsDairy));

                //PEK should be estimated after QTSO4 is determined, so you can take into account
                //the S staus of the soil
                var data = new SoilTestsType();
                // The default S value is fed in as QTSO4 and then replaced by GetPESo's estimate
                // from it, so the reported S is the derived value rather than the raw default.
                data.QTSO4 = typicalValues[NutrientEnum.S].Value;
                typicalValues[NutrientEnum.S].Value = (double)block.Soil.GetPESo(data);

                Request.Result.TypicalValues = typicalValues.Values.ToList();
                Request.Result.TypicalValues.ForEach(p => {
                    p.Value = (double)p.Value.Round();
                });

                Request.Result.TBKReserveK = block.Soil.ReadSoilData(Farm.Block.Soil.SoilDataEnum.soiKc);
                Request.Result.ASC = Convert.ToInt32(block.Soil.AnionStorageCapcity);

            } catch (Exception e) {
                Request.Result.Success = (int)ErrorLevel.Failed;
                Request.Result.ErrorMessage = e.Message;
                throw new TalbeVioComputationalException("SoilTestDefaultModel", e.Message, e);
            }
        }

        #endregion IComputational Members

        private BlockTypeEnum _typeOfBlock;
    }
}
