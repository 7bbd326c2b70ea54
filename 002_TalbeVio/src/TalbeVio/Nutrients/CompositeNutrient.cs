/*
 * Holds one amount per nutrient as a dictionary from NutrientEnum to mutable NutrientItemType
 * objects and supplies arithmetic on those amounts. The default, value and list constructors seed
 * an entry for every enum member. Several operations (DivideEquals, MultiplyEquals, both Multiply
 * overloads, Round and therefore Negate) walk the whole enum and index directly, so they depend on
 * every member being present. A composite made by the copy constructor from a partial source can
 * lack members. Methods ending in Equals, together with Zero and Round, change this instance, and
 * most of them return it for chaining. Multiply, Clone, Negate and the operators build a new
 * composite instead. Add(item) stores the caller's object itself, whereas Copy creates fresh
 * items.
 */
using System;
using System.Collections.Generic;
using TalbeVio.Generic;
using TalbeVio.Schema;
using System.Diagnostics;
using System.Linq;

namespace TalbeVio.Nutrients
{
    /// <summary>
    /// The debugger shows this type through DebugView, as one row per stored nutrient, instead of
    /// the raw dictionary internals.
    /// </summary>
    [DebuggerTypeProxy(typeof(CompositeNutrient.DebugView))]
    internal class CompositeNutrient : Dictionary<NutrientEnum, NutrientItemType>
    {
		public CompositeNutrient() : this(0.0)
        {
        }

		/// <summary>
		/// Seeds each NutrientEnum member with the same value, for example 0.0 from the default
		/// constructor, so later indexer reads find every member.
		/// </summary>
		public CompositeNutrient(double nutrientValue)
        {
            // create it as a list where each nutrient is allocated
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                Add(nutrient, nutrientValue);
            }
        }

        /// <summary>
        /// Unlike the other constructors, this one does not seed every member first. The result
        /// holds only the keys present in source, each as a new item with the same value.
        /// </summary>
        public CompositeNutrient(CompositeNutrient source)
        {
			Copy(source);           
        }

        /// <summary>
        /// Starts with every member at zero, then overwrites those named in the list; members not
        /// listed stay at zero.
        /// </summary>
        public CompositeNutrient(List<NutrientItemType> listofNutrients) : this()
        {
            Copy(listofNutrients);
        }

        /// <summary>
        /// An existing entry is replaced only when overwrite is true and is otherwise kept. A
        /// missing entry is always added. Whenever it stores, it stores the given object itself.
        /// </summary>
        public void Add(NutrientItemType item, bool overwrite)
        {
            if (ContainsKey(item.Nutrient))
            {
                if (overwrite)
                    Add(item);
            }
            else
            {
                this[item.Nutrient] = item;
            }
        }

        /// <summary>
        /// Uses the indexer rather than Dictionary.Add, so a duplicate key replaces the entry
        /// instead of throwing ArgumentException. Later changes to the caller's item show up here.
        /// </summary>
        public void Add(NutrientItemType item)
        {
            this[item.Nutrient] = item;
        }

        public void Add(NutrientEnum type, double value)
        {
            NutrientItemType nutrient = new NutrientItemType();

            nutrient.Nutrient = type;
            nutrient.Value = value;

            Add(nutrient);
        }

        /// <summary>
        /// Makes a new item for each source entry, so the two composites share no item objects.
        /// Keys absent from the source keep their current entries here.
        /// </summary>
        public void Copy(CompositeNutrient obj)
        {
            foreach (KeyValuePair<NutrientEnum, NutrientItemType> item in obj)
            {
                Add(new NutrientItemType() { Nutrient = item.Key, Value = item.Value.Value });                
            }
        }

        /// <summary>
        /// Later list entries for the same nutrient replace earlier ones, because each Add goes
        /// through the indexer.
        /// </summary>
        public void Copy(List<NutrientItemType> list)
        {
            foreach (NutrientItemType item in list)
            {
                Add(new NutrientItemType() { Nutrient = item.Nutrient, Value = item.Value });
            }
        }

