/*
 * Code-behind for the greenhouse gas report page. It makes the report the DataContext for bindings
 * and draws a pie chart of three emission totals into Image1. InitializeComponent has to run
 * before SetPieChart, because Image1 is created by it. The chart is drawn by PieChartHelper into a
 * memory stream, read back as a GDI+ Bitmap, re-encoded as PNG into a second stream, and loaded
 * into a WPF BitmapImage.
 */
namespace XpsDocumentGenerator.Templates
{
    using System.Windows;
    using System;
    using System.Windows.Controls;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Imaging;
    using TalbeVio.Schema;
    using TalbeVio.Reports;
    using System.Linq.Expressions;
    using System.Collections.Generic;
    using System.IO;
    using System.Drawing;
    using System.Drawing.Imaging;


    internal partial class FarmGreenHouseGasEmissions 
    {
        /// <summary>
        /// The initial empty instance is replaced in the constructor, so the chart always uses the
        /// report passed in.
        /// </summary>
        private ScenarioGreenhouseGasReportType _scenarioGreenhouseGasReport = new ScenarioGreenhouseGasReportType();

        public FarmGreenHouseGasEmissions( ScenarioGreenhouseGasReportType scenarioGreenHouseGasReport)
        {
            InitializeComponent();
            DataContext = scenarioGreenHouseGasReport;
            _scenarioGreenhouseGasReport = scenarioGreenHouseGasReport;
            SetPieChart();
        }

        private void SetPieChart()
        {
            PieChartHelper helper = new PieChartHelper();
            MemoryStream stream = new MemoryStream();
            helper.GetPieChart(stream, GetEmissions()); 

            // The helper leaves the stream at its end, so it is rewound before the chart is loaded;
            // the chart is then written again as PNG into a stream of its own.
            stream.Position = 0;
            Bitmap image = new Bitmap(stream);
            stream = new MemoryStream();
            image.Save(stream, ImageFormat.Png);
            stream.Position = 0;

            // StreamSource has to be set between BeginInit and EndInit; the PNG stream is left
            // open for the image to read.
            BitmapImage theImage = new BitmapImage();
            theImage.BeginInit();
            theImage.StreamSource = stream;
            theImage.EndInit();
            Image1.Source = theImage;
        }

        /// <summary>
        /// The keys become the slice labels. The N2O slice sums four fields, so excreta 1, effluent
        /// 2, fertiliser 3 and indirect 4 give a slice of 10.
        /// </summary>
        private Dictionary<String, Double> GetEmissions()
        {
            return new Dictionary<string, double>()
            {
                {"CO2 emissions",_scenarioGreenhouseGasReport.Emissions.Total},
                {"N2O emissions",_scenarioGreenhouseGasReport.N20EmissionsExcreta + _scenarioGreenhouseGasReport.N20EmissionsEffluent + _scenarioGreenhouseGasReport.N20EmissionsFert + _scenarioGreenhouseGasReport.N20EmissionsInDirect},
                {"Methane",_scenarioGreenhouseGasReport.MethaneTotal}               
            };
        }
    }
}
