/*
 * Loads its layout and binds it to the given product footprint report by making that report the
 * DataContext.
 */
using Schema = TalbeVio.Schema;

namespace XpsDocumentGenerator.Templates
{
    /// <summary>
    /// Interaction logic for FarmFootprintProduct.xaml
    /// </summary>
    internal partial class FarmFootprintProduct
    {
        public FarmFootprintProduct(Schema.AnalysisGHGProductReportType reportType)
        {
            InitializeComponent();
            this.DataContext = reportType;
        }
        

    }
}
