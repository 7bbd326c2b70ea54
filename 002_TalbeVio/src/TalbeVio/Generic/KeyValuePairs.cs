/*
 * Pairs a dictionary with one key and value. The DebuggerDisplay attribute makes debugger views
 * label each entry by its key and show its value.
 */
using System.Collections;
using System.Diagnostics;

namespace TalbeVio.Generic
{
    [DebuggerDisplay("{value}", Name = "{key}")]
    internal class KeyValuePairs
    {
        private IDictionary dictionary;
        private object key;
        private object value;

        public KeyValuePairs(IDictionary dictionary, object key, object value)
        {
            this.value = value;
            this.key = key;
            this.dictionary = dictionary;
        }
    }
}
