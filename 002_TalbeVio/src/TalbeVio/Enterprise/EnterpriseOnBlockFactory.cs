/*
 * Builds the block-level wrapper for a livestock enterprise. The wrapper type is chosen by the
 * enterprise's runtime class name, and it is paired with a schema record describing how that stock
 * uses the block. Two short overloads forward to the full method. If no record is given, the full
 * method creates one holding the enterprise ID and the pasture percentage. Every wrapper it
 * returns has Block, Enterprise and PercentageOfPastureConsumed set.
 */
using TalbeVio.Schema;

namespace TalbeVio.Enterprise
{
    static class EnterpriseOnBlockFactory
    {
        public static EnterpriseOnBlock Create(TalbeVio.Farm.Block.BaseBlock block, LivestockEnterprise enterprise)
        {
            // With no record given, the stock is taken to consume 100 percent of the block's
            // pasture production.
            return Create(block, enterprise, null, 100);
        }
        
        public static EnterpriseOnBlock Create(TalbeVio.Farm.Block.BaseBlock block, LivestockEnterprise enterprise, TalbeVio.Schema.AnimalOnBlockType onBlock)
        {
            // Reads the percentage from the supplied record, so onBlock must not be null on this
            // overload.
            return Create(block, enterprise, onBlock, onBlock.PercenBlockPastureProd);
        }

        public static EnterpriseOnBlock Create(TalbeVio.Farm.Block.BaseBlock block, LivestockEnterprise enterprise, TalbeVio.Schema.AnimalOnBlockType onBlock, double percentageOfPastureConsumed)
        {
            EnterpriseOnBlock enterpriseOnBlock = null;
            // Matches on the simple class name only. A class with any other name reaches the
            // default branch and throws, even if it derives from one of the listed classes.
            switch (enterprise.GetType().Name)
            {
                case "DairyReplacementEnterprise":
                    // Casting null gives null, so a fresh record is created. A non-null record of
                    // a different schema subtype makes the explicit cast throw
                    // InvalidCastException. A supplied record keeps its own
                    // PercenBlockPastureProd, while the wrapper below gets the percentage
                    // argument.
                    var dairyReplacement = (DairyReplacementOnBlockType)onBlock ?? new DairyReplacementOnBlockType()
                        { EnterpriseID = enterprise.Id, PercenBlockPastureProd = percentageOfPastureConsumed };
                    enterpriseOnBlock = new Dairy.DairyReplacementEnterpriseOnBlock(dairyReplacement);
                    enterpriseOnBlock.Block = block;
                    enterpriseOnBlock.Enterprise = enterprise;
                    enterpriseOnBlock.PercentageOfPastureConsumed = percentageOfPastureConsumed;
                    break;
                
                case "DairyEnterprise":
                    var dairy = (DairyOnBlockType)onBlock ?? new DairyOnBlockType() { EnterpriseID = enterprise.Id, PercenBlockPastureProd = percentageOfPastureConsumed };
                    enterpriseOnBlock = new Dairy.DairyEnterpriseOnBlock(dairy);
                    enterpriseOnBlock.Block = block;
                    enterpriseOnBlock.Enterprise = enterprise;
                    enterpriseOnBlock.PercentageOfPastureConsumed = percentageOfPastureConsumed;
                    break;

                case "SheepEnterprise":
                    var sheep = (SheepOnBlockType)onBlock ?? new SheepOnBlockType() { EnterpriseID = enterprise.Id, PercenBlockPastureProd = percentageOfPastureConsumed };
                    enterpriseOnBlock = new Sheep.SheepEnterpriseOnBlock(sheep);
                    enterpriseOnBlock.Block = block;
                    enterpriseOnBlock.Enterprise = enterprise;
                    enterpriseOnBlock.PercentageOfPastureConsumed = percentageOfPastureConsumed;
                    break;
                
                case "BeefEnterprise":
                    var beef = (BeefOnBlockType)onBlock ?? new BeefOnBlockType() { EnterpriseID = enterprise.Id, PercenBlockPastureProd = percentageOfPastureConsumed };
                    enterpriseOnBlock = new Beef.BeefEnterpriseOnBlock(beef);
                    enterpriseOnBlock.Block = block;
                    enterpriseOnBlock.Enterprise = enterprise;
                    enterpriseOnBlock.PercentageOfPastureConsumed = percentageOfPastureConsumed;
                    break;

                case "DeerEnterprise":
                    var deer = (DeerOnBlockType) onBlock ?? new DeerOnBlockType() { EnterpriseID = enterprise.Id, PercenBlockPastureProd = percentageOfPastureConsumed };
                    enterpriseOnBlock = new Deer.DeerEnterpriseOnBlock(deer);
                    enterpriseOnBlock.Block = block;
                    enterpriseOnBlock.Enterprise = enterprise;
                    enterpriseOnBlock.PercentageOfPastureConsumed = percentageOfPastureConsumed;
                    break;

                case "DairyGoatEnterprise":
                    var dairyGoat = (DairyGoatOnBlockType) onBlock ?? new DairyGoatOnBlockType() { EnterpriseID = enterprise.Id, PercenBlockPastureProd = percentageOfPastureConsumed };
                    enterpriseOnBlock = new DairyGoat.DairyGoatEnterpriseOnBlock(dairyGoat);
                    enterpriseOnBlock.Block = block;
                    enterpriseOnBlock.Enterprise = enterprise;
                    enterpriseOnBlock.PercentageOfPastureConsumed = percentageOfPastureConsumed;
                    break;

                case "OtherEnterprise":
                    // Takes the base record type with no cast, so any AnimalOnBlockType subtype is
                    // accepted here.
                    var other = onBlock ?? new AnimalOnBlockType() { EnterpriseID = enterprise.Id, PercenBlockPastureProd = percentageOfPastureConsumed };
                    enterpriseOnBlock = new Other.OtherEnterpriseOnBlock(other);
                    enterpriseOnBlock.Block = block;
                    enterpriseOnBlock.Enterprise = enterprise;
                    enterpriseOnBlock.PercentageOfPastureConsumed = percentageOfPastureConsumed;
                    break;

                default:

                    // The exception message includes the unmatched class name, for example
                    // "Unknown enterprise type [PigEnterprise]".
                    throw new TalbeVio.Generic.ErrorHandling.Exceptions.TalbeVioInvalidDataException("Unknown enterprise type [" + enterprise.GetType().Name + "]");
            }

            return enterpriseOnBlock;
        }
    }
}
