/*
 * Serves as the public entry point for each operation. Every method that takes a key checks it
 * first through Job.IsSecurityKeyValid and returns -1 when the key is rejected; otherwise it hands
 * the inputs to a job or conversion object and passes that object's integer result back. Text and
 * byte results come back through out parameters, which these methods set to empty strings (and
 * null byte arrays) before the key check, so on the -1 path callers get empty values. ConvertFile
 * builds on ConvertData and then writes the converted text to disk, and Evaluate and Extract pass
 * the assembly's product version from GetVersion to their jobs. The messages string gathers text
 * in order: key-check output first, then warnings or exception text.
 */
using System;
using System.IO;
using TalbeVio.Analysis;
using System.Reflection;
using System.Diagnostics;

namespace TalbeVio
{
	/// <summary>
	/// Talbevio
	/// </summary>
    public class Engine
    {
        /// <summary>
        /// constructor
        /// </summary>
        public Engine()
        {
        }

        /// <summary>
        /// Returns -1 for a rejected key and otherwise whatever Job.EvalulateStockUnits returns.
        /// The messages already set by the key check are passed by ref, so the job can add to them.
        /// </summary>
        public int AssessStockUnits(String developerKey
                                    , String enterpriseReconciliation
                                    , String inputModel                                    
                                    , out String outputModel
                                    , out String messages)
        {
            messages = outputModel = string.Empty;

            if (Job.IsSecurityKeyValid(developerKey, ref messages))
            {
                Job job = new Job();
                
                return job.EvalulateStockUnits(enterpriseReconciliation, inputModel, ref outputModel, ref messages);
            }

            return -1;
        }

        /// <summary>
        /// Returns -1 for a rejected key, 0 when the conversion produced non-empty text, and 1 when
        /// the output is empty or an exception was thrown. On a throw, the exception message is
        /// appended to messages, and outputData stays empty if the throw came before the conversion
        /// assigned it.
        /// </summary>
        public int ConvertData(String securityKey
                           , String sourceData
                           , String sourceFileName
                           , out String outputData
                           , out String messages)
        {
            messages = outputData = string.Empty;

            if (Job.IsSecurityKeyValid(securityKey, ref messages))
            {
                try
                {
                    string input = sourceData;
                    string warnings = string.Empty;

                    // Only input whose file name ends in .ovr is preprocessed; other input reaches
                    // OvrConversion unchanged.
                    if (IsOvrFile(sourceFileName))
                    {
                        input = OvrConversion.PreProcessData(input);
                    }

                    // The converter receives the file name, the possibly preprocessed text and the
                    // messages gathered so far.
                    OvrConversion conversion = new OvrConversion(sourceFileName, input, messages);

                    outputData = conversion.ConvertData(ref warnings);

                    // Warnings are appended after any key-check text, so a call that returns 0 can
                    // still hand back non-empty messages.
                    if (warnings.Length > 0)
                        messages = messages + warnings;

                    // Success is judged only by output length, so an empty result counts as a
                    // failure even when nothing threw.
                    return (outputData.Length > 0) ? 0 : 1;
                }
                catch (Exception exception)
                {
                    messages = messages + exception.Message;
                    return 1; // fail
                }
            }

            return -1; // invalid security key
        }

        /// <summary>
        /// Passes ConvertData's code through (-1 for a rejected key, 1 for a failed conversion).
        /// Only on 0 is the output file written. If writing fails, the result becomes 1 and the
        /// error text is added to messages, so the output file is never opened unless conversion
        /// succeeded.
        /// </summary>
        public int ConvertFile(String securityKey, 
                               String sourceData,
                               String sourceFileName,
                               String outputFileName,
                               out String messages)
        {
            string outputData = string.Empty;
            int result = 1;


            if ((result = ConvertData(securityKey, sourceData, sourceFileName, out outputData, out messages)) == 0)
            {              
                if (!WriteFile(outputFileName, outputData, ref messages))
                {
                    return 1;
                }

                return 0;
            }

            return result;
        }

        /// <summary>
        /// Reads ProductVersion from the version resource of the file this assembly was loaded
        /// from, located through Assembly.Location. Evaluate and Extract forward this string to
        /// their jobs.
        /// </summary>
        public String GetVersion()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            return FileVersionInfo.GetVersionInfo(assembly.Location).ProductVersion;
        }

        /// <summary>
        /// reportDocument stays null when the key is rejected and otherwise holds whatever
        /// Job.Evaluate assigns. The running product version travels with the model and report
        /// settings.
        /// </summary>
        public int Evaluate(string securitykey
                            , string inputModel
                            , string reportDocType
                            , string reportEntity
                            , out string outputModel
                            , out byte[] reportDocument
                            , out string messages)
        {
            outputModel = messages = string.Empty;
            reportDocument = null;

            if (Job.IsSecurityKeyValid(securitykey, ref messages))
            {
                Job job = new Job();

                return job.Evaluate(inputModel, reportDocType, reportEntity, GetVersion(), ref outputModel, ref reportDocument, ref messages);
            }

            return -1;
        }

