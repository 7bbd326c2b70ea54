/*
 * Renders a pie chart of a label-to-value dictionary as a 350 by 350 PNG written into the given
 * stream, using the Windows Forms charting library. The chart area, legend and series are linked
 * by the names ChartArea1 and Legend1, so renaming one means changing the string that refers to
 * it. Slice labels are turned off and the legend, docked at the bottom, is the only key. The
 * stream is written to but neither closed nor rewound.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;

namespace TalbeVio.Reports
{
    class PieChartHelper
    {
        public void GetPieChart(System.IO.Stream outputStream, Dictionary<string, double> values)
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea ca = new ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend leg = new Legend();
            System.Windows.Forms.DataVisualization.Charting.Series ser = new Series();
            System.Windows.Forms.DataVisualization.Charting.Chart ch = new Chart();

            ca.Name = "ChartArea1";
            ch.ChartAreas.Add(ca);
            ch.Width = 350;
            ch.Height = 350;

            leg.Name = "Legend1";
            leg.Font = new Font("Trebuchet MS", 8.0f, System.Drawing.FontStyle.Regular);
            leg.IsEquallySpacedItems = true;
            leg.IsTextAutoFit = false;
            // Parsing the string gives Docking.Bottom.
            leg.Docking = (Docking)Enum.Parse(typeof(Docking), "Bottom");
            leg.Alignment = System.Drawing.StringAlignment.Center;
            ch.Legends.Add(leg);

            ch.Name = "chart1";
            ser.ChartArea = "ChartArea1";
            ser.ChartType = (SeriesChartType)Enum.Parse(typeof(SeriesChartType), "Pie");
            ser.Legend = "Legend1";
            ser.MarkerBorderColor = Color.Black;
            ser.Name = "Series1";
            ch.Series.Add(ser);

            // A Dictionary's Keys and Values enumerate in matching order, so each label stays
            // paired with its value.
            ch.Series[0].Points.DataBindXY(values.Keys, values.Values);
            ch.Series[0]["PieLabelStyle"] = "disabled";
            ch.Series[0].BorderColor = Color.Black;
            // The PNG is written at the stream's current position, and the caller still owns the
            // stream afterwards.
            ch.SaveImage(outputStream, ChartImageFormat.Png);
        }
    }
}