        /// <summary>
        /// Changes the stored item objects in place, so an item also held elsewhere (after
        /// Add(item)) is zeroed there too.
        /// </summary>
        public void Zero()
        {
            foreach (NutrientItemType item in Values)
            {
                item.Value = 0.0;
            }
        }

        
        /// <summary>
        /// For a key already held here, subtracts the right-hand value; for example, N 5 minus N 2
        /// leaves N 3.
        /// </summary>
        public void MinusEquals(CompositeNutrient right)
        {
            foreach (KeyValuePair<NutrientEnum, NutrientItemType> rightEntry in right)
            {
                if (!ContainsKey(rightEntry.Key))
                {
                    Add(rightEntry.Key, rightEntry.Value.Value);
                }
                else
                {
                    this[rightEntry.Key].Value -= rightEntry.Value.Value;
                }
            }
        }

        public CompositeNutrient PlusEquals(CompositeNutrient right)
        {
            return PlusEquals(right, 1.0);
        }
        /// <summary>
        /// Adds each right-hand value scaled by factor. For example, N 2 here plus N 3 on the right
        /// with factor 0.5 gives N 3.5. Keys absent here are added with the scaled value, so the
        /// key set can grow but never shrinks.
        /// </summary>
        public CompositeNutrient PlusEquals(CompositeNutrient right, double factor)
        {
            foreach (KeyValuePair<NutrientEnum, NutrientItemType> rightEntry in right)
            {
                if (!ContainsKey(rightEntry.Key))
                {
                    Add(rightEntry.Key, rightEntry.Value.Value * factor);
                }
                else
                {
                    this[rightEntry.Key].Value += rightEntry.Value.Value * factor;
                }
            }

            return this;
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for a nutrient not already held. A nutrient
        /// listed twice is added twice.
        /// </summary>
        public CompositeNutrient PlusEquals(List<NutrientItemType> list)
        {
            foreach( NutrientItemType item in list)
            {
                // assume all nutrients in list
                this[item.Nutrient].Value += item.Value;
            }

            return this;
        }


		/// <summary>
		/// Adds the same amount to every stored entry, for example 1.0 to each; keys not already
		/// held are not created.
		/// </summary>
		public CompositeNutrient PlusEquals(double amount)
		{
			foreach(var nutrient in this)
			{
				nutrient.Value.Value += amount;
			}

			return this;
		}

        public CompositeNutrient DivideEquals(double divisor)
        {
			// A zero divisor leaves every value unchanged instead of producing infinities or NaN.
			// Otherwise N 10 divided by 4 becomes 2.5.
			if (divisor == 0)
				return this;

            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                this[nutrient].Value /= divisor;
            }
            
            return this;
        }

        public CompositeNutrient MultiplyEquals(double factor)
        {
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                this[nutrient].Value *= factor;
            }

