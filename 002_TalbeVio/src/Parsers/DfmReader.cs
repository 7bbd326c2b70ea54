/*
 * Parses indented form-description text into DfmDataNode entries and writes them back out. In this
 * text, blocks open with an "object" or "inherited" header and close with a matching "end".
 * ReadData splits the text into lines and hands them to ReadObjectProperties. That method cuts out
 * each nested block by finding the "end" line with the same indent, then feeds the block's inner
 * lines to ReadObjectProperty one entry at a time. Every entry lands in the flat Nodes list and
 * links to its owner only through Parent. WriteNodes rebuilds the nesting by scanning Nodes for
 * matching Parent and depth, and WriteNode emits the lines recursively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Linq.Expressions;
using System.IO;

namespace Parsers
{
    /// <summary>
    /// Carries one written node's class, name, value text and depth to NewItem handlers.
    /// </summary>
    class DfmEventArgs : EventArgs
    {
        public string PropertyClass;
        public string PropertyName;
        public string PropertyValue;
        public int IndentLevel;

        public DfmEventArgs(string _propertyClass, string _propertyName, string _propertyValue, int _indentLevel)
        {
            PropertyClass = _propertyClass;
            PropertyName = _propertyName;
            PropertyValue = _propertyValue;
            IndentLevel = _indentLevel;
        }
    }

    /// <summary>
    /// The tree exists only through Parent, so finding children means scanning a list.
    /// PropertyValue holds the node itself for object, inherited, items and item nodes, a
    /// List&lt;string&gt; for record and binary nodes, and the trimmed text after "=" otherwise.
    /// </summary>
    class DfmDataNode
    {
        public string PropertyName { get; set; }
        public string PropertyType { get; set; }
        public string PropertyClass { get; set; }
        public object PropertyValue { get; set; }
        public DfmDataNode Parent { get; set; }

        private string key;

        /// <summary>
        /// Builds the dotted path from the root down, e.g. "Form1.Panel1.Caption". It is cached on
        /// first read, so later changes to Parent or PropertyName are not reflected.
        /// </summary>
        public string Key
        {
            get
            {
                if (this.key == null)
                {
                    var s = this.PropertyName;
                    for (var parent = this.Parent; parent != null; parent = parent.Parent)
                    {
                        s = parent.PropertyName + "." + s;
                    }
                    this.key = s;
                }
                return this.key;
            }
        }

        private int? identLevel = null;

        /// <summary>
        /// Counts ancestors, so a root is 0 and its children are 1. Like Key, it is cached on first
        /// read. WriteNodes relies on it equalling the recursion depth.
        /// </summary>
        public int IdentLevel
        {
            get
            {
                if (!this.identLevel.HasValue)
                {
                    var identLevel = 0;
                    for (var parent = this.Parent; parent != null; parent = parent.Parent)
                        identLevel++;
                    this.identLevel = identLevel;
                }
                return this.identLevel.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Object nodes store themselves as PropertyValue, so this gives their event value text,
        /// e.g. "object::TForm1".
        /// </summary>
        public override string ToString()
        {
            if (this.PropertyClass != null)
                return this.PropertyType + "::" + this.PropertyClass;
            return this.PropertyType;
        }
    }

    class DfmParser
    {
        /// <summary>
        /// NewItem is raised only while writing. OnReadNode is raised once per node read, and
        /// OnReadNodeCount once before parsing starts.
        /// </summary>
        public event EventHandler<DfmEventArgs> NewItem;
        public event EventHandler OnReadNode;
        public event EventHandler OnReadNodeCount;

        #region Properties

        public string FileName { get; private set; }
        /// <summary>
        /// Set by ReadData to the number of lines that contain none of the block keywords.
        /// </summary>
        public long NodeCount { get; private set; }
        public List<DfmDataNode> Nodes { get; private set; }

        public string StringData { get; private set; }

        #endregion

        public DfmParser(string fileName)
        {
            // Empty handlers let ReadData and ReadObjectProperty raise these events without a null
            // check.
            this.OnReadNode += (a, b) => { /* Do Nothing */ };
            this.OnReadNodeCount += (a, b) => { /* Do Nothing */ };
            this.FileName = fileName;
            this.Nodes = new List<DfmDataNode>();
        }

        #region ReadData Region (private methods)

        /// <summary>
        /// Parses the text held in FileName itself, one element per line. Nodes is not cleared, so
        /// a second call appends another tree.
        /// </summary>
        public void ReadData()
        {           
            //be prepared to parse strings
            using (var strReader = new StringReader(this.FileName))
            {
                var fileContent = new List<string>();
                string line=null;
                while ((line = strReader.ReadLine()) != null)
                    fileContent.Add(line);
                // Example: for 10 lines where 3 contain "object", "item", "inherited" or " = <",
                // NodeCount ends as 7. Since "item" also matches "items", such lines are excluded
                // too.
                this.NodeCount = fileContent.Count(s => s.Contains("object")
                    || s.Contains("inherited") || s.Contains("item") || s.Contains(" = <"));

                this.NodeCount = fileContent.Count - this.NodeCount;
                this.OnReadNodeCount(this, EventArgs.Empty);

                // The first line must be the root header, and the last line its "end". The root is
                // the only node added here; all others are added in ReadObjectProperty.
                var first = this.ReadObjectProperties(fileContent, null);
                this.Nodes.Add(first);
            }
        }

        /// <summary>
        /// Builds either a named list node (a header such as "Columns = &lt;") or one numbered
        /// "item" entry, then reads its inner lines.
        /// </summary>
        DfmDataNode ReadItemsProperties(List<string> objectData, DfmDataNode parent)
        {
            var node = new DfmDataNode();

            var headerLine = objectData.ElementAt(0);
            int indexOfEquals = headerLine.IndexOf("=");

            if (indexOfEquals > -1)
            {
                // Expects a space before "=": "Columns = <" gives "Columns".
                node.PropertyName = headerLine.Substring(0, indexOfEquals - 1).Trim();
                node.PropertyType = "items";
                // Restarts numbering for each named list. The counter is static and shared, so
                // after an inner list of 3 items, the outer list's next item is "item4".
                ItemCounter.Reset();
            }
            else
            {
                node.PropertyName = "item" + ItemCounter.NextValue;
                node.PropertyType = "item";
            }
            node.PropertyValue = node;
            node.Parent = parent;

            int index = 0, len = objectData.Count() - 2; //ignore first and last tags
            while (index < len)
                index = ReadObjectProperty(index, objectData, node);
            return node;
        }

        /// <summary>
        /// Parses a header such as "object Form1: TForm1" into name "Form1" and class "TForm1",
        /// then reads the block's inner lines.
        /// </summary>
        DfmDataNode ReadObjectProperties(List<string> objectData, DfmDataNode parent)
        {
			string objectStr = "object";
			string inheritedStr = "inherited";
            var node = new DfmDataNode();

            var headerLine = objectData.ElementAt(0);
			int indexOfObject = headerLine.IndexOf(objectStr) + objectStr.Length;
			node.PropertyType = objectStr; // "object"
			// When "object" is absent, IndexOf returns -1 and -1 + 6 equals Length - 1, which is
			// how an "inherited" header is detected.
			if (indexOfObject == objectStr.Length - 1)
			{
				indexOfObject = headerLine.IndexOf(inheritedStr) + inheritedStr.Length;
				node.PropertyType = inheritedStr; // "inherited"
			}
			int indexOfColon = headerLine.IndexOf(":");
			// Without a colon, the name becomes empty and the whole rest of the line becomes the
			// class.
			indexOfColon = (indexOfColon > -1) ? indexOfColon : (indexOfObject + 1);
			node.Parent = parent;
			// For "object Form1: TForm1": indexOfObject is 6 and the colon is at 12. Substring(7,
			// 5) gives "Form1", and Substring(13, 7) trims to "TForm1".
			node.PropertyName = headerLine.Substring(indexOfObject + 1, indexOfColon - indexOfObject - 1).Trim();
			node.PropertyClass = headerLine.Substring(indexOfColon + 1, headerLine.Length - indexOfColon - 1).Trim();
			node.PropertyValue = node;

			int index = 0, len = objectData.Count() - 2; //ignore first and last tags
			while (index < len) 
				index = ReadObjectProperty(index, objectData, node);
			return node;
        }

        /// <summary>
        /// startIndex is the index of the last line already consumed. The return value is the index
        /// of the last line this entry used, which the caller passes back in for the next entry.
        /// </summary>
        int ReadObjectProperty(int startIndex, List<string> objectData, DfmDataNode parent)
        {
            startIndex++;
            string line = objectData.ElementAt(startIndex);
            int endOfSubObject = startIndex;
            DfmDataNode node = null;

            // Only a line that is exactly "item" after trimming opens an item block.
            if (line.Trim() == "item") //test if the start tag is an html object
            {
                var indent = line.Substring(0, line.IndexOf("item"));
                // Matching the whole line, indent included, skips deeper "end" lines that belong
                // to nested blocks.
                endOfSubObject = objectData.IndexOf(indent + "end", startIndex);
				if (endOfSubObject == -1)
				{
					// The last item of a list closes with "end>", because WriteNode appends ">" to
					// it.
					endOfSubObject = objectData.IndexOf(indent + "end>", startIndex);
				}
                node = this.ReadItemsProperties(objectData.GetRange(startIndex, endOfSubObject - startIndex + 1), parent); //recursive call        
            }
            else if (line.TrimStart().StartsWith("inherited "))
            {
                var indent = line.Substring(0, line.IndexOf("inherited"));
                endOfSubObject = objectData.IndexOf(indent + "end", startIndex);
                node = this.ReadObjectProperties(objectData.GetRange(startIndex, endOfSubObject - startIndex + 1), parent); //recursive call        
            }
            else if (line.TrimStart().StartsWith("object "))
            {
                var indent = line.Substring(0, line.IndexOf("object"));
                endOfSubObject = objectData.IndexOf(indent + "end", startIndex);
                node = this.ReadObjectProperties(objectData.GetRange(startIndex, endOfSubObject - startIndex + 1), parent); //recursive call        
            }
            else
            {
                int indexOfEquals = line.IndexOf("=");
                node = new DfmDataNode();
                // Expects the " = " spacing: "Caption = 'OK'" gives name "Caption".
                node.PropertyName = line.Substring(0, indexOfEquals - 1).Trim();
                node.Parent = parent;

                bool allowed = !line.StartsWith("'") && !line.StartsWith("#");
                // Each of these three endings opens a multi-line value, closed by ")", "}" or ">"
                // in turn.
                bool startsAtNewLine = line.EndsWith("= (");
                bool isBinaryData = line.EndsWith("= {");
                bool startsAtAnotherLine = line.EndsWith("= <");

                if (allowed && (startsAtNewLine || isBinaryData || startsAtAnotherLine))
                {
                    const string recordEnd = ")", binaryEnd = "}", listEnd = ">";
                    string endTerm = recordEnd;
                    if (isBinaryData)
                    {
                        endTerm = binaryEnd;
                    }
                    if (startsAtAnotherLine)
                    {
                        endTerm = listEnd;
                    }
                    // Finds the first line from here on that ends with the closing mark. Lines
                    // ending in "<>" are excluded so an empty list inside does not close this one.
                    endOfSubObject = objectData.IndexOf(objectData.Skip(startIndex).First(o => o.EndsWith(endTerm) && !o.EndsWith("<>")), startIndex);

                    // Records and binary data keep their opening mark plus the raw following lines
                    // through the closing one, original indentation included. Lists are parsed
                    // again as item nodes.
                    if (startsAtNewLine || isBinaryData)
                    {
                        node.PropertyValue = new List<string>();
                        if (startsAtNewLine)
                        {
                            node.PropertyType = "record";
                            ((List<string>)node.PropertyValue).Add("(");
                        }
                        else
                        {
                            node.PropertyType = "binary";
                            ((List<string>)node.PropertyValue).Add("{");
                        }
                        ((List<string>)node.PropertyValue).AddRange(objectData.GetRange(startIndex + 1, endOfSubObject - startIndex));
                    }
                    else
                        node = this.ReadItemsProperties(objectData.GetRange(startIndex, endOfSubObject - startIndex + 2), parent);

                }
                else
                {
                    // A one-line value such as "Caption = <>" lands here, because it does not end
                    // with "= <".
                    node.PropertyValue = line.Substring(indexOfEquals + 1, line.Length - indexOfEquals - 1).Trim();
                    // Any quote or "#" anywhere on the line makes the value a string.
                    if (line.Contains("'") || line.Contains("#"))
                    {
                        node.PropertyType = "string";
                    }
                    else
                    {
                        string[] digits = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
                        string value = node.PropertyValue.ToString();
                        // Classification looks only at the last character: "12" and "0.5" count as
                        // numbers, while "alClient" falls through to unknown.
                        string lastCharacter = value.Substring(value.Length - 1, 1);

                        if (digits.Contains(lastCharacter))
                        {
                            node.PropertyType = "number";
                        }
                        else if (value == "True" || value == "False")
                        {
                            node.PropertyType = "boolean";
                        }
                        else
                        {
                            node.PropertyType = "unknown";
                        }
                    }
                }
            }
            // Nested objects and lists add their children before returning, so children precede
            // their parent in Nodes.
            this.Nodes.Add(node);
            this.OnReadNode(this, EventArgs.Empty);
            return endOfSubObject;
        }

        #endregion

        /// <summary>
        /// Static, so one count is shared by every parser instance and every list level.
        /// </summary>
        private static class ItemCounter
        {
            private static int current = 0;

            internal static int NextValue
            {
                get
                {
                    return ++current;
                }
            }

            internal static void Reset()
            {
                ItemCounter.current = 0;
            }
        }


        #region WriteData Region (private methods)

        /// <summary>
        /// Writes to the path in FileName in UTF-16 (Encoding.Unicode), one element per line.
        /// </summary>
        public void SaveFile()
        {
            var content = new List<string>();
            this.WriteNodes(content, 0, null); //recursive call
            var contentAsArray = content.ToArray();
            System.IO.File.WriteAllLines(this.FileName, contentAsArray, Encoding.Unicode);
        }

        public void SaveFile(string fileName)
        {
            var content = new List<string>();
            this.WriteNodes(content, 0, null); //recursive call
            var contentAsArray = content.ToArray();
            System.IO.File.WriteAllLines(fileName, contentAsArray, Encoding.Unicode);
        }

        /// <summary>
        /// Walks the tree only to raise NewItem for object and value nodes; the produced lines are
        /// discarded.
        /// </summary>
        public void DoWriteNodes()
        {
            var content = new List<string>();
            this.WriteNodes(content, 0, null); //recursive call
        }

        /// <summary>
        /// Writes a node as spaced string
        /// </summary>
        /// <param name="node">The node to write</param>
        /// <param name="fileContent">The container to write the stringdata to.</param>
        /// <param name="identLevel">For Ident spacing: each level represents two spaces</param>
        private void WriteNode(DfmDataNode node, List<string> fileContent, int identLevel)
        {
            // Two spaces per level: level 2 gives four leading spaces.
            int identCount = identLevel * 2;
            const string space = " ", equalsSeparator = " = ", colonSeparator = ": ", listOpen = "<", listClose = ">", endKeyword = "end";
            string spaces = string.Empty;
            for (int index = 0; index < identCount; index++)
            {
                spaces += space; //identations
            }

            switch (node.PropertyType)
            {
                case "object":
                case "inherited":
					fileContent.Add(spaces + node.PropertyType + space + node.PropertyName + colonSeparator + node.PropertyClass);
                    if (this.NewItem != null)
                    {
                        var eventArgs = new DfmEventArgs(node.PropertyClass, node.PropertyName, node.PropertyValue.ToString(), node.IdentLevel);
                        this.NewItem(this, eventArgs);
                    }
                    // The pre-increment writes children one level deeper than this node.
                    this.WriteNodes(fileContent, ++identLevel, node);
                    fileContent.Add(spaces + endKeyword);
                    break;
                case "items":
                    fileContent.Add(spaces + node.PropertyName + equalsSeparator + listOpen);
                    this.WriteNodes(fileContent, ++identLevel, node);
                    // Appends ">" to the last line written, turning the final "end" into "end>".
                    // An empty list's header becomes "Name = <>".
                    fileContent[fileContent.Count - 1] = fileContent[fileContent.Count - 1] + listClose; //set the tagstring at right position
                    break;
                case "item":
                    fileContent.Add(spaces + node.PropertyType);
                    this.WriteNodes(fileContent, ++identLevel, node);
                    fileContent.Add(spaces + endKeyword);
                    break;
                case "record":
                case "binary":
                    var propertyValue = node.PropertyValue as List<string>;
                    // The first element is the opening mark, so this writes "Name = (" or "Name =
                    // {". The stored lines after it are written as they were read.
                    fileContent.Add(spaces + node.PropertyName + equalsSeparator + propertyValue[0]);
                    // The lambda always returns true, so All visits and adds every remaining line.
                    propertyValue.Skip(1).All(s => { fileContent.Add(s); return true; });
                    break;
                case "string":
                case "number":
                case "boolean":
                case "unknown":
                    fileContent.Add(spaces + node.PropertyName + equalsSeparator + node.PropertyValue);
                    if (this.NewItem != null)
                    {
                        var eventArgs = new DfmEventArgs(node.PropertyClass, node.PropertyName, node.PropertyValue.ToString(), node.IdentLevel);
                        this.NewItem(this, eventArgs);
                    }
                    break;
                default:
                    break;//Do nothing 
            }
        }

        /// <summary>
        /// Scans all of Nodes on each call and keeps the entries whose Parent and depth match,
        /// preserving their list order.
        /// </summary>
        private void WriteNodes(List<string> fileContent, int identLevel, DfmDataNode parentNode)
        {
            foreach (var node in this.Nodes)
            {
                if (node.Parent == parentNode && node.IdentLevel == identLevel)
                    this.WriteNode(node, fileContent, identLevel); //recursive call
            }
        }

        #endregion
    }
}
