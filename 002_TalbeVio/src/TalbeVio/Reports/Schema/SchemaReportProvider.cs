using System;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Generic.Log;
using TalbeVio.Schema;
using System.Xml.Serialization;

namespace TalbeVio.Reports.Schema
{
    /// <summary>
    /// Create an TalbeVioReport when deserialising an XML document
    /// </summary>
    internal abstract class SchemaReportProvider : ReportProvider
    {
        /// <summary>
        /// Converts a TalbeVioReport object into the OverseerFormat. This may be string 
        /// based or binary object.
        /// </summary>
        /// <param name="request">Object that you want to serialised to the OverseerFormat</param>
        /// <returns>Depending on the report provider the response may be XML or TXT</returns>
        public abstract string Serialise(TalbeVioRequest request);


        /// <summary>
        /// Create a new instance of a report using the param that was recieved from the web service
        /// This indicates which report type is desired
        /// </summary>
        /// <param name="typeOfProvider">Valid values are xml or txt</param>
        public static SchemaReportProvider Create(string typeOfProvider)
        {
            // Any extension other than xml or txt falls back to xml.
            var docInfo = new DocumentEntityReader();
            docInfo.Parse(typeOfProvider);
            var ext = docInfo.GetExtension(new [] {"xml", "txt"}, "xml");

            switch (ext)
            {
                case "txt":
                 // Only "txt" selects the text provider. All other values give XML.
                 return new Overseer5TextReportProvider(docInfo);

                default:
                    return new XMLReportProvider(docInfo);
            }
        }
    }

}
