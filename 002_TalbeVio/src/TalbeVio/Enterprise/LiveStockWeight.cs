/*
 * Derives live weights and monthly weight gains for one stock class from a mature weight and a
 * delegate giving the proportion of mature weight at an age in months. Start and end weights come
 * from the stock class when it sets them. Otherwise they come from the mature weight times the
 * proportion at a capped age. GetChangeInMonthlyWeights then spreads the gap between these weights
 * over the months the animals are held, following the shape of the proportion curve.
 */
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;
using System;
using System.Linq;

namespace TalbeVio.Enterprise
{
    /// <summary>
    /// Used to determine the live weights of animals for a specific enterprise
    /// </summary>
    internal class LiveStockWeight
    {
        /// <summary>
        /// The mature weight is the stock class MaxWeight_kg, or srw when MaxWeight_kg is 0.
        /// </summary>
        public double MaxWeight { get; private set; }
        /// <summary>
        /// This caps the ages passed to the proportion delegate. It is 36 months unless changed
        /// after construction.
        /// </summary>
        public int MaxAge { get; set; }
        protected StockClassType StockClass { get; private set; }
        protected WeightProportion GetWeightProportionAtAge { get; set; }

        public LiveStockWeight(StockClassType stockClass, double srw, WeightProportion getWeightProportion)
        {
            StockClass = stockClass;
            MaxWeight = GetMatureWeight(srw);
            GetWeightProportionAtAge = getWeightProportion;
            MaxAge = 36;
        }

        /// <summary>
        /// Only months with animals on farm get an entry. With start age 2, end age 4 and a gain
        /// from 20 to 30 kg, the month at age a gets 10 × (P(a+1) − P(a)) / (P(5) − P(2)). The
        /// three months therefore add up to exactly 10 kg.
        /// </summary>
        public virtual MonthDataDouble GetChangeInMonthlyWeights(
            int lwtStartAge,
            int lwtEndAge,
            MonthEnum startMonth,
            MonthData<int> numberOfAnimalsOnFarm,
            double lwtEndWeight,
            double lwtStartWeight)
        {
            var returnValue = new MonthDataDouble();

            MonthEnum currentMonth = startMonth;

            // fromAge is end age + 1 and toAge is the start age, both capped at MaxAge. Together
            // they bound the span of the proportion curve.
            int fromAge = OnGetChangeWeightEndAge(lwtEndAge);
            int toAge = OnGetChangeWeightStartAge(lwtStartAge);

            // A loss is not modelled: an end weight below the start weight gives zero gain in
            // every month.
            if (lwtEndWeight < lwtStartWeight)
                lwtEndWeight = lwtStartWeight;

            for (int age = lwtStartAge; age <= lwtEndAge; age++)
            {
                if (numberOfAnimalsOnFarm[currentMonth] > 0)
                {
                    // At age 0 the month gets the first month's proportion as a share of the
                    // proportion at the end of the span.
                    if (age == 0)
                        returnValue[currentMonth] = (lwtEndWeight - lwtStartWeight) * GetWeightProportionAtAge(1) / GetWeightProportionAtAge(fromAge);
                    else
                    {
                        // When the curve is flat over the span, the gain is split evenly per
                        // month. When the start and end ages also match, the whole gain is given.
                        if (GetWeightProportionAtAge(fromAge) - GetWeightProportionAtAge(toAge) > 0)
                            returnValue[currentMonth] = (lwtEndWeight - lwtStartWeight) * (GetWeightProportionAtAge(Math.Min(MaxAge, age + 1)) - GetWeightProportionAtAge(Math.Min(MaxAge,age))) / (GetWeightProportionAtAge(fromAge) - GetWeightProportionAtAge(toAge));
                        else if(lwtEndAge - lwtStartAge > 0)
                            returnValue[currentMonth] = (lwtEndWeight - lwtStartWeight) / (lwtEndAge - lwtStartAge);
                        else
                            returnValue[currentMonth] = lwtEndWeight - lwtStartWeight;
                    }
                }

                currentMonth = currentMonth.Next();
            }

            return returnValue;
        }

        protected virtual int OnGetChangeWeightStartAge(int startAge)
        {
            return Math.Min(MaxAge, startAge);
        }

        protected virtual int OnGetChangeWeightEndAge(int endAge)
        {
            return Math.Min(MaxAge, endAge + 1);
        }

