/*
 * Assembles an in-memory element tree from flat lists: each element is indexed by Id and linked
 * into its parent's Children, then tags are reattached to the indexed elements. Order matters:
 * root first, then parents before children, then tags.
 */
using System.Collections.Generic;
using System.Linq;

namespace AlviTec.EnterpriseArchitect.API.Models
{
    public class ElementsBag
    {
        private readonly Dictionary<int, Element> _elementsById = new Dictionary<int, Element>();
        private Element _root;

        public Element Root
        {
            get
            {
                return _root;
            }
        }

        public void SetRoot(Element root)
        {
            // Unlike AddElement, this keeps the root's existing Children and Tags lists, so those
            // lists must already exist before children or tags attach to the root.
            _root = root;
            _elementsById.Add(root.Id, root);
        }

        public void AddElements(IEnumerable<Element> elements)
        {
            foreach (var element in elements)
            {
                AddElement(element);
            }
        }

        public void AddElement(Element element)
        {
            // Resetting both lists means an element added after its own children drops them; a
            // duplicate Id makes Dictionary.Add throw.
            element.Children = new List<Element>();
            element.Tags = new List<Tag>();
            _elementsById.Add(element.Id, element);
            if (element.Parent != null)
            {
                if (!element.Parent.Children.Any(child => child.Id == element.Id))
                {
                    element.Parent.Children.Add(element);
                }
            }
        }

        public void AddTags(IEnumerable<Tag> tags)
        {
            foreach (var tag in tags)
            {
                AddTag(tag);
            }
        }

        public void AddTag(Tag tag)
        {
            int elementId = tag.Element.Id;
            // Throws KeyNotFoundException when the tag's element was never added; otherwise the
            // tag is repointed to the indexed instance.
            Element element = _elementsById[elementId];
            tag.Element = element;
            element.Tags.Add(tag);
        }
    }
}
