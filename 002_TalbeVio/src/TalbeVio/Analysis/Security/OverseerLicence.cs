/*
 * Holds a fixed developer key and a public key string that callers must set before they read it.
 */
using System;

namespace TalbeVio.Analysis.Security
{
    class OverseerLicence
    {
        readonly DeveloperKey _key = new DeveloperKey();

        public DeveloperKey Developer
        {
            get { return this._key; }
        }

        string _publicKey = string.Empty;

        public string PublicKey
        {
            get
            {
                // Empty means unset: reading before any set, or after an empty string was set,
                // throws instead of returning a blank key.
                if (this._publicKey == string.Empty)
                {
                    throw new InvalidOperationException("The public key is not available for this application.");
                }
                return this._publicKey;
            }
            set
            {
                this._publicKey = value;
            }
        }
    }
}
