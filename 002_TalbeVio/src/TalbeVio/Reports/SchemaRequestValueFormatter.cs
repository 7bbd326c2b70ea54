/*
 * Rounds report values in a request in place, using reflection. Format walks every scenario's
 * scenario reports and every block's reports. Each report goes to the format provider when it can
 * handle the whole object; otherwise its public readable non-enum properties are visited, with
 * lists taken item by item. Child objects are in turn formatted or descended into. Only property
 * types listed in allowedPrimitives get formatted values written back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TalbeVio.Schema;

namespace TalbeVio.Reports
{
    /// <summary>
    /// Formats all the values in the request
    /// </summary>
    internal class SchemaRequestValueFormatter
    {
        ReportFormatProvider _formatProvider;
        public SchemaRequestValueFormatter(ReportFormatProvider provider)
            : this(provider, null)
        {

        }

        /// <summary>
        /// A null list allows no primitive types, so then only non-core object values are visited.
        /// </summary>
        public SchemaRequestValueFormatter(ReportFormatProvider provider, TypeCode[] allowedPrimitives)
        {
            _formatProvider = provider;
            _allowedPrimitives = allowedPrimitives;

        }

        TypeCode [] _allowedPrimitives;
        /// <summary>
        /// Returns the same request object it was given, changed in place.
        /// </summary>
        public TalbeVioRequest Format(TalbeVioRequest request)
        {
            foreach (OverseerAnalysisTypeScenario scenario in request.Analysis.ListOfScenarios)
            {
                ScenarioReportRounding(scenario);
                BlockReportRounding(scenario);
            }
            return request;
        }

        protected virtual bool IsPrimitiveAllowed(Type type)
        {
            return _allowedPrimitives != null && _allowedPrimitives.Contains(Type.GetTypeCode(type));
        }

        private void BlockReportRounding(OverseerAnalysisTypeScenario scenario)
        {
            foreach (BlockType block in scenario.Resources.ListOfBlocks)
            {
                RoundReports(block.ListOfReports.Cast<ReportType>());
            }
        }

        private void ScenarioReportRounding(OverseerAnalysisTypeScenario scenario)
        {
            RoundReports(scenario.ListOfScenarioReports.Cast<ReportType>());
        }

        private void RoundReports(IEnumerable<ReportType> reports)
        {
            foreach (ReportType report in reports)
            {
                RoundReport(report);
            }
        }

        private void RoundReport(object report)
        {
            try
            {
                // Skips enum properties and those with special names.
                var properties = report.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(
                    record => record.CanRead && !record.IsSpecialName && !record.PropertyType.IsEnum);

                if (_formatProvider.CanFormat(report))
                {
                    _formatProvider.Format(report);
                }
                else
                {
                    foreach (PropertyInfo pInfo in properties)
                    {
                        if (IsList(pInfo.PropertyType))
                        {
                            // Each list element is checked against the list property's type, which
                            // is an object type, so every non-null element is formatted or
                            // searched.
                            IEnumerable items = (IEnumerable)pInfo.GetValue(report, null);
                            foreach (var item in items)
                            {
                                // may be of ReportType
                              
                                RoundReportChild(report, pInfo, item );
                            }
                        }
                        else if ((pInfo.GetIndexParameters()).IsEmpty())
                        {
                            Object child = pInfo.GetValue(report, null);
                            RoundReportChild(report, pInfo, child);

                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // An exception is written to the console and stops only the rest of the object
                // being walked at this level; the caller goes on with its next item.
                Console.Write(ex.ToString());
            }
        }

        private void RoundReportChild(object report, PropertyInfo pInfo, object child)
        {
            // Null children are skipped, as are core types (strings, numbers, dates) that are not
            // in the allowed list.
            if (child != null && (IsNotCoreType(pInfo.PropertyType) || this.IsPrimitiveAllowed(pInfo.PropertyType)))
            {
                if (_formatProvider.CanFormat(child))
                {
                    var result = _formatProvider.Format(child);
                    // Only allowed primitive types get the formatted result written back; for
                    // other values the return is not stored.
                    if (IsPrimitiveAllowed(pInfo.PropertyType))
                    {
                        pInfo.SetValue(report, result, null);
                    }
                }
                else
                {
                    RoundReport(child);
                }
            }
        }

        private bool IsNotCoreType(Type type)
        {
            // True for class, struct and interface types other than object itself, since
            // TypeCode.Object excludes strings, numbers, booleans and DateTime.
            return type != typeof(object) && Type.GetTypeCode(type) == TypeCode.Object;
            
        }

        private bool IsList(Type enumerable)
        {
            // Matches types that implement the generic IList<>, such as List<T> and arrays.
            foreach (Type i in enumerable.GetInterfaces())
            {
                if (i.IsGenericType 
                    && i.GetGenericTypeDefinition() == typeof(IList<>))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
