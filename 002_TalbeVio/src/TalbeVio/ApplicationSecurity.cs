/*
 * Exposes developer-key validation, XML signing, signature checks and the licence through one
 * shared EngineSecurityAdapter. The adapter is built with a RijndaelEncryption instance the first
 * time any of these members is used.
 */
using TalbeVio.Analysis.Security;
using TalbeVio.Schema;
using System.IO;

namespace TalbeVio
{
  internal static class ApplicationSecurity
  {
    static readonly object _lock = new object();

    static volatile EngineSecurityAdapter _security;

    static EngineSecurityAdapter Security
    {
      get
      {
        // Double-checked locking: the volatile field lets the unlocked check see a fully built
        // adapter, and the second check inside the lock stops two threads from each creating one.
        if (_security == null)
        {
          lock (_lock)
          {
            if (_security == null)
            {
              _security = new EngineSecurityAdapter(new RijndaelEncryption());
            }
          }
        }

        return _security;
      }
    }

    public static bool Validate(string developerKey)
    {
      return Security.Validate(developerKey);
    }

    public static StringWriter Sign(System.Xml.XmlDocument xDoc)
    {
      return Security.Sign(xDoc);
    }

    public static bool IsSignatureValid(System.Xml.XmlDocument xDoc)
    {
      return Security.IsSignatureValid(xDoc);
    }

    public static OverseerLicence GetLicence()
    {
      return Security.Licence;
    }
  }
}
