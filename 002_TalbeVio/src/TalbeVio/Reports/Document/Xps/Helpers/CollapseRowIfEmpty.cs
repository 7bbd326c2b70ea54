/*
 * A WPF value converter that turns a numeric value into a row size: a value that is not positive
 * gives "0", otherwise the result is the converter parameter, or "auto" when none is given.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace TalbeVio.Reports.Document.Xps.Helpers {
    public class CollapseRowIfEmpty : IValueConverter {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            object size = parameter ?? "auto";
            var result = (double)value;
            // NaN also gives "0", since NaN > 0 is false.
            return !(result > 0) ? "0" : size;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return null;
        }

        #endregion IValueConverter Members
    }
}
