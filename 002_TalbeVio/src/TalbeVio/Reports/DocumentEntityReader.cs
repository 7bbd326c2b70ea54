using System;
using System.Collections.Generic;
using System.Linq;

namespace TalbeVio.Reports
{
    /// <summary>
    /// A reader model that holds the entity information in a string and is converted to a list.
    /// </summary>
    internal class DocumentEntityReader : IDocumentEntityReader
    {
        /// <summary>
        /// Holds all the nodes to be specified in the report.
        /// </summary>
        public List<DocumentEntityNode> Nodes
        {
            get { return _nodes; }
        }

        private List<DocumentEntityNode> _nodes = new List<DocumentEntityNode>();

        public DocumentEntityReader()
        {
        }

        /// <summary>
        /// Gets the extension from the list of entities.
        /// </summary>
        /// <param name="listOfExtensions">The collection of extensions to compare to.</param>
        /// <param name="defaultExtension">The default extension to use.</param>
        /// <returns>The name of the last node if it is a known extension, otherwise the default extension.</returns>
        public string GetExtension(string[] listOfExtensions, string defaultExtension)
        {
            string ext = defaultExtension;
            if (Nodes.Count() > 0)
            {
                var n = Nodes.Last();
                // Contains here uses the default comparer, so unlike GetEntity this match is
                // case-sensitive.
                if (n != null && (listOfExtensions.Contains(n.Name)))
                {
                    return n.Name;
                }
            }
            return ext;
        }

        /// <summary>
        /// Gets the Node from its unique name.
        /// </summary>
        /// <param name="nameOfNode">The Node to find</param>
        /// <returns>The DocumentEntityNode</returns>
        public DocumentEntityNode GetEntity(string nameOfNode)
        {
            // Names match regardless of case. SingleOrDefault throws if two parsed nodes share a
            // name that differs only in case.
            return Nodes.SingleOrDefault(p => p.Name.Equals(nameOfNode, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Determines whether an entity item was specified in the overall string.
        /// </summary>
        /// <param name="nameOfNode">The specific item to find.</param>
        /// <returns>The ID of the node, or -1 if it was not specified.</returns>
        public int IsEntitySpecified(string nameOfNode)
        {
            DocumentEntityNode e = GetEntity(nameOfNode);
            if (e != null)
            {
                // A name followed by 0 or a negative number returns that number, so -1 does not
                // always mean the name was absent.
                return e.ID;
            }
            return -1;
        }

        /// <summary>
        /// Returns whether or not this object was successful in creating nodes for indexers.
        /// </summary>
        /// <param name="entity">A document entity</param>
        /// <returns>True or False</returns>
        public bool Parse(string entity)
        {
            this.ParseEntity(entity);
            return Nodes.Any();
        }

        /// <summary>
        /// Does the process of parsing.
        /// </summary>
        /// <param name="entity">The string</param>
        protected virtual void ParseEntity(string entity)
        {
            // A null entity throws here. Nodes are appended, never cleared, so a second Parse call
            // adds to the nodes of the first.
            string[] entities = entity.Split(".".ToCharArray());
            int len = entities.Length;
            string temp = string.Empty;

            // Example: "Invoice.12.Lines.pdf" gives Invoice with ID 12, then Lines and pdf with ID
            // -1.
            for (int i = 0; i < len; i++)
            {
                var n = new DocumentEntityNode();
                temp = entities[i];
                // A numeric segment that does not follow a name, such as the first one in
                // "5.Invoice" or the "2" in "a.1.2", only sets the ID of a node that is then
                // dropped for having no name.
                if (this.ToInt32(temp, n) == false)
                {
                    n.Name = temp;
                    // This walks forward past empty segments, so "a..7" still gives a the ID 7. It
                    // stops at the first non-empty segment and consumes that segment only if it is
                    // a number.
                    for (int j = i + 1; j < len || n.ID > 0; j++)
                    {
                        var s = this.Peek(j, entities);
                        if (!string.IsNullOrEmpty(s))
                        {
                            if (this.ToInt32(s, n) == false)
                            {
                                break;
                            }
                            // This skips the number so that it is not read again as a separate
                            // entity.
                            i++;
                            break;
                        }
                        // An empty segment from ".." is skipped so that it does not become a node.
                        i++;
                    }
                }
                if (!string.IsNullOrEmpty(n.Name))
                {
                    Nodes.Add(n);
                }
            }
        }

        /// <summary>
        /// Gets the entry at the given position of the set of entities.
        /// </summary>
        /// <param name="index">The position of the entry.</param>
        /// <param name="listOfNodes">The set of nodes to read from.</param>
        /// <returns>The entry, or an empty string if the position is past the end.</returns>
        private string Peek(int index, string[] listOfNodes)
        {
            if (index < listOfNodes.Count())
            {
                return listOfNodes[index];
            }
            return string.Empty;
        }

        /// <summary>
        /// See if it's an int32.
        /// </summary>
        /// <param name="input">The input to check.</param>
        /// <param name="node">The DocumentEntityNode to assign the id to.</param>
        /// <returns>True or False</returns>
        private bool ToInt32(string input, DocumentEntityNode node)
        {
            int res = 0;
            bool cres = false;
            if (cres = int.TryParse(input, out res))
            {
                node.ID = res;
            }
            return cres;
        }
    }

    internal class DocumentEntityNode
    {
        public int ID
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public string Name
        {
            get { return this._nodeValue; }
            set { this._nodeValue = value; }
        }

        /// <summary>
        /// -1 is the ID of a name that has no number after it.
        /// </summary>
        private int _id = -1;
        private string _nodeValue = string.Empty;
    }
}
