/*
 * Holds a developer ID, an expiry time and a production flag as settable properties. A new key has
 * an empty ID, the current local time as its expiry, and IsProduction set to false.
 */
using TalbeVio.Generic.ErrorHandling.Exceptions;
using System;

namespace TalbeVio.Analysis.Security
{
    class DeveloperKey
    {
        string _developerID = string.Empty;
        DateTime _expiryDate = DateTime.Now;

        public DeveloperKey()
        {
            IsProduction = false;
        }
        public string DeveloperID
        {
            get { return _developerID; }
            set { _developerID = value; }
        }
        public DateTime Expiry
        {
            get { return _expiryDate; }
            set { _expiryDate = value; }
        }
        public bool IsProduction { get; set; }
    }
}
