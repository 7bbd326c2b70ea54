/*
 * Holds one block's nutrient flows as named CompositeNutrient collections, then turns them into a
 * report and checks that each nutrient balances. Callers fill the input and output collections and
 * the scalar totals through the properties. GetInputs and GetOutputs decide which collections
 * count on each side, and CalculateBalanceOfNutrient subtracts the summed outputs from the summed
 * inputs. Finalise builds a new BlockNutrientBudgetReportType from the same collections, section
 * by section. ValidateBalancingOfNutrients reads that report, so Finalise must run first, and Zero
 * clears the scalars, the listed collections and the block's NutrientTransfer so the object can be
 * reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Farm.Block.Fertiliser;
using TalbeVio.Generic.Calendar;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block
{
    /// <summary>
    /// A class to calculate the effects of a set of inputs and outputs on the
    /// nutrient pools. The accounting approach behind this is similar to a minature farm input budget
    /// </summary>
    internal class BlockNutrientBudget
    {
        /// <summary>
        /// Report built by Finalise. It stays null until Finalise runs, and
        /// OnNutrientBalanceValidation reads it, so validating before Finalise fails on a null
        /// reference.
        /// </summary>
        protected BlockNutrientBudgetReportType _budget;

        /// <summary>
        /// Block this budget belongs to. Its NutrientTransfer supplies the transfer lines in
        /// GetOutputs and ApplyNetTransferRemoved, and Zero clears it, so a null block makes those
        /// calls fail.
        /// </summary>
        protected BaseBlock _block { get; set; }  

        /// <summary>
        /// Scalar totals. Zero resets each of them, but in this class they take no part in the sums
        /// of CalculateBalanceOfNutrient or in Finalise.
        /// </summary>
        public double TotalAET { get; set; }
        public double ProductYield { get; set; }
        public double TotalDrainage { get; set; }
        public double PhosphorusSoilLoss { get; set; }
        public double PhosphorusSoilMoleLoss { get; set; }
        public double PhosphorusFertiliserLoss { get; set; }
        public double PhosphorusEffluentLoss { get; set; }
        public double PhosphorusEffluentMoleLoss { get; set; }
        public double TotalIrrigation { get; set; }

        /// <summary>
        /// The backing fields start null. Each getter passes its field by ref to
        /// CompositeNutrient.InstanceOf, which lets that call assign the field itself, so code
        /// should read the collection through the property and not the field.
        /// </summary>
        private CompositeNutrient _fertiliserNutrients = null;
        /// <summary>
        /// Counted as an input in GetInputs and reported as the Nutrients line of the Fertiliser
        /// section.
        /// </summary>
        public CompositeNutrient FertiliserNutrients
        {
            get
            {
                return CompositeNutrient.InstanceOf(ref _fertiliserNutrients);
            }
        }

        private CompositeNutrient _otherInOrganicFertiliser = null;
        /// <summary>
        /// Not listed by GetInputs or GetOutputs, so it adds nothing to the balance and Zero does
        /// not reset it.
        /// </summary>
        public CompositeNutrient FertiliserNutrientsInOrganic
        {
            get
            {
                return CompositeNutrient.InstanceOf(ref _otherInOrganicFertiliser);
            }
        }

        /// <summary>
        /// Created on first read by a plain null check instead of InstanceOf. Its Other and
        /// Imported collections are inputs, its VolatisationOf result is added to the outputs, and
        /// its Dentrification and Volatisation feed the Atmospheric report section.
        /// </summary>
        private FertiliserEffluentBudget _organicFertiliser = null;
        public FertiliserEffluentBudget FertiliserOrganicBudget
        {
            get
            {
                if (_organicFertiliser == null) 
                    _organicFertiliser = new FertiliserEffluentBudget();

                return _organicFertiliser;
            }
        }

        private CompositeNutrient _limeNutrients = null;
        public CompositeNutrient FertiliserNutrientsLime
        {
            get
            {
                return CompositeNutrient.InstanceOf(ref _limeNutrients);
            }
        }

        /// <summary>
        /// Monthly values kept apart from the balance: neither the input and output lists nor Zero
        /// touch this object.
        /// </summary>
        private MonthDataDouble _fertilisterNVolat = null;
        public MonthDataDouble FertiliserNVolatisation
        {
            get
            {
                if (_fertilisterNVolat == null) 
                    _fertilisterNVolat = new MonthDataDouble();

                return _fertilisterNVolat;
            }
        }

        private CompositeNutrient _effluentNutrientsLiquid = null;
        /// <summary>
        /// Input in GetInputs, reported under the Effluent section's Liquid line; the solid and
        /// imported effluent collections below follow the same pattern.
        /// </summary>
        public CompositeNutrient EffluentLiquid
        {
            get { return CompositeNutrient.InstanceOf(ref _effluentNutrientsLiquid); }
        }

        private CompositeNutrient _effluentNutrientsImport = null;
        public CompositeNutrient EffluentImportedLiquids
        {
            get { return CompositeNutrient.InstanceOf(ref _effluentNutrientsImport); }
        }

        private CompositeNutrient _effluentNutrientsSolid = null;
        public CompositeNutrient EffluentSolid
        {
            get { return CompositeNutrient.InstanceOf(ref _effluentNutrientsSolid); }
        }

        private CompositeNutrient _effluentImportedNutrientsSolid = null;
        public CompositeNutrient EffluentImportedSolid
        {
            get { return CompositeNutrient.InstanceOf(ref _effluentImportedNutrientsSolid); }
        }

        /// <summary>
        /// Not in either list, so it neither enters the balance nor is reset by Zero.
        /// </summary>
        private CompositeNutrient _irrigationNutrientConcentration = null;
        public CompositeNutrient IrrigationConcentration
        {
            get { return CompositeNutrient.InstanceOf(ref _irrigationNutrientConcentration); }
        }

        private CompositeNutrient _irrigationIn = null;
        public CompositeNutrient IrrigationIn
        {
            get { return CompositeNutrient.InstanceOf(ref _irrigationIn); }
        }

        /// <summary>
        /// Output in GetOutputs, reported under the Water section as DykeOutWash.
        /// </summary>
        private CompositeNutrient _irrigationOutWashed = null;
        public CompositeNutrient IrrigationOutWashed
        {
            get { return CompositeNutrient.InstanceOf(ref _irrigationOutWashed); }
        }

        private CompositeNutrient _supplementsImported = null;
        public CompositeNutrient SupplementImported
        {
            get { return CompositeNutrient.InstanceOf(ref _supplementsImported); }
        }

        private CompositeNutrient _supplementsRemoved = null;
        public CompositeNutrient SupplementRemoved
        {
            get { return CompositeNutrient.InstanceOf(ref _supplementsRemoved); }
        }

        private CompositeNutrient _supplementAdded = null;
        public CompositeNutrient SupplementAdded
        {
            get { return CompositeNutrient.InstanceOf(ref _supplementAdded); }
        }

        /// <summary>
        /// Not in either list, so it neither enters the balance nor is reset by Zero.
        /// </summary>
        private CompositeNutrient _supplementAddedFromCrop = null;
        public CompositeNutrient SupplementAddedFromCrop
        {
            get { return CompositeNutrient.InstanceOf(ref _supplementAddedFromCrop); }
        }

        private CompositeNutrient _supplementStored = null;
        public CompositeNutrient SupplementStored
        {
            get { return CompositeNutrient.InstanceOf(ref _supplementStored); }
        }

        private CompositeNutrient _supplementDrench = null;
        public CompositeNutrient SupplementDrenches
        {
            get { return CompositeNutrient.InstanceOf(ref _supplementDrench); }
        }

        private CompositeNutrient _urineVolatisation = null;
        public CompositeNutrient UrineVolatisation
        {
            get { return CompositeNutrient.InstanceOf(ref _urineVolatisation); }
        }

        /// <summary>
        /// Not in either list. The report's VolatisationOther line is filled from
        /// FertiliserOrganicBudget.Volatisation instead of this collection.
        /// </summary>
        private CompositeNutrient _volatisationOther = null;
        public CompositeNutrient VolatisationOther
        {
            get { return CompositeNutrient.InstanceOf(ref _volatisationOther); }
        }

        private CompositeNutrient _urineDentrification = null;
        public CompositeNutrient UrineDenitrification
        {
            get { return CompositeNutrient.InstanceOf(ref _urineDentrification); }
        }

        private CompositeNutrient _urineLeachOut = null;
        public CompositeNutrient UrineLeachOut
        {
            get { return CompositeNutrient.InstanceOf(ref _urineLeachOut); }
        }

        /// <summary>
        /// Counted as an output in the balance, but reported under ChangeInPools.InOrganic rather
        /// than NutrientsRemoved.
        /// </summary>
        private CompositeNutrient _limeDissolution = null;
        public CompositeNutrient LimeDissolution
        {
            get { return CompositeNutrient.InstanceOf(ref _limeDissolution); }
        }

        private CompositeNutrient _ammoniaVolatilisation = null;
        public CompositeNutrient AmmoniaVolatilisation
        {
            get { return CompositeNutrient.InstanceOf(ref _ammoniaVolatilisation); }
        }

        private CompositeNutrient _denitrification = null;
        public CompositeNutrient Denitrification
        {
            get { return CompositeNutrient.InstanceOf(ref _denitrification); }
        }

        /// <summary>
        /// Output in the balance, reported as a positive change in the organic pool by
        /// ApplyOrganicPool.
        /// </summary>
        private CompositeNutrient _immobilisation = null;
        public CompositeNutrient Immobilisation
        {
            get { return CompositeNutrient.InstanceOf(ref _immobilisation); }
        }

        private CompositeNutrient _adsorption = null;
        public CompositeNutrient Adsorption
        {
            get { return CompositeNutrient.InstanceOf(ref _adsorption); }
        }

        private CompositeNutrient _inorganicChange = null;
        public CompositeNutrient InOrganicChanged
        {
            get { return CompositeNutrient.InstanceOf(ref _inorganicChange); }
        }

        private CompositeNutrient _rainNutrients = null;
        public CompositeNutrient RainNutrients
        {
            get { return CompositeNutrient.InstanceOf(ref _rainNutrients); }
        }

        /// <summary>
        /// Input in the balance, but ApplyInOrganicMineral reports it negated as an inorganic pool
        /// change.
        /// </summary>
        private CompositeNutrient _slowReleaseIn = null;
        public CompositeNutrient SlowReleaseIn
        {
            get { return CompositeNutrient.InstanceOf(ref _slowReleaseIn); }
        }

        private CompositeNutrient _leachOut = null;
        public CompositeNutrient LeachOut
        {
            get { return CompositeNutrient.InstanceOf(ref _leachOut); }
        }

        private CompositeNutrient _nFixation = null;
        public CompositeNutrient NitrogenFixation
        {
            get { return CompositeNutrient.InstanceOf(ref _nFixation); }
        }

        /// <summary>
        /// Unlike the other backing fields, this one starts with an instance, so InstanceOf
        /// receives a non-null field here.
        /// </summary>
        private CompositeNutrient _productOut = new CompositeNutrient();
        public CompositeNutrient ProductOut
        {
            get { return CompositeNutrient.InstanceOf(ref _productOut); }
        }

        private CompositeNutrient _pruningLoss = null;
        public CompositeNutrient PruningLoss
        {
            get { return CompositeNutrient.InstanceOf(ref _pruningLoss); }
        }

        private CompositeNutrient _frameNutrientGain = null;
        public CompositeNutrient FrameNutrientGain
        {
            get { return CompositeNutrient.InstanceOf(ref _frameNutrientGain); }
        }

        private CompositeNutrient _sprayUsed = null;
        public CompositeNutrient SprayUsed
        {
            get { return CompositeNutrient.InstanceOf(ref _sprayUsed); }
        }

        /// <summary>
        /// Input in the balance, reported negated under the organic pool by ApplyOrganicPool.
        /// </summary>
        private CompositeNutrient _mineralisation = null;
        public CompositeNutrient Mineralisation
        {
            get { return CompositeNutrient.InstanceOf(ref _mineralisation); }
        }

        private CompositeNutrient _waterRunOff = null;
        public CompositeNutrient WaterRunOff
        {
            get { return CompositeNutrient.InstanceOf(ref _waterRunOff); }
        }

        private CompositeNutrient _residuals = null;
        public CompositeNutrient Residuals
        {
            get { return CompositeNutrient.InstanceOf(ref _residuals); }
        }

        private CompositeNutrient _plantChange = null;
        public CompositeNutrient PlantChange
        {
            get { return CompositeNutrient.InstanceOf(ref _plantChange); }
        }

        private CompositeNutrient _stoverChange = null;
        public CompositeNutrient StoverChange
        {
            get { return CompositeNutrient.InstanceOf(ref _stoverChange); }
        }

        private CompositeNutrient _drainage = null;
        public CompositeNutrient Drainage
        {
            get { return CompositeNutrient.InstanceOf(ref _drainage); }
        }

        private CompositeNutrient _exportedDefoliation = null;
        public CompositeNutrient CropExportedDefoliation
        {
            get { return CompositeNutrient.InstanceOf(ref _exportedDefoliation); }
        }

        /// <summary>
        /// The septic and effluent export collections use plain null checks. SepticIn is an input,
        /// SepticOut and EffluentExport are outputs, and SepticExport is in neither list, so it
        /// stays out of the balance and out of Zero.
        /// </summary>
        private CompositeNutrient _septicIn = null;
        public CompositeNutrient SepticIn
        {
            get
            {
                if (_septicIn == null) _septicIn = new CompositeNutrient();
                return _septicIn;
            }
        }

        private CompositeNutrient _septicOut = null;
        public CompositeNutrient SepticOut
        {
            get
            {
                if (_septicOut == null) _septicOut = new CompositeNutrient();
                return _septicOut;
            }
        }

        private CompositeNutrient _septicExport = null;
        public CompositeNutrient SepticExport
        {
            get
            {
                if (_septicExport == null) _septicExport = new CompositeNutrient();
                return _septicExport;
            }
        }

        private CompositeNutrient _effluentExport = null;
        public CompositeNutrient EffluentExport
        {
            get
            {
                if (_effluentExport == null) _effluentExport = new CompositeNutrient();
                return _effluentExport;
            }
        }

        private CompositeNutrient _dcdApplication = null;
        public CompositeNutrient DCDApplication
        {
            get
            {
                return CompositeNutrient.InstanceOf(ref _dcdApplication);
            }
        }

        /// <summary>
        /// Stores the block only. Apart from ProductOut, every collection is created later, on
        /// first read through its property.
        /// </summary>
        public BlockNutrientBudget(BaseBlock block)
        {
            this._block = block;
        }

        /// <summary>
        /// Checks every NutrientEnum value except H, in Enum.GetValues order, against the report
        /// from Finalise, and stops with an exception at the first nutrient that fails.
        /// </summary>
        public virtual void ValidateBalancingOfNutrients()
        {
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                //We have to remove this line as Escherichia_coli can never balance!
                if (nutrient == NutrientEnum.H) continue;

                // The exception ends the loop, so nutrients after the first unbalanced one are not
                // checked.
                OnNutrientBalanceValidation(nutrient);
            }
        }

        /// <summary>
        /// Example: if the input collections hold 120 of N and the outputs plus organic
        /// volatilisation hold 100, the result is 20. A positive value means more came in than went
        /// out. Being virtual, a subclass can replace this rule.
        /// </summary>
        public virtual double CalculateBalanceOfNutrient(NutrientEnum nutrient)
        {
            return GetBudgetInputs(nutrient) - GetBudgetOutputs(nutrient);
        }

        private double GetBudgetInputs(NutrientEnum nutrient)
        {
            // Starts at zero, so with every input collection empty the result is 0.
            double inputs = 0;

            foreach (CompositeNutrient co in GetInputs())
            {
                // Each collection contributes only the entry for the requested nutrient, for
                // example its P entry when nutrient is P.
                inputs += co[nutrient].Value;
            }

            return inputs;
        }

        /// <summary>
        /// Sums this nutrient over every collection from GetOutputs, plus, for N, the organic
        /// fertiliser volatilisation.
        /// </summary>
        private double GetBudgetOutputs(NutrientEnum nutrient)
        {
            // The organic fertiliser volatilisation is added before the listed collections; the
            // order does not change the sum.
            double outputs = 0;

            //We have to deal with a corner case here. If all the volatised nitrogen goes in to the soilWater_MemberLoad, 
            // it is considered part of the leaching budget, not the volatisation budget.  This causes the volatisation results to be wrong
            outputs += this.FertiliserOrganicBudget.VolatisationOf(nutrient);

            // Transfer entries arrive from GetOutputs already signed, so transfers into the block
            // lower this total.
            foreach (CompositeNutrient co in GetOutputs())
            {
                outputs += co[nutrient].Value;
            }

            return outputs;
        }

        /// <summary>
        /// Starts from a new report on each call rather than adding to the previous one. Each Apply
        /// step then copies the current collections into its own part of the report.
        /// </summary>
        public BlockNutrientBudgetReportType Finalise()
        {
            _budget = new BlockNutrientBudgetReportType();           

            // The steps write additions first, then removals, then pool changes, and each touches
            // a different section of _budget.Report.
            ApplyFertiliserAdded();
            ApplyNitrogenFixationAdded();
            ApplyIrrigationAdded();
            ApplySupplementsAdded();
            ApplyEffluentAdded();
            ApplyProductRemoved();
            ApplySupplementsRemoved();
            // Only this step takes the block as a parameter, while the others read fields; here it
            // is always the stored block.
            ApplyNetTransferRemoved(this._block);
            ApplyAtmosphericRemoved();
            ApplyWaterRemoved();
            ApplyInOrganicMineral();
            ApplyOrganicPool();
            ApplyInOrganicPlantAvailable();
            // The caller gets the same object now held in _budget, which validation reads later.
            return this._budget;
        }

        // "zero" all inputs and outputs
        public void Zero()
        {
            // Resets the scalar totals first; the collections and transfers follow.
            TotalAET = 0;
            ProductYield = 0;
            TotalDrainage = 0;
            PhosphorusSoilLoss = 0;
            PhosphorusSoilMoleLoss = 0;
            PhosphorusFertiliserLoss = 0;
            PhosphorusEffluentLoss = 0;
            PhosphorusEffluentMoleLoss = 0;
            TotalIrrigation = 0;

            // Covers only collections named in GetInputs or GetOutputs.
            // FertiliserNutrientsInOrganic, FertiliserNVolatisation, IrrigationConcentration,
            // SupplementAddedFromCrop, VolatisationOther and SepticExport keep their values.
            foreach (CompositeNutrient nutrient in GetInputsAndOutputs())
            {
                nutrient.Zero();
            }

            // GetOutputs yields the transfer lines through Negate, so the block's NutrientTransfer
            // is also zeroed directly here.
            _block.NutrientTransfer.Zero();
        }

        public IEnumerable<CompositeNutrient> GetInputsAndOutputs()
        {
            // Union drops entries that compare equal, so a collection reached from both lists is
            // returned once. Each enumeration reruns both iterators, which reads the properties
            // again.
            return GetInputs().Union(GetOutputs());
        }

        /// <summary>
        /// Lazy iterator: properties are read only as the caller enumerates, so the values reflect
        /// the state at enumeration time. Being virtual, a subclass can add or remove outputs.
        /// </summary>
        public virtual IEnumerable<CompositeNutrient> GetOutputs()
        {
            yield return CropExportedDefoliation;
            yield return ProductOut;
            yield return LeachOut;
            yield return WaterRunOff;
            yield return PruningLoss;
            yield return FrameNutrientGain ;
            yield return Immobilisation ;
            yield return InOrganicChanged;
            yield return Adsorption;
            yield return LimeDissolution;
            yield return AmmoniaVolatilisation;
            yield return Denitrification;
            yield return SepticOut;
            yield return Residuals;
            yield return PlantChange;
            yield return StoverChange;
            yield return SupplementRemoved;
            yield return IrrigationOutWashed;
            yield return UrineVolatisation;
            yield return UrineDenitrification;
            yield return UrineLeachOut;
            yield return EffluentExport;

            // Transfers into the block and from the wintering pad are negated, so they count as
            // negative outputs. For example, 10 of N moved into the block gives -10 here and
            // raises the balance by 10, while FromBlock and ToWinteringPad stay positive as
            // losses.
            yield return CompositeNutrient.Negate(_block.NutrientTransfer.ToBlock);
            yield return _block.NutrientTransfer.FromBlock;
            yield return CompositeNutrient.Negate(_block.NutrientTransfer.FromWinteringPad);
            yield return _block.NutrientTransfer.ToWinteringPad;
            yield return Drainage;            
        }

        /// <summary>
        /// The organic fertiliser's Other and Imported collections sit on this side, while its
        /// volatilisation is counted on the output side in GetBudgetOutputs.
        /// </summary>
        public virtual IEnumerable<CompositeNutrient> GetInputs()
        {
            yield return FertiliserNutrients;
            yield return FertiliserNutrientsLime;
            yield return DCDApplication;
            yield return FertiliserOrganicBudget.Other;
            yield return FertiliserOrganicBudget.Imported;
            yield return RainNutrients;
            yield return NitrogenFixation;
            yield return IrrigationIn;
            yield return SlowReleaseIn;
            yield return SprayUsed;
            yield return Mineralisation;
            yield return SupplementAdded;
            yield return SupplementImported;
            yield return SupplementStored;
            yield return SupplementDrenches;
            yield return EffluentLiquid;
            yield return EffluentSolid;
            yield return EffluentImportedLiquids;
            yield return EffluentImportedSolid;
            yield return SepticIn;
        }

        /// <summary>
        /// Each fertiliser line is paired with the Fertiliser section's Total as the third
        /// argument, the pattern the other sectioned steps also follow.
        /// </summary>
        protected virtual void ApplyFertiliserAdded()
        {
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsAdded.Fertiliser.Nutrients, FertiliserNutrients, _budget.Report.NutrientsAdded.Fertiliser.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsAdded.Fertiliser.DCD, DCDApplication, _budget.Report.NutrientsAdded.Fertiliser.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsAdded.Fertiliser.Lime, FertiliserNutrientsLime, _budget.Report.NutrientsAdded.Fertiliser.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsAdded.Fertiliser.Other, FertiliserOrganicBudget.Other, _budget.Report.NutrientsAdded.Fertiliser.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsAdded.Fertiliser.Effluent, this.FertiliserOrganicBudget.Imported, _budget.Report.NutrientsAdded.Fertiliser.Total);    
        }

        protected virtual void ApplyNitrogenFixationAdded()
        {
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsAdded.Atmospheric.Rain, RainNutrients, _budget.Report.NutrientsAdded.Atmospheric.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsAdded.Atmospheric.Biological, NitrogenFixation, _budget.Report.NutrientsAdded.Atmospheric.Total);    
        }

        protected virtual void ApplyIrrigationAdded()
        {
            // Irrigation has no subsection, so the two-argument form is used with no Total.
            // ApplyProductRemoved and ApplyInOrganicPlantAvailable do the same.
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsAdded.Irrigation, this.IrrigationIn);    
        }

        protected virtual void ApplySupplementsAdded()
        {
            // Supplements from imports, storage, paddocks and drenches each get their own line
            // under the Supplements Total.
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsAdded.Supplements.Imported, SupplementImported, _budget.Report.NutrientsAdded.Supplements.Total);                    
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsAdded.Supplements.Storage, SupplementStored, _budget.Report.NutrientsAdded.Supplements.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsAdded.Supplements.Paddocks, SupplementAdded, _budget.Report.NutrientsAdded.Supplements.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsAdded.Supplements.Drench, SupplementDrenches, _budget.Report.NutrientsAdded.Supplements.Total);      
        }

        protected virtual void ApplyEffluentAdded()
        {
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsAdded.Effluent.Solids, EffluentSolid, _budget.Report.NutrientsAdded.Effluent.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsAdded.Effluent.Liquid, EffluentLiquid, _budget.Report.NutrientsAdded.Effluent.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsAdded.Effluent.ImportedLiquid, EffluentImportedLiquids, _budget.Report.NutrientsAdded.Effluent.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsAdded.Effluent.ImportedSolids, EffluentImportedSolid, _budget.Report.NutrientsAdded.Effluent.Total);     
        }

        protected virtual void ApplySupplementsRemoved()
        {
            // Removed supplements and exported crop defoliation both go under the
            // SupplementsAndResidues section.
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.SupplementsAndResidues.Supplements, SupplementRemoved, _budget.Report.NutrientsRemoved.SupplementsAndResidues.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.SupplementsAndResidues.CropDefoliationProducts, CropExportedDefoliation, _budget.Report.NutrientsRemoved.SupplementsAndResidues.Total);    
        }

        protected virtual void ApplyProductRemoved()
        {
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Product, ProductOut);    
        }

        /// <summary>
        /// Uses the same signs as GetOutputs, with ToBlock and FromWinteringPad negated, so the
        /// report figures match the balance sums.
        /// </summary>
        protected virtual void ApplyNetTransferRemoved(BaseBlock block)
        {
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Transfer.FromPaddock, block.NutrientTransfer.FromBlock, _budget.Report.NutrientsRemoved.Transfer.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Transfer.ToPaddock, CompositeNutrient.Negate(block.NutrientTransfer.ToBlock), _budget.Report.NutrientsRemoved.Transfer.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Transfer.ToWinteringPad, block.NutrientTransfer.ToWinteringPad, _budget.Report.NutrientsRemoved.Transfer.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Transfer.FromWinteringPad, CompositeNutrient.Negate(block.NutrientTransfer.FromWinteringPad), _budget.Report.NutrientsRemoved.Transfer.Total);    
        }

        protected virtual void ApplyAtmosphericRemoved()
        {
            // Adds the organic fertiliser denitrification onto the result of
            // Denitrification.Clone() rather than onto Denitrification itself. The combined figure
            // is then reported as a single Denitrification line.
            var denitrifyArray = (Denitrification.Clone()).PlusEquals(this.FertiliserOrganicBudget.Dentrification);

            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Atmospheric.Denitrification, denitrifyArray, _budget.Report.NutrientsRemoved.Atmospheric.Total);
            // AmmoniaVolatilisation, an output in the balance, is reported here as fertiliser
            // volatilisation.
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Atmospheric.FertiliserVolatisation, AmmoniaVolatilisation, _budget.Report.NutrientsRemoved.Atmospheric.Total);
            // FertiliserOrganicBudget.Volatisation is a nitrogen amount, so it is put under N in a
            // new CompositeNutrient to fit the report line.
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Atmospheric.VolatisationOther, CompositeNutrient.Create(FertiliserOrganicBudget.Volatisation, 0, 0, 0, 0, 0, 0), _budget.Report.NutrientsRemoved.Atmospheric.Total);
            // Urine denitrification and urine volatilisation keep separate lines under the same
            // Atmospheric Total.
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Atmospheric.DenitrificationUrine, UrineDenitrification, _budget.Report.NutrientsRemoved.Atmospheric.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Atmospheric.VolatisationUrine, UrineVolatisation, _budget.Report.NutrientsRemoved.Atmospheric.Total);  
        }

        protected virtual void ApplyWaterRemoved()
        {
            // Urine leaching is reported apart from general leaching. IrrigationOutWashed is
            // reported as DykeOutWash.
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Water.Urine, this.UrineLeachOut, _budget.Report.NutrientsRemoved.Water.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Water.Leaching, this.LeachOut, _budget.Report.NutrientsRemoved.Water.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Water.RunOff,  this.WaterRunOff, _budget.Report.NutrientsRemoved.Water.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Water.Drainage, this.Drainage, _budget.Report.NutrientsRemoved.Water.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Water.DykeOutWash, this.IrrigationOutWashed, _budget.Report.NutrientsRemoved.Water.Total);    
        }

        protected virtual void ApplyInOrganicMineral()
        {
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.ChangeInPools.InOrganic.Adsorption, this.Adsorption, _budget.Report.ChangeInPools.InOrganic.Total);
            // SlowReleaseIn is an input in GetInputs, but here it is shown negated as an inorganic
            // pool change; for example, 5 of P released becomes -5.
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.ChangeInPools.InOrganic.SlowRelease, CompositeNutrient.Negate(this.SlowReleaseIn), _budget.Report.ChangeInPools.InOrganic.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.ChangeInPools.InOrganic.LimeDissolution, this.LimeDissolution, _budget.Report.ChangeInPools.InOrganic.Total);      
        }

        protected virtual void ApplyOrganicPool()
        {
            // Mineralisation is an input, so here it is negated as a loss from the organic pool.
            // Immobilisation is an output and is reported as a positive gain.
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.ChangeInPools.Organic.Mineralisation, CompositeNutrient.Negate(this.Mineralisation), _budget.Report.ChangeInPools.Organic.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.ChangeInPools.Organic.Immobilisation, this.Immobilisation, _budget.Report.ChangeInPools.Organic.Total);    
        }

        protected virtual void ApplyInOrganicPlantAvailable()
        {
            // InOrganicChanged, an output in the balance, fills the single InOrganicSoilPool line
            // with no Total.
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.ChangeInPools.InOrganicSoilPool, this.InOrganicChanged);     
        }

        /// <summary>
        /// Builds a new NutrientBudgetBalance over the current report on each call. It throws
        /// TalbeVioValidationException naming the nutrient and block when IsBalanced returns false,
        /// and returns quietly otherwise.
        /// </summary>
        protected void OnNutrientBalanceValidation(NutrientEnum nutrient)
        {
            // Reads _budget, which only Finalise assigns, so this step depends on Finalise having
            // run.
            NutrientBudgetBalance balance = new NutrientBudgetBalance(_budget.Report);
            if (!balance.IsBalanced(nutrient))
            {
                throw new TalbeVioValidationException(string.Format("Internal calculation problem - please save file and send to support@budget-model.example. {0} not balancing on block {1}", nutrient, this._block.Name));
            }
        }
    }
}
