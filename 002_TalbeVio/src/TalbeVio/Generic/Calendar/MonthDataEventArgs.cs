/*
 * Event arguments that tie a value from DoubleValueEventArgs to a month, with
 * ValueByMonthEventArgs adding an integer index; the January default on the field is always
 * replaced by the constructor's month.
 */
using System;
using TalbeVio.Schema;
using TalbeVio.Generic.Calendar;

namespace TalbeVio.Generic.Calendar {
    internal class MonthDataEventArgs : DoubleValueEventArgs {
        public MonthEnum Month {
            get {
                return _month;
            }

            set {
                _month = value;
            }
        }

        public MonthDataEventArgs(MonthEnum month) {
            Month = month;
        }

        private MonthEnum _month = MonthEnum.January;
    }

    internal class ValueByMonthEventArgs : MonthDataEventArgs {
        public ValueByMonthEventArgs(int index, MonthEnum month) : base(month) {
            this.Index = index;
        }

        public int Index { get; set; }
    }
}
