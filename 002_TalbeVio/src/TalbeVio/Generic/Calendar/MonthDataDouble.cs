/*
 * Per-month double values. The in-place operations walk the months from MonthEnumEnumerator and
 * return the same instance so calls can be chained. The total, the normalised copy and the
 * addition operator build new instances instead. Debugger attributes show the total as the display
 * and list each entry through DebugView.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using TalbeVio.Schema;

namespace TalbeVio.Generic.Calendar
{
    [DebuggerTypeProxy(typeof(DebugView))]
    [DebuggerDisplay("Count = {Sum()}")]
    class MonthDataDouble : MonthData<double>
    {
        /// <summary>
        /// Every month starts at 0.
        /// </summary>
        public MonthDataDouble()
            : base(0)
        {
        }

        public MonthDataDouble(double value)
            :base(value)
        {

        }

        /// <summary>
        /// valuePerMonth is indexed by month number minus one and must cover the highest month
        /// number. An extra entry under key 0 is then added, since literal 0 converts to any enum.
        /// It holds 0, so Sum is unchanged, but Count is one higher. Add throws if a month already
        /// uses value 0, and methods that walk the months leave this entry alone.
        /// </summary>
        public MonthDataDouble(params double[] valuePerMonth)
            : base( (month) =>
                    {
                        return valuePerMonth[Convert.ToInt32(month)-1];
                    })
        {
            // Use a dummy instance on [0]
            this.Add (0,0);
        }

        /// <summary>
        /// Dividing by zero leaves the values unchanged rather than producing infinities. Dividing
        /// a January value of 10 by 4 gives 2.5.
        /// </summary>
        public MonthDataDouble Divide(Double value)
        {
            if(value == 0)
            {
                return this;
            }
            foreach (var month in MonthEnumEnumerator.GetValues())
            {
                this[month] /= value;
            }
            return this;
        }

        public MonthDataDouble Multiply(Double value)
        {
            // Multiplying by zero zeros every month, as Zero() does.
            if (value == 0)
            {
                Zero();
                return this;
            }
            foreach (var month in MonthEnumEnumerator.GetValues())
            {
                this[month] *= value;
            }
            return this;
        }

        /// <summary>
        /// Adds the same amount to every month; adding zero returns at once.
        /// </summary>
        public MonthDataDouble PlusEquals(Double value)
        {
            if (value == 0)
            {
                return this;
            }
            foreach (var month in MonthEnumEnumerator.GetValues())
            {
                this[month] += value;
            }
            return this;
        }

        /// <summary>
        /// Totals every entry in the dictionary, including the extra key-0 entry from the params
        /// constructor.
        /// </summary>
        public override double Sum()
        {
            return this.Sum(p => p.Value);
        }

        public void Zero()
        {
            foreach (var month in MonthEnumEnumerator.GetValues())
            {
                this[month] = 0.0;
            }
        }

        /// <summary>
        /// Debugger proxy that lists each entry as a KeyValuePairs item, reading every key as a
        /// MonthEnum.
        /// </summary>
        internal class DebugView
        {
            private System.Collections.IDictionary _data;

            public DebugView(System.Collections.IDictionary obj)
            {
                _data = obj;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
            public  KeyValuePairs[] Values
            {
                get 
                {
                    var array = new KeyValuePairs[_data.Count];
                    int  index = 0;

                    foreach(MonthEnum key in _data.Keys)
                    {
                         array[index] = new KeyValuePairs(_data, key, _data[key]);
                        index++;
                    }

                    return array;
                }
            }
        }


        /// <summary>
        /// Gets a monthly data structure as a proportion of the total
        /// </summary>
        public MonthDataDouble GetAsProportion()
        {
            // A total of zero or less leaves every month at 0. Otherwise each month holds its
            // share, so January 1 and February 3 give 0.25 and 0.75. This instance is not changed.
            var sum = Sum();
            var result = new MonthDataDouble();
            if (sum > 0)
            {
                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    result[month] = this[month] / sum;
                }
            }
            return result;
        }
        #region Overloaded Operators

        /// <summary>
        /// Adds month by month into a new instance. Neither operand is changed, and both must hold
        /// every month.
        /// </summary>
        public static MonthDataDouble operator +(MonthDataDouble lhs, MonthDataDouble rhs)
        {
            MonthDataDouble retVal = new MonthDataDouble();
            foreach (var month in MonthEnumEnumerator.GetValues())
            {
                retVal[month] = lhs[month] + rhs[month];
            }
            return retVal;
        }

        #endregion
    }
}
