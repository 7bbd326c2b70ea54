using System;
using System.Xml;
using System.IO;
namespace OverseerWrapper {
    public class EngineWrapper {

        // The XML Key that is given to the designer by the customer
        string devKey;

		// The input information file name
		string inFileName;

		// The input information to be processed
		string inData;

		// The XML data returned from the conversion
		string inXMLData;

		// The output report
		byte[] outReportData;

        // COM object that performs conversion and evaluation
        TalbeVio.Engine engine;

        public EngineWrapper(string keyFile, string inputFile, string inputFileName) {
			// The name is lowercased once here so the ".xml" extension test in Evaluate is
			// case-insensitive.
			inFileName = inputFileName.ToLower();
			string keyFileContents = ReadFile(keyFile);
            XmlDocument xmlKeyFile = new XmlDocument();
            xmlKeyFile.LoadXml(keyFileContents);
            // Only second-level nodes are searched; a developerkey nested deeper is not found, and
            // if several match, the last one wins.
            foreach (XmlNode root in xmlKeyFile.ChildNodes) {
                foreach (XmlNode child in root.ChildNodes) {
                    switch (child.Name.ToLower()) {
                        case "developerkey":
                            // OuterXml keeps the developerkey element's own tags, so the engine
                            // receives the whole element, not just its inner text.
                            devKey = child.OuterXml.Trim();
                            break;
                        default:
                            break;
                    }
                }
            }
			inData = ReadFile(inputFile);

			Console.WriteLine("Input data: " + inData);

            // If the key is empty, throw exception
            if (devKey == string.Empty) throw new Exception("Invalid Key");
            engine = new TalbeVio.Engine();
        }

        public string GetVersion() {
            return engine.GetVersion();
        }

        public string Evaluate() {
            string errorMessage = null;
            string outputInformationXML = null;

			// First handle conversion if needed
			if (!inFileName.EndsWith(".xml")) {
				// A nonzero result means conversion failed; errorMessage is filled by the engine
				// and becomes the exception text.
				int convertRes = engine.ConvertData(devKey, inData, inFileName, out inXMLData, out errorMessage);
				if (convertRes != 0) {
					Console.WriteLine(errorMessage);
					throw new ConversionException(errorMessage);
				}
			} else {
				// Input ending in ".xml" is passed to the engine as read, with no validation.
				inXMLData = inData; // Conversion is not needed, just get a consistent name going
			}

            // Evaluate
            
            int evaluateRes = engine.Evaluate(
                devKey,
                inXMLData,
				string.Empty,
				string.Empty,
                out outputInformationXML,
                out outReportData,
                out errorMessage
            );

            Console.WriteLine(evaluateRes);
            if (evaluateRes != 0) {
                Console.WriteLine(errorMessage);
                throw new EvaluationException(errorMessage);
            }

            return outputInformationXML;
        }

        /// <summary>
        /// Returns the whole file as one string. A failure while reading is printed and yields an
        /// empty string; a missing file throws from the StreamReader constructor instead.
        /// </summary>
        private string ReadFile(string filename) {
            string contents = string.Empty;
            using (StreamReader sr = new StreamReader(filename)) {
                try {
                    contents = sr.ReadToEnd();
                }
                catch (Exception e) {
                    Console.WriteLine(e.Message);
                }
            }
            return contents;
        }
    }
	
	/// <summary>
	/// Derives from SystemException, unlike EvaluationException, so callers catching one base type
	/// may not catch both.
	/// </summary>
	public class ConversionException : SystemException {
		public ConversionException () : base () { }
		public ConversionException(string message) : base(message) { }
	}
	
	public class EvaluationException : Exception {
		public EvaluationException () : base () {}
		public EvaluationException(string message) : base(message) { }
	}
	
}
