/*
 * Event arguments carrying an untyped Value and an IgnoreOnReturn flag, each a plain get/set over
 * a private field with no checks.
 */
using System;

namespace TalbeVio.Generic
{
    internal class ValueEventArgs : EventArgs
    {
        private object _value;
        private bool _ignoreOnReturn;
        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public bool IgnoreOnReturn
        {
            get { return _ignoreOnReturn; }
            set { _ignoreOnReturn = value; }
        }        
    }
}
