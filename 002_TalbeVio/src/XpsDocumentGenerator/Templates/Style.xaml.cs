namespace XpsDocumentGenerator.Templates 
{
    public partial class Style 
    {
    }
}
