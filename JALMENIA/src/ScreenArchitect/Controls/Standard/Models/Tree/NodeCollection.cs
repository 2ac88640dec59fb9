/*
 * Holds a tree's top-level nodes and turns the whole tree into XML and back: each Contents element
 * lists Node elements, whose attributes carry id, expanded flag, image index, link URL and text,
 * with a nonempty child list nested as another Contents. Reading clears the list, parses nodes
 * lazily, then sets parent links, while SetModel and DeepClone walk or copy the same hierarchy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ScreenArchitect.Controls.Standard.Models.Tree
{
    using Link = JALMENIA.ScreenArchitect.PrototypeModel.Link;

    [Serializable]
    public class NodeCollection : List<Node>, IXmlSerializable
    {
        /// <summary>
        /// Each top-level node is cloned with the given owner and parent, so cloning a whole model
        /// passes the new model and null.
        /// </summary>
        public NodeCollection DeepClone(TreeModel owner, Node parent)
        {
            var result = new NodeCollection();
            result.AddRange(this.Select(node => node.DeepClone(owner, parent)));
            return result;
        }

        public void SetModel(TreeModel model)
        {
            foreach (var node in this)
            {
                SetModel(model, node);
            }
        }

        /// <summary>
        /// Recurses depth-first so every descendant, not only top-level nodes, points to the same
        /// model.
        /// </summary>
        private static void SetModel(TreeModel model, Node node)
        {
            node.TreeModel = model;

            foreach (var child in node.Children)
            {
                SetModel(model, child);
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ReadXml(XmlReader reader)
        {
            // Clearing first means input without the expected Value and Contents start leaves the
            // collection empty rather than holding old nodes.
            this.Clear();

            var content = reader.MoveToContent();
            // Read steps from the Value element to the next node, which must be Contents for any
            // nodes to load.
            if (content == XmlNodeType.Element && reader.LocalName == "Value" && reader.Read()
                && reader.LocalName == "Contents")
            {
                // Reparent sets Parent on every descendant of each yielded node; the top-level
                // nodes get no parent here.
                this.AddRange(this.ReadNodesFromXml(reader).Select(node => Reparent(node)));
            }
        }

        /// <summary>
        /// Assign parent parameter to all descendants of the parent parameter
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        private static Node Reparent(Node parent)
        {
            foreach (var child in parent.Children)
            {
                child.Parent = parent;

                Reparent(child);
            }

            return parent;
        }

        private IEnumerable<Node> ReadNodesFromXml(XmlReader reader)
        {
            // Ends at the first ReadFromXml that finds no further Node; nodes are parsed only as
            // the caller enumerates.
            while (true)
            {
                var node = this.ReadFromXml(reader);
                if (node == null)
                {
                    break;
                }

                yield return node;
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            this.WriteToXml(writer, this);
        }

        #endregion

        private void WriteToXml(XmlWriter writer, IEnumerable<Node> nodes)
        {
            writer.WriteStartElement("Contents");

            foreach (var node in nodes)
            {
                this.WriteToXml(writer, node);
            }

            writer.WriteEndElement();
        }

        private Node ReadFromXml(XmlReader reader)
        {
            Node result = null;
            // Leaves the reader on the next Node start tag so its attributes can be read; Id,
            // Expanded and ImageIndex must be present and parseable, or construction or parsing
            // throws.
            if (reader.ReadToFollowing("Node"))
            {
                result = new Node();
                result.Id = new Guid(reader["Id"]);
                result.Expanded = bool.Parse(reader["Expanded"]);
                result.ImageIndex = int.Parse(reader["ImageIndex"]);

                try
                {
                    result.Link = new Link(reader["Link"]);
                }
                catch (NullReferenceException)
                {
                    // if no data, use new instance
                    result.Link = new Link();
                }

                result.Text = reader["Text"];

                // The subtree reader is bounded by this Node, so the child search cannot reach
                // siblings, and disposing it moves the outer reader past this element.
                using (var subtree = reader.ReadSubtree())
                {
                    if (subtree.ReadToFollowing("Contents"))
                    {
                        result.Children.AddRange(this.ReadNodesFromXml(subtree));
                    }
                }
            }

            return result;
        }

        private void WriteToXml(XmlWriter writer, Node node)
        {
            writer.WriteStartElement("Node");
            writer.WriteAttributeString("Id", node.Id.ToString());
            writer.WriteAttributeString("Expanded", node.Expanded.ToString());
            writer.WriteAttributeString("ImageIndex", node.ImageIndex.ToString());
            // A null link or URL is written as an empty attribute.
            var link = node.Link != null ? node.Link.Url ?? "" : "";
            writer.WriteAttributeString("Link", link);
            writer.WriteAttributeString("Text", node.Text);

            // Leaf nodes get no Contents, so on reading their Children stay empty.
            if (node.Children.Count > 0)
            {
                this.WriteToXml(writer, node.Children);
            }

            writer.WriteEndElement();
        }
    }
}
