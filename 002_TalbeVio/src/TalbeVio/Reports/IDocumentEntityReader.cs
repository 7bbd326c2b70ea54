/*
 * Contract for a reader that parses an entity string, exposes nodes, finds entities by node name,
 * and picks an extension from supported ones or a default.
 */
using System.Collections.Generic;

namespace TalbeVio.Reports
{
    internal interface IDocumentEntityReader
    {
        List<DocumentEntityNode> Nodes { get; }

        DocumentEntityNode GetEntity(string nameOfNode);
        int IsEntitySpecified(string nameOfNode);

        bool Parse(string entity);

        string GetExtension(string[] listofSupported, string defaultExtension);
    }
}
