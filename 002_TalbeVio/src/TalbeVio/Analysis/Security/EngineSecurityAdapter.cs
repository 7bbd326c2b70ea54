using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using TalbeVio.Schema.IO;

namespace TalbeVio.Analysis.Security
{
    internal class EngineSecurityAdapter
    {
        private readonly IEncryption _encryptionHandler;

        public EngineSecurityAdapter(IEncryption encryption)
        {
            _encryptionHandler = encryption;
            // Licence is never null, and it stays empty until a key validates.
            Licence = new OverseerLicence();
        }

        /// <summary>
        /// Gets whether the licence is valid for performing signing operations
        /// </summary>
        public bool IsValid { get; private set; }

        /// <summary>
        /// Gets an object containing the current licence's attributes
        /// </summary>
        public OverseerLicence Licence { get; private set; }

        /// <summary>
        /// Validates a developer key
        /// </summary>
        /// <exception cref="ArgumentException">Thrown if not valid.</exception>
        public bool Validate(string developerKey)
        {
            string pKey = string.Empty;

            XmlDocument xDoc = GetXMLDocument();
            var xDev = new XmlDocument();
            // With no resolver, external entities and DTDs in the caller-supplied key are not
            // fetched.
            xDev.XmlResolver = null;

            xDev.LoadXml(developerKey);

            // ChildNodes[1] assumes the resource's first child is the XML declaration and the
            // second is the root element. Each DeveloperKey entry is tried in turn, and the loop
            // stops at the first one that verifies.
            foreach (XmlNode itm in xDoc.ChildNodes[1].ChildNodes)
            {
                if (itm.Name.Equals("DeveloperKey"))
                {
                    // pKey keeps the last key tried, so after the loop it holds the matching key
                    // only when IsValid is true.
                    pKey = itm.ChildNodes[0].InnerText;                    
                    // VerifySignature can throw instead of returning false, on an expired key or a
                    // missing Expiry element. The exception leaves Validate, and later
                    // DeveloperKey entries are not tried.
                    IsValid = VerifySignature(pKey, xDev);

                    if (IsValid)
                        break;
                }
            }

            // On a fresh instance with no DeveloperKey entries, IsValid stays false and this
            // throws.
            if (IsValid)
                SaveLicenceAttributes(pKey, xDev);
            else
                throw new ArgumentException("The supplied developer key is invalid or cannot be verified.");

            return IsValid;
        }

        /// <summary>
        /// Check if the passed xml document is valid for this dll instance
        /// </summary>
        /// <param name="xDoc">The xml document to be checked</param>
        public bool IsSignatureValid(XmlDocument xDoc)
        {
            if (!IsValid)
                throw new InvalidOperationException(
                    "The current licence is not valid for signing operations!");

            // Verification uses the same embedded key pair that Sign uses, so only documents
            // signed by this engine pass.
            var privateKey = new RSACryptoServiceProvider();
            string signingKey = GetSigningKey();
            
            privateKey.FromXmlString(signingKey);

            var xDoc2 = new SignedXml(xDoc);
            XmlNodeList nodeList = xDoc.GetElementsByTagName("Signature");

            xDoc2.LoadXml((XmlElement)nodeList[0]);
            return xDoc2.CheckSignature(privateKey);
        }

