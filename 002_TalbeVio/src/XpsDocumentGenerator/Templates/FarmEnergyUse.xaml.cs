using System.Collections.Generic;
using System.IO;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace XpsDocumentGenerator.Templates
{
    internal partial class FarmEnergyUse
    {
        /// <summary>
        /// Builds the energy page with the report as data context and a pie chart of four grouped
        /// energy totals.
        /// </summary>
        public FarmEnergyUse(ScenarioEnergyReportType scenarioEnergyReportType)
        {
            InitializeComponent();
            DataContext = scenarioEnergyReportType;
            var results = GetEnergy(scenarioEnergyReportType.Emissions);
            var pieChartHelper = new PieChartHelper();
            var pieMemoryStream = new MemoryStream();
            // The chart helper writes into the stream and leaves it at its end, so it is rewound
            // before it is read back as a bitmap, which is saved again as JPEG into a stream of its own.
            pieChartHelper.GetPieChart(pieMemoryStream, results);
            pieMemoryStream.Position = 0;
            var bmp = new System.Drawing.Bitmap(pieMemoryStream);
            pieMemoryStream = new MemoryStream();
            bmp.Save(pieMemoryStream, System.Drawing.Imaging.ImageFormat.Jpeg);
            // Rewinding is required so the BitmapImage reads the stream from its start when
            // EndInit decodes it.
            pieMemoryStream.Position = 0;
            var pieImage = new System.Windows.Media.Imaging.BitmapImage();
            pieImage.BeginInit();
            pieImage.StreamSource = pieMemoryStream;
            pieImage.EndInit();
            Image1.Source = pieImage;
            Image1.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
        }

        /// <summary>
        /// Groups eight figures into four slices, e.g. fuel 3 and electricity 2 give one "Fuel
        /// &amp; electricity" slice of 5.
        /// </summary>
        private static Dictionary<string, double> GetEnergy(EmissionsReportType energyReport)
        {
            return new Dictionary<string, double> {
                    { "Fuel & electricity", energyReport.Fuel + energyReport.Electrical },
                    { "Fertiliser & lime", energyReport.FertiliserAndOrganicInputsTotal + energyReport.LimeTotal },
                    { "Nitrogen fertiliser", energyReport.NitrogenFertiliserTotal },
                    { "Other", energyReport.OtherTotal }
                };
        }
    }
}