        public int Extract(String developerKey,
                           String testRun,
                           String inputFolder,
                           String outputFolder,
                           out String messages)
        {
            messages = String.Empty;

            // The extract job is built before the key is checked and is given both the key and the
            // product version.
            JobModelDataExtractRequest job = new JobModelDataExtractRequest(developerKey, GetVersion());

            // Because && short-circuits, CanEvaluate runs only after the key passes. Either check
            // failing gives -1.
            if (Job.IsSecurityKeyValid(developerKey, ref messages) && job.CanEvaluate())
            {
                return job.Evaluate(testRun, inputFolder, outputFolder, ref messages);
            }

            return -1;
        }

        /// <summary>
        /// The signed XML goes to the job's constructor and the entity goes to Generate, which
        /// fills reportDocument. A rejected key leaves reportDocument null and returns -1.
        /// </summary>
        public int GenerateReportDocument(string securityKey
                            , string signedXML
                            , string reportEntity                           
                            , out byte[] reportDocument
                            , out string messages)
        {
            reportDocument = null;
            messages = string.Empty;

            if (Job.IsSecurityKeyValid(securityKey, ref messages))
            {
                JobReportDocumentRequest job = new JobReportDocumentRequest(signedXML);

                return job.Generate(reportEntity, ref reportDocument, ref messages);
            }

            return -1;
        }

        public int GenerateScenario(String developerKey,
                                     string inputModel,
                                     string scenarioType,
                                     out string outputModel,
                                     out String messages)
        {
            messages = outputModel = string.Empty;

            if (Job.IsSecurityKeyValid(developerKey, ref messages))
            {
                messages = "Not implemented";
                return 0;
            }

            return -1;
        }

        public int GetConstantsForDisplay(String developerKey
                                           , out string constantsList
                                           , out String messages)
        {
            messages = constantsList = string.Empty;

            if (Job.IsSecurityKeyValid(developerKey, ref messages))
            {
                messages = "Not implemented";
                return 0;
            }

            return -1;
        }

        /// <summary>
        /// A fresh JobModelRequestCropLandUsage is created for each call, and its return value is
        /// passed through unchanged.
        /// </summary>
        public int GetCropRotationLandUsage(String developerKey
                                   , String inputModel
                                   , out String outputModel
                                   , out String messages)
        {
            messages = outputModel = string.Empty;

            if (Job.IsSecurityKeyValid(developerKey, ref messages))
            {
                JobModelRequestCropLandUsage job = new JobModelRequestCropLandUsage();

                return job.Evaluate(inputModel, ref outputModel, ref messages);
            }

            return -1;
        }

        /// <summary>
        /// A fresh JobModelRequestDefaults fills outputModel from inputModel, and its return value
        /// becomes this method's result.
        /// </summary>
        public int GetDefaultSystemParameters(String developerKey
                                              , String inputModel
                                              , out String outputModel
                                              , out String messages)
        {
            messages = outputModel = string.Empty;

            if (Job.IsSecurityKeyValid(developerKey, ref messages))
            {
                JobModelRequestDefaults job = new JobModelRequestDefaults();

                return job.Evaluate(inputModel, ref outputModel, ref messages);
            }

            return -1;
        }

        /// <summary>
        /// Returns exactly what GetDefaultSystemParameters returns for the same key and model,
        /// using the same request job.
        /// </summary>
        public int GetSupplementDryMatterAmount(String developerKey
                                    , String inputModel
                                    , out String outputModel
                                    , out String messages)
        {
            return GetDefaultSystemParameters(developerKey,
                                              inputModel,
                                              out outputModel,
                                              out messages);
        }

        /// <summary>
        /// Path.GetExtension keeps the leading dot and the compare ignores case. So "farm.OVR"
        /// matches, while "farm.ovr.bak" and a name with no extension do not.
        /// </summary>
        private bool IsOvrFile(String fileName)
        {
            return string.Compare(Path.GetExtension(fileName), ".ovr", true) == 0;
        }

        private string ReadFile(String filename)
        {
            String content;
            StreamReader reader = new StreamReader(filename);

            try
            {
                content = reader.ReadToEnd();
            }
            finally
            {
                reader.Close();
            }

            return content;
        }

        /// <summary>
        /// Returns true unless Write throws, in which case the exception text is appended to
        /// messages. The finally block closes the writer on both paths so the file handle is
        /// released.
        /// </summary>
        private bool WriteFile(String filename, String contents, ref String messages)
        {
            StreamWriter writer = new StreamWriter(filename);
            bool succeeded = true;

            try
            {
                writer.Write(contents);
            }
            catch (Exception e)
            {
                succeeded = false;
                messages = messages + e.Message;
            }
            finally
            {
                writer.Close();
            }

            return succeeded;
        }
    }
}