            return this;
        }

        /// <summary>
        /// Returns a new composite of per-nutrient products, leaving this composite and factors
        /// unchanged; each factor is taken from the list through Get.
        /// </summary>
        public CompositeNutrient Multiply(List<NutrientItemType> factors)
        {
            CompositeNutrient result = new CompositeNutrient();

            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                result[nutrient].Value = this[nutrient].Value * factors.Get(nutrient).Value;
            }

            return result;
        }

        public CompositeNutrient Multiply(CompositeNutrient factors)
        {
            CompositeNutrient result = new CompositeNutrient();

            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                result[nutrient].Value = this[nutrient].Value * factors[nutrient].Value;
            }

            return result;
        }

        public double Sum()
        {
            // Calls the LINQ Sum extension over the key/value pairs, not this method, and totals
            // the item values. A composite with no entries gives 0.
            return this.Sum(nutrient => nutrient.Value.Value);
        }

        /// <summary>
        /// Starts from every member at zero, so unlike the copy constructor the clone holds the
        /// full enum even when this composite does not, and it uses fresh item objects.
        /// </summary>
        public CompositeNutrient Clone()
        {
            CompositeNutrient clone = new CompositeNutrient();
            clone.Copy(this);
            return clone;
        }

		/// <summary>
		/// Replaces each value with the result of the Round extension from TalbeVio.Generic, cast
		/// back to double, and changes this instance.
		/// </summary>
		public CompositeNutrient Round()
		{
			foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
			{
				this[nutrient].Value = (double) this[nutrient].Value.Round();
			}

			return this;
		}

        public static CompositeNutrient operator *(CompositeNutrient lhs, int value)
        {
            return lhs * (double)value;
        }

        /// <summary>
        /// Builds a fresh all-zero composite and fills only the keys found in lhs. For example, N 2
        /// times 3.0 gives N 6. Members absent from lhs stay at zero, and lhs itself is not
        /// changed.
        /// </summary>
        public static CompositeNutrient operator *(CompositeNutrient lhs, double value)
        {
            CompositeNutrient result = new CompositeNutrient();

            foreach (KeyValuePair<NutrientEnum, NutrientItemType> pair in lhs)
            {
                result[pair.Key].Value = pair.Value.Value * value;
            }

            return result;
        }
        /// <summary>
        /// Returns the first matching item itself, not a copy. When none matches, it returns a new
        /// zero-valued item that is not added to the list.
        /// </summary>
        public static NutrientItemType Lookup(List<NutrientItemType> list, NutrientEnum nutrient)
        {
            foreach (NutrientItemType item in list)
            {
                if (item.Nutrient == nutrient)
                    return item;
            }

            return new NutrientItemType() { Nutrient = nutrient, Value = 0.0 };
        }

        public static CompositeNutrient Create(params double[] arrayOfNutrients)
        {
            // Accepts either a full array or one with one element fewer; in that case H keeps
            // its default of zero.
            if (arrayOfNutrients.Length != Enum.GetValues(typeof(NutrientEnum)).Length &&
                     arrayOfNutrients.Length != Enum.GetValues(typeof(NutrientEnum)).Length - 1)
                throw new System.NotImplementedException("Nutrient count does not match that of the current known nutrients.");

            CompositeNutrient composite = new CompositeNutrient();

            // Fixed order: N, P, K, S, Ca, Mg, Na, then optional H, as the enum declares them.
            composite[NutrientEnum.N].Value   = arrayOfNutrients[0];
            composite[NutrientEnum.P].Value   = arrayOfNutrients[1];
            composite[NutrientEnum.K].Value   = arrayOfNutrients[2];
            composite[NutrientEnum.S].Value   = arrayOfNutrients[3];
            composite[NutrientEnum.Ca].Value  = arrayOfNutrients[4];
            composite[NutrientEnum.Mg].Value  = arrayOfNutrients[5];
            composite[NutrientEnum.Na].Value  = arrayOfNutrients[6];

            if (arrayOfNutrients.Length > 7)
                composite[NutrientEnum.H].Value = arrayOfNutrients[7];

            return composite;
        }

        /// <summary>
        /// Creates the composite in the caller's variable on first use through ref, so repeated
        /// calls with the same variable return the same object.
        /// </summary>
        public static CompositeNutrient InstanceOf(ref CompositeNutrient nutrient)
        {
            if (nutrient == null)
            {
                nutrient = new CompositeNutrient();
            }
            return nutrient;
        }

        
        /// <summary>
        /// Copies first so the argument is untouched; MultiplyEquals then turns N 4 into N -4.
        /// Because it walks the whole enum, the argument must hold every member.
        /// </summary>
        public static CompositeNutrient Negate(CompositeNutrient nutrient)
        {
            return new CompositeNutrient(nutrient).MultiplyEquals(-1d);
        }


        #region Debug helper
        internal class DebugView
        {
            CompositeNutrient _compositeNutrient;

            public DebugView(CompositeNutrient nutrients)
            {
                _compositeNutrient = nutrients;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
            public KeyValuePairs[] Values
            {
                get
                {
                    // Sized from the entry count, giving one row per stored key in dictionary
                    // enumeration order.
                    KeyValuePairs[] debugArray = new KeyValuePairs[_compositeNutrient.Count()];

                    int i = 0;
                    foreach (NutrientEnum nutrient in _compositeNutrient.Keys)
                    {
                        debugArray[i] = new KeyValuePairs(_compositeNutrient, nutrient, _compositeNutrient[nutrient].Value);
                        i++;
                    }

                    return debugArray;
                }
            }
        }
        #endregion
    }
}
