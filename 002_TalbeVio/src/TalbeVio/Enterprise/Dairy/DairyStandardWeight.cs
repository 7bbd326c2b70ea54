/*
 * Derives dairy live weights from the enterprise's default mature weight for its peak-cow breed.
 * The weight is scaled by fixed fractions, by either the peak cow count or a supplied amount, and
 * by the replacement percentage turned into a rate.
 */
using TalbeVio.Schema;

namespace TalbeVio.Enterprise.Dairy {
    internal class DairyStandardWeight {
        public DairyStandardWeight(DairyEnterpriseType enterprise) {
            _enterprise = enterprise;

        }

        public double GetMatureWeight() {
            return GetMatureWeight(_enterprise.PeakCowNumbers.Breed);
        }

        public double GetMatureWeight(DairyBreedEnum breed){
            return _enterprise.GetDefaultMatureWeight(_enterprise.PeakCowNumbers.Breed);
        }

        public double GetLiveWeightStart() {
            var replacementRate = GetReplacementRate();
            // With a mature weight of 500, 200 peak cows and 25% replacements: 500 × 0.62 × 200 ×
            // 0.25 = 15500.
            return GetMatureWeight() * 0.62 * _enterprise.PeakCowNumbers.Amount * replacementRate;
        }

        public double GetReplacementRate() {
            return _enterprise.GetPercentageOfReplacements() / 100.0;
        }

        public double GetLiveWeightEnd(int amount, DairyReplacementGrazingEnum replacementGrazing) {
            var weight = GetMatureWeight();
            var replacementRate = GetReplacementRate();

            // Off-farm grazing picks a smaller fraction: 0.105 from weaning, 0.38 from nine
            // months, otherwise 0.62. For example, 500 × 0.105 × 0.25 × 100 = 1312.5.
            if(replacementGrazing == DairyReplacementGrazingEnum.OffFarmFromWeaning) {
                return weight * 0.105 * replacementRate * amount;
            } else if(replacementGrazing == DairyReplacementGrazingEnum.OffFarmFromNineMonths) {
                return weight * 0.38 * replacementRate * amount;
            }
            return weight * 0.62 * replacementRate * amount;
        }

        public double GetWeightAtBirth() {
            return _enterprise.GetWeightProportionAtAge(1) * GetMatureWeight();
        }

        private DairyEnterpriseType _enterprise;

    }
}
