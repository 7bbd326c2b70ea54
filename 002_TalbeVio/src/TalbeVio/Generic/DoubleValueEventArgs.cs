/*
 * Shadows the inherited Value with a separate double; base-typed references still read the object
 * field.
 */
namespace TalbeVio.Generic
{
    internal class DoubleValueEventArgs : ValueEventArgs
    {
        private double _value;

        public new double Value
        {
            get { return _value; }
            set { _value = value; }
        }   
    }
}
