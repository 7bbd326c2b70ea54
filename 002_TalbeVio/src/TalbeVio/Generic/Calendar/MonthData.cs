/*
 * Month-keyed dictionary holding one entry per month from MonthEnumEnumerator. It is filled at
 * construction by a per-month factory delegate, and every other constructor passes such a delegate
 * on to the delegate constructor.
 */
using System;
using System.Collections.Generic;
using TalbeVio.Schema;

namespace TalbeVio.Generic.Calendar
{
    partial class MonthData<T> : Dictionary<MonthEnum, T> where T:new()
    {
        public delegate T CreateT(MonthEnum month);

        /// <summary>
        /// Value types start at default(T), for example 0 for double. Reference types get a fresh
        /// instance per month, because their default is null.
        /// </summary>
        public MonthData()
            :this(month => 
                { 
                    if(default(T) != null)
                    {
                        return default(T);
                    }
                    else
                    {
                        return Activator.CreateInstance<T>();
                    }
                })
        {
        }
        
        /// <summary>
        /// Every month gets the same value.
        /// </summary>
        public MonthData(T value)
            : this(month => value)
        {
        }

        /// <summary>
        /// The array is indexed by month number minus one (January first), one value per month.
        /// </summary>
        public MonthData(T[] valuePerMonth)
            : this(month => valuePerMonth[Convert.ToInt32(month) - 1])
        {
        }

        /// <summary>
        /// A null delegate throws before any entry is added, and Dictionary.Add throws if the
        /// enumerator yields the same month twice.
        /// </summary>
        public MonthData(CreateT createObject)
        {
            if (createObject == null)
            {
                throw new NullReferenceException("You must provide an appropiate delegate when referencing this constructor");
            }
            foreach (var month in MonthEnumEnumerator.GetValues())
            {
                this.Add(month, createObject(month));
            }
        }

        /// <summary>
        /// Each key from copyFrom is overwritten or added, and keys absent from copyFrom keep their
        /// values. Values are assigned, not cloned.
        /// </summary>
        public virtual void Copy(MonthData<T> copyFrom)
        {
            foreach (var item in copyFrom)
            {
                this[item.Key] = item.Value;
            }
        }

        /// <summary>
        /// Returns default(T), for example 0 for double, unless a subclass overrides it, as
        /// MonthDataDouble does.
        /// </summary>
        public virtual T Sum()
        {
            return default(T);
        }
    }
}
