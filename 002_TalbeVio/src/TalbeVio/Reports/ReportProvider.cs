/*
 * Base for report providers. It holds the parsed request reader and separates the request's
 * analysis, scenario and block keyword nodes from the rest.
 */
namespace TalbeVio.Reports
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    abstract class ReportProvider
    {
        protected String[] NodeKeyWords
        {
            get
            {
                return new string[] { "analysis", "scenario", "block" };
            }
        }

        /// <summary>
        /// Subclasses can replace this default reader through EntityReader, as the Xps provider
        /// does in its constructor.
        /// </summary>
        private IDocumentEntityReader _reader = new DocumentEntityReader();

        public IDocumentEntityReader EntityReader
        {
            get { return _reader; }
            set { _reader = value; }
        }

        public abstract String Extension { get; }

        protected IEnumerable<DocumentEntityNode> GetNonKeyWordEntity()
        {
            // Names are compared ignoring case under the current culture, so a node called "Block"
            // is excluded. The query is deferred and runs again on each enumeration.
            return EntityReader.Nodes.Where(p => !NodeKeyWords.Any(d => d.Equals(p.Name, StringComparison.CurrentCultureIgnoreCase)));
        }
    }
}
