/*
 * Checks an XML string against two XSD schemas embedded in this assembly. Validate resets the
 * shared static state, builds reader settings that use only the embedded schemas, and then reads
 * the whole document. Each error or warning raised while reading goes to ValidationEventHandler,
 * which clears the flag and appends the message. All callers share IsValid and Message, and both
 * reflect the most recent Validate call.
 */
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace TalbeVio.Schema.IO
{
   public class OverseerXmlValidation
   {
      private static bool _isValid = false;

      public static bool IsValid { get { return _isValid; } }

      private static StringBuilder _message = new StringBuilder();

      public static string Message { get { return _message.ToString(); } }

      public static void ValidationEventHandler(object sender, ValidationEventArgs args)
      {
         _isValid = false;

         // Each message is prefixed with "::" and followed by two spaces, so several messages read
         // as one line.
         _message.Append("::").Append(args.Message).Append("  ");
      }

      public static bool Validate(string input)
      {
         // Starts valid and lets any validation event clear the flag.
         _isValid = true;

         _message.Clear();

         StringReader readerStream = new StringReader(input);

         Assembly assembly = Assembly.GetExecutingAssembly();

         XmlReaderSettings settings = new XmlReaderSettings();

         settings.ValidationType = ValidationType.Schema;
         // Inline schemas and schemaLocation hints in the input are ignored, and no resolver is
         // set, so only the two embedded schemas can apply.
         settings.ValidationFlags &= ~System.Xml.Schema.XmlSchemaValidationFlags.ProcessInlineSchema;
         settings.ValidationFlags &= ~System.Xml.Schema.XmlSchemaValidationFlags.ProcessSchemaLocation;
         settings.XmlResolver = null;
         // Warnings are reported as well, and the handler treats them like errors by setting the
         // result to false.
         settings.ValidationFlags |= System.Xml.Schema.XmlSchemaValidationFlags.ReportValidationWarnings;
         settings.ValidationEventHandler += new ValidationEventHandler(ValidationEventHandler);

         // Schemas must be in the settings before XmlReader.Create, which takes the settings in
         // effect at that moment.
         AddOverseerSchema(assembly, settings);
         AddSignatureSchema(assembly, settings);

         XmlReader reader = XmlReader.Create(readerStream, settings);

         // need to manually read to encounter the validation event
         while (reader.Read()) ;

         reader.Close();

         return IsValid;
      }

      private static void AddOverseerSchema(Assembly assembly, XmlReaderSettings settings)
      {
         Stream input = assembly.GetManifestResourceStream("TalbeVio.Schema.TalbeVio.xsd");

         XmlReader xsdStream = XmlReader.Create(input);

         settings.Schemas.Add("overseer.org.nz", xsdStream);
      }

      private static void AddSignatureSchema(Assembly assembly, XmlReaderSettings settings)
      {
         // subsettings for the signature schema
         XmlReaderSettings signatureSettings = new XmlReaderSettings();
         // The signature schema's DTD is skipped, and with no resolver nothing outside the
         // resource is fetched.
         signatureSettings.ValidationType = ValidationType.DTD;
         signatureSettings.DtdProcessing = DtdProcessing.Ignore;
         signatureSettings.XmlResolver = null; // used to not check with the w3 consortium

         Stream inputStream = assembly.GetManifestResourceStream("TalbeVio.Schema.xmldsig-core-schema.xsd");

         XmlReader xsdStream = XmlReader.Create(inputStream, signatureSettings);

         // A null namespace makes the schema set use the schema's own target namespace.
         settings.Schemas.Add(null, xsdStream);
      }
   }
}
