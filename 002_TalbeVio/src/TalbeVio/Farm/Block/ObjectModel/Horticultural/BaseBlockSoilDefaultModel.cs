/*
 * Gives a fruit block's nutrient budget an understorey pasture budget, built from the inherited
 * _block on first read; the setter replaces it, and assigning null makes the next read build a
 * fresh one.
 */
using TalbeVio.Farm.Block;
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.ObjectModel.Horticultural{
    internal class FruitNutrientBudget : BlockNutrientBudget{	

        private BasePastureNutrientBudget _understoreyBudget;

        public BasePastureNutrientBudget UnderstoreyBudget{
            get{
                if (_understoreyBudget == null){
                    _understoreyBudget = new BasePastureNutrientBudget(_block);
                }

                return _understoreyBudget;
            }
            set{
                _understoreyBudget = value;
            }

        }
	
        public FruitNutrientBudget(FruitBlock block) : base(block){                        
        }

    }
}