        /// <summary>
        /// Stock weaned on farm start the month after weaning: a 90-day lactation gives weaned age
        /// 3 and start age 4. An age of 0 with a known start weight is inferred from that weight.
        /// Above mature weight at MaxAge gives GetMatureStartAge, which is 42 by default. Otherwise
        /// it is the last age from 1 to MaxAge whose expected weight the start weight exceeds, or 1
        /// if there is none.
        /// </summary>
        public virtual int GetLiveWeightStartAge(int latactionLength)
        {
            int age = 0;

            if (IsWeanedFromFarm())
                age = GetWeanedAge(latactionLength) + 1;
            else
                age = StockClass.StartAge_months;

            int startWeight = StockClass.StartWeight_kg;
            if (age == 0 && startWeight > 0)
            {
                if (startWeight > MaxWeight * GetWeightProportionAtAge(MaxAge))
                    age = GetMatureStartAge();
                else
                {
                    age = 1;
                    for (int i = 1; i <= MaxAge; i++)
                        if (startWeight > MaxWeight * GetWeightProportionAtAge(i))
                            age = i;
                }
            }
            return age;
        }

        /// <summary>
        /// A nonzero default wins. Otherwise lactation days are rounded to months and the female
        /// weight is scaled by the proportion one month later: 60 days gives 2 months and P(3).
        /// </summary>
        public virtual double GetWeaningWeight(int lactactionLength, double femaleWeight, double defaultWeaningWeight = 0)
        {
            double returnValue = defaultWeaningWeight;

            if (returnValue.IsZero())
            {
                int lactactionLength_months = (lactactionLength / 30.0).Round();
                returnValue = femaleWeight * GetWeightProportionAtAge(Math.Min(MaxAge, lactactionLength_months + 1));
            }

            return returnValue;
        }

        /// <summary>
        /// Sources are tried in order: the class EndWeight_kg, then the carcass callback, then
        /// MaxWeight times the proportion at endAge + 1. When start and end ages match, the mean of
        /// the proportions at endAge and endAge + 1 is used. Once endAge + 1 reaches
        /// endWeightEndAge, the proportion at endWeightEndAge is used instead.
        /// </summary>
        public virtual double GetLiveEndWeight(int lwtStartAge, int endAge, int endWeightEndAge, Func<StockClassType, double> getCarcassWeight)
        {
            double weight = StockClass.EndWeight_kg;
            int fromAge = endAge + 1;
            if (weight.IsZero())
                weight = getCarcassWeight(StockClass);

            if (weight.IsZero() && fromAge > 0)
            {
                if (lwtStartAge == endAge && endAge > 0 && fromAge < endWeightEndAge)
                    weight = MaxWeight * (GetWeightProportionAtAge(fromAge) + GetWeightProportionAtAge(endAge)) * 0.5;
                else if (fromAge < endWeightEndAge)
                    weight = MaxWeight * GetWeightProportionAtAge(fromAge);
                else
                    weight = MaxWeight * GetWeightProportionAtAge(endWeightEndAge);
            }

            return weight;
        }

        /// <summary>
        /// The class StartWeight_kg is used first, then MaxWeight times the proportion at the
        /// capped start age. A start age of 0, or a zero result, falls back to the full MaxWeight.
        /// </summary>
        public virtual double GetLiveStartWeight(int lwtStartAge)
        {
            double weight = StockClass.StartWeight_kg;

            if (weight.IsZero() && lwtStartAge > 0)
            {
                lwtStartAge = OnGetChangeWeightStartAge(lwtStartAge);
                weight = MaxWeight * GetWeightProportionAtAge(lwtStartAge);
            }

            if (weight.IsZero())
                weight = MaxWeight;

            return weight;
        }

        protected virtual int GetMatureStartAge()
        {
            return MaxAge + 6;
        }

        public virtual int GetWeanedAge(int lactationLength)
        {
            return (lactationLength / 30.0).Round();
        }

        protected virtual bool IsWeanedFromFarm()
        {
            return StockClass.Source == EnterpriseMobSourceEnum.WeanedFromFarm;
        }

        private double GetMatureWeight(double srw)
        {
            if (StockClass.MaxWeight_kg == 0)
                return srw;

            return StockClass.MaxWeight_kg;
        }
    }
}