        /// <summary>
        /// Signs the given XMLDocument with this dll's instance's signing key
        /// Presumes the licence instance is valid.
        /// </summary>
        /// <param name="xDoc">The XMLDocument to sign.</param>
        public StringWriter Sign(XmlDocument xDoc)
        {
            if (!IsValid)
                throw new InvalidOperationException(
                    "The current licence is not valid for signing operations!");

            string signingKey = GetSigningKey();

            var privateKey = new RSACryptoServiceProvider();

            privateKey.FromXmlString(signingKey);

            // Create a SignedXml object.
            var signedXml = new SignedXml(xDoc)
                                {
                                    // Add the key to the SignedXml document.
                                    SigningKey = privateKey
                                };

            // Create a reference to be signed.
            var reference = new Reference
                                {
                                    Uri = string.Empty
                                };

            // Add an enveloped transformation to the reference.
            var env = new XmlDsigEnvelopedSignatureTransform();
            // The enveloped transform leaves the Signature element out of the digest, so appending
            // it after signing does not invalidate it.
            reference.AddTransform(env);

            // Add the reference to the SignedXml object.
            signedXml.AddReference(reference);

            // Compute the signature.
            signedXml.ComputeSignature();

            // Get the XML representation of the signature and save
            // it to an XmlElement object.
            XmlElement xmlDigitalSignature = signedXml.GetXml();

            // Append the element to the XML document.
            xDoc.DocumentElement.AppendChild(xmlDigitalSignature);

            var sw = new Utf8StringWriter();
            xDoc.Save(sw);

            // Return the string representation
            return sw;
        }

        private bool VerifySignature(string publicKey, XmlDocument xDoc)
        {
            var publicKeyRsa = new RSACryptoServiceProvider();
            publicKeyRsa.FromXmlString(publicKey);

            var xDoc2 = new SignedXml(xDoc);
            XmlNodeList nodeList= xDoc.GetElementsByTagName("Signature");

            // Only the first Signature element anywhere in the document is used. With none, a null
            // element reaches LoadXml and it throws.
            xDoc2.LoadXml((XmlElement)nodeList[0]);

            // Because && short-circuits, the expiry check runs only after the signature passes. An
            // unsigned or forged key never reaches the expiry error.
            return xDoc2.CheckSignature(publicKeyRsa) && IsExpiryValid(xDoc);
        }

        private string GetFirstElement(XmlDocument xDoc, string elementName)
        {
            XmlNodeList xChecks = xDoc.GetElementsByTagName(elementName);

            if (xChecks.Count > 0)
                return xChecks[0].InnerText;
            else
                throw new ArgumentException(string.Format("Your Developer key contains no valid {0} elements", elementName));
        }

        private bool IsExpiryValid(XmlDocument xDoc)
        {
            string expiryStr = GetFirstElement(xDoc, "Expiry");
            
            // Convert.ToDateTime parses with the current culture and compares with local time. A
            // date with no time part expires at the start of that day.
            if (HasExpired(Convert.ToDateTime(expiryStr)))
                throw new ArgumentException("Your Developer key has expired.");

            return true;
        }

        private bool HasExpired(DateTime expiry)
        {
            return expiry.CompareTo(DateTime.Now) < 0;
        }

        private void SaveLicenceAttributes(string publicKey, XmlDocument xDoc)
        {
            Licence.PublicKey = publicKey;
            Licence.Developer.DeveloperID = GetFirstElement(xDoc, "ID");

            Licence.Developer.Expiry = Convert.ToDateTime(GetFirstElement(xDoc, "Expiry"));

            string isProd = GetFirstElement(xDoc, "Prod");
            // The comparison is case-sensitive, so "true" or "yes" count as not production.
            Licence.Developer.IsProduction = (isProd == "True" || isProd == "Yes" || isProd == "1");
        }

        private XmlDocument GetXMLDocument()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            // The resource name must match the embedded file exactly, or the stream is null and
            // Load fails.
            Stream strm = asm.GetManifestResourceStream("TalbeVio.DevelopersPublicKey.xml");
            
            var xDoc = new XmlDocument();
            xDoc.Load(strm);

            return xDoc;
        }

        private string GetSigningKey()
        {
            XmlDocument xDoc = GetXMLDocument();
            
            // Get the key structure
            foreach (XmlNode itm in xDoc.ChildNodes[1].ChildNodes)
            {
                if (itm.Name.Equals("SigningKey"))
                {
                    foreach (XmlNode sub in itm.ChildNodes)
                    {
                        if (sub.Name.Equals("Key"))
                        {
                            // The first Key under the first SigningKey that has one is used, and
                            // it is decrypted through the injected handler.
                            return _encryptionHandler.Decrypt(sub.InnerText);
                        }
                    }
                }
            }

            throw new InvalidOperationException("No signing key found!");
        }
    }
}
