/*
 * Builds a WPF fixed-layout report for one analysis scenario, or for its blocks, and returns it
 * serialized as XPS bytes. The constructor keeps the consultant and options and rejects any report
 * name that has no title entry. GetXpsDocument moves the work onto an STA thread when needed, then
 * CreateDocumentAsByteArray picks the content for the report name. It finds the data through
 * GetRequestedScenario and GetRequestedBlocks, wraps each control in a titled ReportTemplate and
 * assembles a FixedDocument. ConvertToXpsStream then writes that document to memory while a
 * package is registered in PackageStore under a fresh pack URI. Every helper reads the shared
 * _reportOptions (ReportName, ScenarioID, BlockID) and _request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Packaging;
using System.IO;
using System.Windows;
using System.Windows.Annotations;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using TalbeVio.Analysis;
using TalbeVio.Schema;
using TalbeVio.Reports.Document.Xps.Template;
using XpsDocumentGenerator.Templates;
using Templates = XpsDocumentGenerator.Templates;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Xps;
using System.Threading;
using System.Windows.Media.TextFormatting;

namespace TalbeVio.Reports.Document.Xps
{
    internal class XpsDocumentGenerator
    {
        private readonly OverseerConsultant _consultant;
        private readonly TalbeVioRequest _request;
        /// <summary>
        /// Maps each supported report name to its page title. The constructor checks names against
        /// this map, and CreateBaseTemplate reads the title from it. Each key here has a matching
        /// case in CreateDocumentAsByteArray, so a new report needs both an entry here and a case
        /// there. Lookups are case-sensitive, and a null ReportName makes TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        private readonly Dictionary<string, string> _reportNames = new Dictionary<string, string>()
        {
            {"FarmNutrientBudget", "Farm Nutrient Budget"},
            {"FarmEffluent", "Effluent Report"},
            {"FarmEnergyUse", "Farm Energy Use"},
            {"FarmSummary", "Farm Summary"},
            {"FarmNitrogen", "Farm Nitrogen"},
            {"FarmFootprintProduct", "Footprint - Product"},
            {"FarmFootprintUnits", "Footprint - Units"},
            {"FarmGreenHouseGasEmissions","Farm Greenhouse Gas Emissions"},
            {"FarmPhosphorus","Farm Phosphorus"},
            {"FarmParameters","Parameters"},
            {"FarmComments","Comments for farm "}, 
            {"FarmOtherValues","Other values for farm "},       
            {"BlockNPools","N Pools for block "},
            {"BlockChangeInNPools","Change in N Pools for block "},
            {"BlockComments","Comments for block"},
            {"BlockOtherValues","Other values for block "},
            {"BlockPasture","Block Pasture"},
            {"BlockPhosphorus","Block Phosphorus"},
            {"BlockNitrogen", "Block Nitrogen"},
            {"BlockEffluent", "Block Effluent"},
            {"BlockNutrientBudget", "Block Nutrient Budget"},
            {"BlockMaintenance","Block Maintenance"}
        };

        private readonly ReportOptions _reportOptions;

        public XpsDocumentGenerator(OverseerConsultant consultant, ReportOptions reportOptions)
        {
            _consultant = consultant;
            // Helpers read scenarios only through _request.Analysis, which is the consultant's
            // analysis captured once here.
            _request = new TalbeVioRequest() { Analysis = consultant.Analysis };
            _reportOptions = reportOptions;
            // Validating in the constructor makes an unsupported name fail before any thread is
            // started or any control is built.
            Validate();
        }

        /// <summary>
        /// Creates the document on a separate STA thread when the calling thread is not STA,
        /// as WPF requires an STA thread to build the document.
        /// </summary>
        public byte[] GetXpsDocument()
        {
            // Both locals are captured by the thread lambda, assigned on that thread and read here
            // only after Join, so the caller sees the result or the exception.
            var data = new byte[0];            
            Exception error = null;
            // WPF controls can only be created on an STA thread. Callers on MTA threads, such as
            // thread-pool threads, get a dedicated STA thread. This call blocks until that thread
            // finishes, and an exception on that thread is passed back to this caller (left
            // unhandled there, it would end the process).
            if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA) {
                var t = new Thread(() => {
                    try {
                        data = CreateDocumentAsByteArray();
                    } catch (Exception e) {
                        error = e;
                    }
                });
                t.SetApartmentState(ApartmentState.STA);
                // A foreground thread keeps the process alive until the document is built, and
                // Join makes the call synchronous for the caller.
                t.IsBackground = false;
                t.Start();
                t.Join();
            } else { 
                data = CreateDocumentAsByteArray();
            }
            if (error != null) {
                throw error;
            }
            return data;

        }


        /// <summary>
        /// Signs the package with the given certificate and embeds it in the signature (second
        /// argument true). No parts are excluded from what the signature covers.
        /// </summary>
        public void SignXps(XpsDocument xpsDocument, X509Certificate cert)
        {
            xpsDocument.SignDigitally(cert, true, XpsDigSigPartAlteringRestrictions.None);
        }

        /// <summary>
        /// Must run on an STA thread because it creates WPF controls; GetXpsDocument ensures this,
        /// but direct callers must ensure it themselves. Validate guarantees that the name matches
        /// one of the cases, so document is set before conversion.
        /// </summary>
        public byte[] CreateDocumentAsByteArray()
        {
            FixedDocument document = null;
            switch (_reportOptions.ReportName)
            {
                case "FarmEffluent":
                    var effluentReport = GetScenarioReport<ScenarioEffluentReportType>();
                    var effluentPage = new Templates.FarmEffluent(effluentReport);
                    document = CreateFixedDocument(effluentPage);
                    break;
                case "FarmNutrientBudget":
                    var nutrientBudget = GetScenarioReport<ScenarioNutrientBudgetReportType>();
                    var nutrientBudgetPage = new Templates.NutrientBudget(nutrientBudget);
                    // The subtitle makes the title read "Farm Nutrient Budget - Whole farm".
                    document = CreateFixedDocument(nutrientBudgetPage, "Whole farm");
                    break;
                case "FarmSummary":
                    var farmSummary = GetScenarioReport<ScenarioSummaryReportType>();
                    var farmSummaryPage = new Templates.FarmSummary(farmSummary);
                    document = CreateFixedDocument(farmSummaryPage);
                    break;
                case "FarmNitrogen":
                    var nitrogen = GetScenarioReport<AnalysisNitrogenReportType>();
                    var nitrogenPage = new Templates.FarmNitrogen(nitrogen);
                    document = CreateFixedDocument(nitrogenPage);
                    break;
                case "FarmFootprintProduct":
                    var footprintProduct = GetScenarioReport<AnalysisGHGProductReportType>();
                    var footprintProductPage = new Templates.FarmFootprintProduct(footprintProduct);
                    document = CreateFixedDocument(footprintProductPage);
                    break;
                case "FarmFootprintUnits":
                    var footprintUnits = GetScenarioReport<AnalysisFootprintUnitsReportType>();
                    var footprintUnitsPage = new Templates.FarmFootprintUnits(footprintUnits);
                    document = CreateFixedDocument(footprintUnitsPage);
                    break;
                // Splits the parameters grid over as many portrait pages as it needs, using at
                // most 695 units of height per page.
                case "FarmParameters":
                    var parametersReport = _consultant.CreateParametersReport(_reportOptions.ScenarioID);
                    var farmParameter = parametersReport.Scenarios.First();
                    var pages = new List<ReportTemplate>();

                    // last is the total grid height already placed on earlier pages. current is
                    // the height given to the page just added.
                    double last = 0;
                    double current = 0;

                    do
                    {
                        // Each page gets its own control over the same data, because a WPF element
                        // can have only one parent.
                        var parameters = new Templates.FarmParameters(farmParameter);
                        parameters.ClipToBounds = true; // so it doesn't go outside the area porovided (fix for overflow problem on multiple pages)
                        var template = CreateBaseTemplate(string.Empty, parameters);
                        template.Body.Margin = new Thickness(60, 0, 0, 0);
                        if (pages.Any())
                        {
                            // Shifting the grid up by the height already shown makes this page
                            // start where the previous one was cut off. ClipToBounds hides the
                            // part above.
                            parameters.mainGrid.Margin = new Thickness(0, -last, 0, 0);
                        }
                        pages.Add(template);
                        // Measuring with infinite space gives the grid's full natural height. This
                        // value includes the negative margin, so it shrinks by the amount already
                        // shown.
                        parameters.mainGrid.Measure(new Size(
                             double.PositiveInfinity, double.PositiveInfinity));
                        var desiredSize = parameters.mainGrid.DesiredSize;
                        // Example: a grid 1500 high gives 695 (last 695), then 1500−695=805 capped
                        // to 695 (last 1390), then 110. At 110 the loop stops with three pages.
                        current = desiredSize.Height > 695 ? 695 : parameters.mainGrid.DesiredSize.Height;
                        last += current;
                    } while (current >= 695);

                    document = CreateFixedDocument(pages, GetPortraitDimensions());

                    break;
                // Merges the comments from all comment reports in the scenario.
                // Comments.GetComments returns controls, and each control becomes its own page
                // titled with the scenario name.
                case "FarmComments":
                    var farmComments = GetRequestedScenario();
                    var farmComment = new List<CommentType>();
                    foreach (var comment in farmComments.ListOfScenarioReports.OfType<ScenarioCommentsReportType>())
                    {
                        farmComment.AddRange(comment.Comments);
                    }
                    var farmCommentsTemplate = new Templates.Comments(farmComment)
                                                            .GetComments()
                                                            .Select(commentReport => CreateBaseTemplate(farmComments.Name, commentReport))
                                                            .ToList();

                    document = CreateFixedDocument(farmCommentsTemplate);
                    break;
                case "FarmEnergyUse":
                    var farmEnergyUse = GetScenarioReport<ScenarioEnergyReportType>();
                    var farmEnergyUsePage = new Templates.FarmEnergyUse(farmEnergyUse);
                    document = CreateFixedDocument(farmEnergyUsePage);
                    break;
                case "FarmGreenHouseGasEmissions":
                    var farmGreenHouseGasEmissions = GetScenarioReport<ScenarioGreenhouseGasReportType>();
                    var farmGreenHouseGasEmissionsPage = new Templates.FarmGreenHouseGasEmissions(farmGreenHouseGasEmissions);
                    document = CreateFixedDocument(farmGreenHouseGasEmissionsPage);
                    break;
                case "FarmPhosphorus":
                    var farmPhosphorus = GetScenarioReport<AnalysisPhosphorusReportType>();
                    var farmPhosphorusPage = new Templates.FarmPhosphorus(farmPhosphorus);
                    document = CreateFixedDocument(farmPhosphorusPage);
                    break;
                case "FarmOtherValues":
                    var scenario = GetRequestedScenario();
                    var scenarioOtherValues = GetScenarioReport<ScenarioOtherValuesReportType>() ?? new ScenarioOtherValuesReportType();
                    var otherValuesPage = new Templates.OtherValues(scenarioOtherValues.Values);
                    // The scenario name is added to the title, for example "Other values for farm
                    // " plus " - " plus the name.
                    document = CreateFixedDocument(otherValuesPage, scenario.Name);
                    break;
                case "BlockNutrientBudget":
                    // A block can yield several controls, and each one becomes a separate page
                    // titled with the block name.
                    var nutrientBudgetPages = CreateBlockTemplates(block =>
                    {
                        var nutrientBudgetBlock = new NutrientBudgetBlock(block);
                        return nutrientBudgetBlock.GetWithComments().ToList();
                    });

                    document = CreateFixedDocument(nutrientBudgetPages);
                    break;
                case "BlockComments":
                    var commentPages = CreateBlockTemplates(block =>
                                                            {
                                                                var comments = new List<CommentType>();
                                                                foreach (var comment in block.ListOfReports
                                                                                             .OfType
                                                                                             <BlockCommentsReportType>())
                                                                {
                                                                    comments.AddRange(comment.Comments);
                                                                }
                                                                return new Templates.Comments(comments)
                                                                                                 .GetComments();
                                                            });

                    document = CreateFixedDocument(commentPages);
                    break;
                case "BlockOtherValues":
                    var otherValuesBlockPages = CreateBlockTemplates(block =>
                    {
                        // SingleOrDefault throws if a block has more than one such report. A block
                        // with none gets an empty report, so it still produces a page.
                        var blockOtherValues = block.ListOfReports
                                                    .OfType<BlockOtherValuesReportType>()
                                                    .SingleOrDefault() ?? new BlockOtherValuesReportType();
                        return new Templates.OtherValues(blockOtherValues.Values);
                    });
                    document = CreateFixedDocument(otherValuesBlockPages);
                    break;
                case "BlockNPools":
                    var nPoolsPages = CreateBlockTemplates(block =>
                    {
                        // Returning null for a block without this report makes
                        // CreateBlockTemplates skip it, so that block gets no page.
                        var nPool = block.ListOfReports.OfType<NPoolsReportType>().SingleOrDefault();
                        return nPool != null ? new BlockLineChart(nPool) : null;
                    });
                    document = CreateFixedDocument(nPoolsPages);
                    break;
                case "BlockChangeInNPools":
                    var changeInNPoolsPages = CreateBlockTemplates(block =>
                    {
                        var changeInNPools = block.ListOfReports.OfType<ChangeInNPoolsReportType>().SingleOrDefault();
                        return changeInNPools != null ? new BlockLineChart(changeInNPools) : null;
                    });
                    document = CreateFixedDocument(changeInNPoolsPages);
                    break;
                case "BlockNitrogen":
                    // Builds one page covering all requested blocks, drawing on the scenario-level
                    // nitrogen report.
                    var blockNitrogen = GetRequestedBlocks().ToList();
                    var blockNitrogenReports = GetScenarioReport<ScenarioNitrogenReportType>();
                    var blockNitrogenPage = new BlockNitrogen(blockNitrogen, blockNitrogenReports);
                    document = CreateFixedDocument(blockNitrogenPage);

                    break;
                case "BlockEffluent":
                    var blockEffluentPages = CreateBlockTemplates(block => 
                    {
                        return new BlockEffluent(block);
                    });
                    document = CreateFixedDocument(blockEffluentPages);
                    break;  
                case "BlockPasture":
                    var pasture = new BlockPasture(GetRequestedBlocks().ToList(), true);
                    document = CreateFixedDocument(pasture);
                    break;
                case "BlockPhosphorus":
                    var blockPhosporus = new BlockPhosphorus(GetRequestedBlocks().ToList(), true, GetScenarioReport<ScenarioPhosphorusReportType>());
                    document = CreateFixedDocument(blockPhosporus);
                    break;
                case "BlockMaintenance":
                    var maintenancePage = new BlockMaintenance(GetRequestedBlocks().ToList(), true);
                    document = CreateFixedDocument(maintenancePage);
                    break;
            }
            // The byte conversion owns packaging and cleanup, so every case only has to produce a
            // FixedDocument.
            return ConvertToXpsStream(document);
        }

        private void Validate()
        {
            string reportName;
            // Throws for names missing from _reportNames and for names whose title fails the
            // IsEmpty check.
            if (!_reportNames.TryGetValue(_reportOptions.ReportName, out reportName) || reportName.IsEmpty())
            {
                throw new NotImplementedException("The following report is not supported [" + _reportOptions.ReportName + "]");
            }
        }
        
        /// <summary>
        /// Builds one portrait-ready page per non-null control for each requested block, in block
        /// order. The title defaults to the block name unless getSubTitle is given. When no blocks
        /// are requested, or every control is null, the list is empty and the document has no
        /// pages.
        /// </summary>
        private List<ReportTemplate> CreateBlockTemplates(Func<BlockType, IEnumerable<UserControl>> createContent, Func<BlockType, string> getSubTitle = null)
        {
            var templates = new List<ReportTemplate>();
            foreach (var block in GetRequestedBlocks())
            {
                foreach (var content in createContent(block))
                {
                    if(content != null)
                    {
                        var template = CreateBaseTemplate(getSubTitle == null ? block.Name : getSubTitle(block));
                        template.Body.Children.Add(content);
                        templates.Add(template);
                    }
                }
            }
            return templates;
        }


        private List<ReportTemplate> CreateBlockTemplates(Func<BlockType, UserControl> createContent, Func<BlockType, string> getSubTitle = null)
        {
            // A null control becomes a one-item list holding null, which the null check in the
            // overload above drops.
            return CreateBlockTemplates(block => new List<UserControl> {createContent(block)}, getSubTitle);
        }


        private ReportTemplate CreateBaseTemplate(string makePartOfTitle, UserControl child)
        {
            var template = CreateBaseTemplate(makePartOfTitle);
            template.Body.Children.Add(child);
            return template;
        }

        /// <param name="makePartOfTitle">When you have a list of reports in a farm you need to identify that report.</param>
        private ReportTemplate CreateBaseTemplate(string makePartOfTitle)
        {
            // Example: report "BlockPasture" with subtitle "North" gives "Block Pasture - North".
            // An empty or null subtitle leaves the title alone.
            var title = _reportNames[_reportOptions.ReportName];
            if (!string.IsNullOrEmpty(makePartOfTitle))
            {
                title = title + " - " + makePartOfTitle;
            }
            // The header on every page shows the analysis together with the scenario's name and
            // assessment period. The scenario is looked up again for each page.
            var scenario = GetRequestedScenario();
            return new ReportTemplate(new XpsHeaderReportModel(_request.Analysis, scenario.Name, scenario.AssessmentPeriod))
            {
                ReportTitle =
                {
                    Text = title
                }
            };
        }


        /// <summary>
        /// Width and height are in WPF device-independent units. The portrait size below is the
        /// same pair swapped.
        /// </summary>
        private Size GetLandscapeDimensions()
        {
            return new Size(1122.24, 793.92);
        }

        private Size GetPortraitDimensions()
        {
            return new Size(793.92, 1122.24);
        }

        /// <summary>
        /// Produces a one-page document. Unlike the list overload, it leaves the FixedPage size
        /// unset and does not set the page number text.
        /// </summary>
        private FixedDocument CreateFixedDocument(UserControl report, string makePartOfTitle = "")
        {
            var page = CreateBaseTemplate(makePartOfTitle, report);
            var fixedDocument = new FixedDocument();
            var fixedPage = new FixedPage();
            fixedPage.Children.Add(page);
            return AddPage(fixedDocument, fixedPage);
        }

        private FixedDocument CreateFixedDocument(List<ReportTemplate> pages)
        {
            return CreateFixedDocument(pages, GetPortraitDimensions());
        }

        private FixedDocument CreateFixedDocument(List<ReportTemplate> pages, Size size)
        {
            var fixedDocument = new FixedDocument();
            // p is incremented after formatting, so three pages read "Page 1 of 3", "Page 2 of 3"
            // and "Page 3 of 3".
            int p = 1;
            var numberOfPages = pages.Count();
            foreach (var report in pages)
            {
                report.PageNumber.Text = string.Format("Page {0} of {1}", p++, numberOfPages);
                AddPage(fixedDocument, NewFixedPage(report, size));
            }

            return fixedDocument;
        }


        private FixedPage NewFixedPage(ReportTemplate page, Size size)
        {
            var fixedPage = new FixedPage
            {
                Width = size.Width,
                Height = size.Height
            };
            fixedPage.Children.Add(page);

            return fixedPage;
        }

        /// <summary>
        /// A new GUID per call gives each generation its own key in PackageStore, which is shared
        /// across the process, so parallel calls do not find each other's package.
        /// </summary>
        private Uri CreateUri()
        {
            var id = Guid.NewGuid();
            return new Uri(String.Format("pack://ovr-xps-{0}.xps", id));
        }

        /// <summary>
        /// Registers an in-memory package under the URI unless the store already holds one for it.
        /// With a fresh GUID URI a new package is normally created. This stream is separate from
        /// the stream that receives the serialized output.
        /// </summary>
        private Package CreatePackage(Uri uri)
        {
            var stream = new MemoryStream();
            var package = PackageStore.GetPackage(uri);

            if (package == null)
            {
                package = Package.Open(stream, FileMode.Create);
                PackageStore.AddPackage(uri, package);
            }

            return package;
        }

        /// <summary>
        /// Closing first and then removing the entry keeps the store from holding a reference to a
        /// closed package after this call.
        /// </summary>
        private void ReleasePackage(Package package, Uri uri)
        {
            package.Close();
            PackageStore.RemovePackage(uri);
        }

        private FixedDocument AddPage(FixedDocument document, FixedPage page)
        {
            // FixedDocument.Pages holds PageContent items, so each FixedPage is added as the child
            // of a PageContent.
            var fixedPageContent = new PageContent();
            ((IAddChild)fixedPageContent).AddChild(page);
            document.Pages.Add(fixedPageContent);

            return document;
        }

        private byte[] ConvertToXpsStream(FixedDocument document)
        {

            // Package:
            var uri = CreateUri();
            var package = CreatePackage(uri);

            // Document Sequence:
            var documentSequence = new FixedDocumentSequence();
            var documentReference = new DocumentReference();
            // The BeginInit/EndInit pair surrounds SetDocument while the reference is being set
            // up, before it is added to the sequence.
            documentReference.BeginInit();
            documentReference.SetDocument(document);
            documentReference.EndInit();
            ((IAddChild)documentSequence).AddChild(documentReference);
            
            // Write to memory stream:
            var memoryStream = new MemoryStream();
            // The serializer writes the whole sequence, through its paginator, into memoryStream.
            // ToArray then copies the bytes out before the registered package is released.
            var serializerWriter = new XpsSerializerFactory().CreateSerializerWriter(memoryStream);
            serializerWriter.Write(documentSequence.DocumentPaginator);
            var documentByteArray = memoryStream.ToArray();
            ReleasePackage(package, uri);

            return documentByteArray;
        }

        /// <summary>
        /// Returns the scenario's single report of the requested type, or a new empty TReport when
        /// there is none, so callers never receive null. SingleOrDefault throws if the scenario
        /// holds two reports of that type. The default instance is built on every call, even when
        /// it is not used.
        /// </summary>
        private TReport GetScenarioReport<TReport>() where TReport : ScenarioReportType, new()
        {
            var scenario = GetRequestedScenario();
            return scenario.ListOfScenarioReports
                    .OfType<TReport>()
                    .DefaultIfEmpty(new TReport())
                    .SingleOrDefault();
        }

        private OverseerAnalysisTypeScenario GetRequestedScenario()
        {
            OverseerAnalysisTypeScenario scenario;
            // A positive ScenarioID selects by ID and throws ArgumentException when no scenario
            // matches. SingleOrDefault also throws if the ID appears twice. Zero or a negative ID
            // falls back to the first scenario, and First throws if the analysis has no scenarios.
            if (_reportOptions.ScenarioID > 0)
            {
                scenario = _request.Analysis.ListOfScenarios.SingleOrDefault(p => p.ID == _reportOptions.ScenarioID);
                
                if (scenario == null)
	            {
		            throw new ArgumentException(string.Format("There is no scenario with the ID of {0}", _reportOptions.ScenarioID));
	            }
            }
            else
            {
                scenario = _request.Analysis.ListOfScenarios.First();
            }
            return scenario;
        }

        private IEnumerable<BlockType> GetRequestedBlocks()
        {
            var scenario = GetRequestedScenario();
            // A positive BlockID narrows the result to blocks with that ID, which may be an empty
            // list. Otherwise the scenario's own block list is returned, not a copy.
            if (_reportOptions.BlockID > 0)
            {
                return scenario
                                .Resources
                                .ListOfBlocks
                                .Where(p => p.ID == _reportOptions.BlockID)
                                .ToList();
            }
            return scenario.Resources.ListOfBlocks;
        }

    }
}
