/*
 * Runs a batch over each input file whose extension starts with ".ov". Each file is read,
 * converted by the engine, validated and deserialised into a request. Every scenario in the
 * request is turned into a farm, and its run, file and animal-intake details are appended as lines
 * to report files in the output folder. Evaluate is the entry point: it sets the output folder and
 * test run, and rewrites every report file with its header before any rows are appended. A single
 * string field carries the current error text from step to step, and a failing step becomes a
 * bad-file row instead of stopping the batch.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using TalbeVio.Enterprise;
using TalbeVio.Farm;
using TalbeVio.Generic.ErrorHandling;
using TalbeVio.Reports;
using TalbeVio.Reports.Extraction;
using TalbeVio.Reports.Schema;
using TalbeVio.Schema;
using TalbeVio.Schema.IO;

// ReSharper disable once CheckNamespace
namespace TalbeVio.Analysis
{
    // Responsible for running through the orchestration of processing OVP files and then extracting the output for analysis.
    internal class JobModelDataExtractRequest
    {
        /// <summary>
        /// Passed to the engine's ConvertData for every input file.
        /// </summary>
        private readonly string _developerKey;
        private readonly string _engineVersion;
        /// <summary>
        /// Captured once at construction, so every row written by this instance carries the same
        /// run timestamp.
        /// </summary>
        private readonly DateTime _executedAt;
        /// <summary>
        /// Shared error text: cleared per input file, filled by reads, writes, the engine,
        /// validation and pre-calculation, and tested by HasError.
        /// </summary>
        private string _errorMessages = string.Empty;
        private string _outputFolder = string.Empty;
        private string _testRun = string.Empty;

        public JobModelDataExtractRequest(string developerKey, string engineVersion)
        {
            _developerKey = developerKey;
            _engineVersion = engineVersion;
            _executedAt = DateTime.Now;
        }

        /// <summary>
        /// Returns 0 whatever happens to individual files; their failures only show up as rows in
        /// the bad-file report.
        /// </summary>
        public int Evaluate(string testRun, string inputFolder, string outputFolder, ref string messages)
        {
            _outputFolder = EnsureBackSlash(outputFolder);
            _testRun = testRun;

            // Headers must come first: writing a header recreates each report file, so doing it
            // later would discard rows already appended.
            SetupFileHeaders();

            ExtractEXEDetails();
            ExtractEXERunDetails();


            var inputDir = new DirectoryInfo(inputFolder);
            // Matches any extension beginning with ".ov"; files are handled in the order GetFiles
            // returns them.
            var files = inputDir.GetFiles("*.ov*");
            var engine = new Engine();

            var count = 0;

            foreach (var fInfo in files)
            {
                count++;
                // Progress line, e.g. "Processing farm.ovp 3/10" for the third of ten files.
                Console.WriteLine(string.Format("Processing {0} {1}/{2}", fInfo.Name, count, files.Count()));

                // Built before any step so that every failure path below can record this file with
                // its 1-based position in the batch.
                var badFile = new BadFileDataExtraction(inputFolder, fInfo.Name, count, _testRun);

                // Error text from the previous file must not trip this file's checks.
                ClearErrors();

                var xmlInput = ReadFile(fInfo.FullName);
                if (HasError())
                {
                    ExtractBadFile(badFile, fInfo);
                    continue;
                }

                string xmlOutput;
                // The engine writes its messages straight into the shared error field, so that
                // text is what a bad-file row records when ret is non-zero; text returned with ret
                // 0 also makes the next HasError check true.
                var ret = engine.ConvertData(_developerKey, xmlInput, fInfo.FullName, out xmlOutput, out _errorMessages);
                if (ret != 0)
                {
                    ExtractBadFile(badFile, fInfo);
                    continue;
                }


                // GetEngineRequest returns an object even when validation or deserialisation
                // failed, so the HasError check is the only guard.
                var input = GetEngineRequest(xmlOutput);
                if (HasError())
                {
                    ExtractBadFile(badFile, fInfo);
                    continue;
                }


                // Each scenario gets its own consultant and farm; a failure in one scenario
                // records a bad-file row and moves on to the next scenario of the same file.
                foreach (var scenario in input.Analysis.ListOfScenarios)
                {
                    var consultant = CreateConsultant(input.Analysis);
                    if (HasError())
                    {
                        ExtractBadFile(badFile, fInfo);
                        continue;
                    }

                    var farmManager = consultant.CreateFarmFromScenario(scenario);


                    // Exceptions, including the InvalidOperationException from a failed report
                    // write, become error text so the batch keeps going.
                    try
                    {
                        // The three extractions run in this order; if one throws, the later ones
                        // are skipped for this scenario.
                        ExtractOVRFileDetails(farmManager, fInfo);
                        ExtractFileRunDetails(farmManager, fInfo);
                        ExtractAnimalData(farmManager, fInfo.Name);
                    }
                    catch (Exception e)
                    {
                        AppendError(e.Message);
                    }

                    if (HasError())
                    {
                        ExtractBadFile(badFile, fInfo);
                    }
                }
            }
        
            return 0;
        }

        public bool CanEvaluate()
        {
            var developerID = ApplicationSecurity.GetLicence().Developer.DeveloperID;
            // True only when the licence's developer ID matches one of two fixed values exactly,
            // including case.
            return developerID.Equals("LORRORA_UNITTEST") || developerID.Equals("CyveRix Support");
        }

        /// <summary>
        /// Runs PreCalculate on a fresh consultant built from the whole analysis. Any messages it
        /// collects become error text, but the consultant is returned anyway, so callers must check
        /// HasError before using it.
        /// </summary>
        private OverseerConsultant CreateConsultant(OverseerAnalysisType analysis)
        {
            var result = new ComputationalResult();
            var cons = new OverseerConsultant(analysis, result);
            cons.PreCalculate();

            if (result.Messages.IsNotEmpty())
            {
                AppendError(result.ToString());
            }

            return cons;
        }

        private bool HasError()
        {
            // Whitespace-only text counts as no error.
            return !string.IsNullOrWhiteSpace(GetError());
        }

        private void ClearErrors()
        {
            _errorMessages = string.Empty;
        }

        private string GetError()
        {
            return _errorMessages;
        }

        private void AppendError(string error)
        {
            // Appends without a separator, so several messages run together in one string.
            _errorMessages += error;
        }

        private TalbeVioRequest GetEngineRequest(string xml)
        {
            var engineRequest = new TalbeVioRequest();
            DeSerialize(xml, ref engineRequest);

            return engineRequest;
        }

        private string GetFullFileName(string filename)
        {
            return string.Format("{0}{1}", _outputFolder, filename);
        }

        private void SetupFileHeaders()
        {
            // create files
            WriteHeaderToFile(new EXEDetailsExtraction(_testRun, _engineVersion));
            WriteHeaderToFile(new OVPFileExtraction(_testRun));
            WriteHeaderToFile(new FileRunDetailsExtraction(_testRun));
            WriteHeaderToFile(new EXERunDetailsExtraction(_testRun, _engineVersion));
            // An empty file name and index 0 are enough here because only the extraction's
            // FileName and header are used.
            WriteHeaderToFile(new BadFileDataExtraction(_outputFolder, string.Empty, 0, _testRun));
            WriteHeaderToFile(new AnimalIntakeExtraction(_testRun));
            // Successful writes leave the error field alone, so any failed header write stops the
            // run before processing starts; with several failures only the last message survives,
            // since each failed write clears the field first.
            if (HasError())
            {
                throw new InvalidOperationException("SetupFileHeaders: " + GetError());
            }
        }
        
        private void WriteHeaderToFile(DataExtraction extraction)
        {
            var fullFilename = GetFullFileName(extraction.FileName);
            var header = extraction.GetFileHeader();

            // The first write (append false) replaces any existing file with the bare header; the
            // second appends an empty line, which only adds the line break after the header.
            WriteFile(fullFilename, header);
            WriteFile(fullFilename, string.Empty, true);
        }

        private void ExtractFileRunDetails(FarmManagement farmManager, FileInfo fInfo)
        {
            var extraction = new FileRunDetailsExtraction(farmManager, _testRun);
            var stringPrint = extraction.GetReportLine(fInfo, _executedAt);

            WriteFile(extraction, stringPrint);
        }

        private void ExtractEXERunDetails()
        {
            var extraction = new EXERunDetailsExtraction(_testRun, _engineVersion);
            // Written once per batch, before any input file is read.
            var stringPrint = extraction.GetReportLine(_outputFolder, _executedAt);

            WriteFile(extraction, stringPrint);
        }

        private void ExtractAnimalData(FarmManagement farmManager, string filename)
        {
            // Pre-calculation and the metabolic and stock-unit calculation must run before the
            // metabolic report is created and the intake report is read.
            farmManager.PreCalculate();
            farmManager.CalculateEnterpriseMetabolicAndStockUnits();

            FarmReports.CreateMetabolicReport(farmManager);

            var extraction = new AnimalIntakeExtraction(farmManager, filename, _testRun);
            var enterpriseReport = extraction.GetReport();

            var provider = new ReportFormatProvider();
            // When this report type is formatted, every dry-matter-consumed and
            // metabolic-requirement number of each enterprise report is rounded in place.
            provider.RegisterProvider(new GenericFormatProvider<EnterpriseReportType>(obj =>
                {
                    foreach (var item in obj.ListOfEnterpriseReports)
                    {
                        item.DryMatterConsumed.ForEach(p =>
                            {
                                p.Number = p.Number.Round();
                            });

                        item.MetabolicRequirements.ForEach(p =>
                        {
                            p.Number = p.Number.Round();
                        });
                    }

                    return obj;
                }));

            // The formatter gets the rounding provider and targets Double values; it is applied to
            // a fresh request that holds only this farm's scenario.
            var formatter = new SchemaRequestValueFormatter(provider, new[] { TypeCode.Double });
            var request = new TalbeVioRequest();
            request.Analysis.ListOfScenarios.Add(farmManager.Scenario);
            formatter.Format(request);

            var fullFilename = GetFullFileName(extraction.FileName);

            // Inner join: a report whose EnterpriseID matches no enterprise Id is dropped, and
            // rows come out in enterprise Order, e.g. orders 2 and 1 are written as 1 then 2.
            var sortedData =
                enterpriseReport.ListOfEnterpriseReports.Join(farmManager.Enterprises,
                    report => report.EnterpriseID,
                    enterprise => enterprise.Id,
                    (report, enterprise) => new { Report = report, ZOrder = enterprise.Order }).OrderBy(p => p.ZOrder);

            foreach (var sorted in sortedData)
            {
                // Reports without data are skipped, so an enterprise may have no row at all.
                if (extraction.HasData(sorted.Report))
                {
                    var stringPrint = extraction.GetReportLine(sorted.Report);
                    WriteFile(fullFilename, stringPrint.ToString(), true);
                }
            }
        }

        private void ExtractOVRFileDetails(FarmManagement farmManager, FileInfo fInfo)
        {
            var extraction = new OVPFileExtraction(farmManager, _testRun);
            var stringPrint = extraction.GetReportLine(fInfo, _executedAt);
            
            WriteFile(extraction, stringPrint);
        }

        private void ExtractEXEDetails()
        {
            var extraction = new EXEDetailsExtraction(_testRun, _engineVersion);
            var stringPrint = extraction.GetReportLine();

            WriteFile(extraction, stringPrint);
        }

        private void ExtractBadFile(BadFileDataExtraction extraction, FileInfo fInfo)
        {
            // The current error text is read into the row here, before WriteFile clears the error
            // field.
            var stringPrint = extraction.GetReportLine(fInfo, GetError(), _executedAt);
            WriteFile(extraction, stringPrint);
        }

        private string EnsureBackSlash(string filename)
        {
            // Output paths are built by plain concatenation, so the folder must end with a
            // directory separator; for example "C:\out" becomes "C:\out\" ("/out/" on Linux).
            return !filename.EndsWith(Path.DirectorySeparatorChar.ToString()) ? filename + Path.DirectorySeparatorChar : filename;
        }

        private void DeSerialize(string inputModel, ref TalbeVioRequest inputEngine)
        {
            // Invalid XML is never deserialised; the validator's message is wrapped in brackets in
            // the error text.
            if (!OverseerXmlValidation.Validate(inputModel))
            {
                AppendError(string.Concat("Failed validating XML [", OverseerXmlValidation.Message, "]"));
                return;
            }

            try
            {
                OverseerSchemaIO.DeSerialise(inputModel, ref inputEngine);
            }
            catch (Exception e)
            {
                // The exception is recorded in full, stack trace included, not just its message.
                AppendError(e.ToString());
            }
        }

        private string ReadFile(string filename)
        {
            var contents = string.Empty;
            var file = new StreamReader(filename);
            try
            {
                // On a read failure this message replaces the earlier error text and an empty
                // string is returned, which callers detect through HasError.
                contents = file.ReadToEnd();
            }
            catch (Exception e)
            {
                ClearErrors();
                AppendError(e.Message);
            }
            finally
            {
                file.Close();
            }

            return contents;
        }

        private void WriteFile(DataExtraction extraction, StringBuilder builder)
        {
            // Cleared first so only this write's failure is seen; this also wipes earlier error
            // text, including the text a bad-file row has just used.
            ClearErrors();
            var fullFilename = GetFullFileName(extraction.FileName);

            WriteFile(fullFilename, builder.ToString(), true);

            if (HasError())
            {
                // Row writes escalate failures to exceptions, while header writes leave them for
                // SetupFileHeaders to check.
                throw new InvalidOperationException(GetError());
            }
        }

        private void WriteFile(string filename, string contents, bool append = false)
        {
            // With append false the file is overwritten; with append true the contents are added
            // followed by a line break.
            var file = new StreamWriter(filename, append);
            try
            {
                if (append)
                {
                    file.WriteLine(contents);
                }
                else
                {
                    file.Write(contents);
                }
            }
            catch (Exception e)
            {
                // The exception is not rethrown; its message replaces the error text for the
                // caller to check.
                ClearErrors();
                AppendError(e.Message);
            }
            finally
            {
                file.Close();
            }
        }
    }
}
