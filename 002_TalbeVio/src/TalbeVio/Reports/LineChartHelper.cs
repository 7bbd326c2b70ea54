/*
 * Turns line-chart report data into a chart and into a WPF image. Each distinct series key becomes
 * one line: its runs are ordered newest year first and their points are joined end to end. Labels
 * show month names while x values are renumbered in order. GetLineChartImage renders that chart to
 * PNG, re-encodes it as JPEG in the same memory stream and loads it into a BitmapImage.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Media.Imaging;
using TalbeVio.Schema;
using System.Drawing.Imaging;

namespace TalbeVio.Reports
{
    public static class LineChartHelper
    {
        public static Chart GetLineChart(BlockLineChartReportType data)
        {
            var chart = new Chart();
            chart.Width = 600;
            chart.Height = 500;

            var chartArea = new ChartArea();
            chartArea.AxisY.Title = data.YAxisTitle;
            chartArea.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            chartArea.AxisY.MajorGrid.LineColor = Color.LightGray;
            chartArea.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            chartArea.AxisX.MajorGrid.LineColor = Color.LightGray;
            chartArea.AxisX.Minimum = 1;
            chart.ChartAreas.Add(chartArea);

            var legend = new Legend("legend");
            legend.TableStyle = LegendTableStyle.Auto;
            legend.Docking = Docking.Bottom;
            chart.Legends.Add(legend);

            foreach (var key in data.ListOfSeries.Select(a => a.Key).Distinct())
            {
                // The highest Year comes first, so its points are plotted first.
                var items = data.ListOfSeries.FindAll(a => a.Key == key).OrderByDescending(a => a.Year).ToList();
                // The newest run supplies the line colour and legend text for the whole key.
                var run = items.First();
                var newSeries = new Series() { Color = run.LineColor, ChartType = SeriesChartType.Line, MarkerSize = 5, MarkerStyle = MarkerStyle.Circle, BorderWidth = 2, LegendText = run.LegendText, Legend = "legend" };
                foreach (var line in items)
                {
                    foreach (var point in line.Points)
                    {
                        var yearOffset = (line.Year - 1) * 10;
                        // point.X must be a month number from 1 to 12; otherwise the DateTime
                        // constructor throws. "MMM" gives the short month name in the current
                        // culture.
                        var displayText = string.Format("{0:MMM}", new DateTime(1, (int)point.X, 1));
                        // The tooltip holds an HTML span for the units, and Name keeps the
                        // original month number.
                        var chartPoint = new DataPoint(((int)point.X) + yearOffset, point.Y) { ToolTip = string.Format("{0} <span class='units'>{1}</span>", point.Y.Round(2), data.YAxisTitle), Name = point.X.ToString(), AxisLabel = displayText };
                        newSeries.Points.Add(chartPoint);
                    }
                }
                // X values are replaced with 1..n in the order the points were added, so two
                // twelve-month runs plot at 1..24. AxisX.Minimum = 1 starts the axis at the first
                // point.
                var i = 1;
                foreach (var point in newSeries.Points)
                {
                    point.XValue = i++;
                }

                chart.Series.Add(newSeries);
            }
            return chart;
        }

        public static BitmapImage GetLineChartImage(BlockLineChartReportType data)
        {
            var chart = GetLineChart(data);

            var newStream = new MemoryStream();
            chart.SaveImage(newStream, ChartImageFormat.Png);
            // The position is rewound so Bitmap reads the PNG from its start.
            newStream.Position = 0;

            var bitmap = new Bitmap(newStream);
            // The JPEG is written from position 0 of the same stream, and the position is reset so
            // BitmapImage reads from the start.
            bitmap.Save(newStream, ImageFormat.Jpeg);
            newStream.Position = 0;

            var iS = new BitmapImage();
            iS.BeginInit();
            iS.StreamSource = newStream;
            iS.EndInit();
            return iS;
        }
    }
}
