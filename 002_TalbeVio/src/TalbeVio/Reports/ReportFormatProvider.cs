/*
 * Dispatches formatting to registered formatters. Format uses the formatter that handled the
 * previous call if it still accepts the object, else the first registered one that does, else an
 * EmptyFormatter that returns the object unchanged. CanFormat is true only when a registered
 * formatter accepts the object, because the fallback is not counted.
 */
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Reports.Document;

namespace TalbeVio.Reports {
    internal class ReportFormatProvider : IReportFormatProvider {

        public void RegisterProvider(IReportFormatProvider formatter) {
            _formatters.Add(formatter);
        }

        #region IReportFormatProvider Members

        public object Format(object obj) {
            return this.GetFormatter(obj).Format(obj);
        }

        public bool CanFormat(object obj) {
            return _formatters.Any(p => p.CanFormat(obj));
        }

        #endregion

        private IReportFormatProvider GetFormatter(object obj) {
            //Check the last formatter first as we will normally get called several times with 
            //the same formatter
            if(_lastFormatter != null && _lastFormatter.CanFormat(obj)) {
                return _lastFormatter;
            }
            // A miss also overwrites the cache, setting it to null when nothing matches.
            this._lastFormatter = _formatters.FirstOrDefault(p =>p.CanFormat(obj));
            if(_lastFormatter != null) {
                return _lastFormatter;
            }
            return EmptyFormatter.Empty;
        }

        internal class EmptyFormatter : IReportFormatProvider {
            private static EmptyFormatter _emptyFormatter = new EmptyFormatter();

            public static IReportFormatProvider Empty {
                get { return EmptyFormatter._emptyFormatter; }
            }

            #region IReportFormatProvider Members

            public object Format(object obj) {
                return obj;
            }

            public bool CanFormat(object obj) {
                return true;
            }

            #endregion
        }

        private IReportFormatProvider _lastFormatter;
        private List<IReportFormatProvider> _formatters = new List<IReportFormatProvider>();

    }
}
