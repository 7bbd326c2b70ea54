/*
 * Converts a TalbeVioModelRequest to and from XML text; writing goes through OverseerSchemaIO and
 * reading through an XmlSerializer.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace TalbeVio.Schema.IO
{
	public static class OverseerModelRequestIO
	{
		public static StringWriter Serialise(TalbeVioModelRequest engine)
		{
			return OverseerSchemaIO.Serialise<TalbeVioModelRequest>(engine);
		}

		public static void DeSerialise(string inputModel, ref TalbeVioModelRequest inputEngine)
		{
			var sr = new StringReader(inputModel);
			XmlSerializer x = new XmlSerializer(typeof(TalbeVioModelRequest));       
			// DTDs are rejected and no external resources are resolved, so a document containing a
			// DTD makes deserialisation throw.
			var reader = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });

			inputEngine = (TalbeVioModelRequest)(x.Deserialize(reader));
		}
	}
}
