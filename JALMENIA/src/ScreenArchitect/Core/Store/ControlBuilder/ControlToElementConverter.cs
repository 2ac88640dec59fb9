/*
 * Copies a control tree into a tree of Elements. BuildElement runs the matching contributors, then
 * writes the screen, link and position data itself and stores the element's Guid on the control as
 * InternalKey. For a container it also syncs the element's children with the child controls before
 * recursing into each one. CreateElement is the entry point for a control that has no element yet.
 */
using System.Collections.Generic;
using System.Linq;
using AlviTec.EnterpriseArchitect.API.Models;
using AlviTec.EnterpriseArchitect.API.Repositories;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Serializer;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using Package = AlviTec.EnterpriseArchitect.API.Models.Package;
using StandardTaggedValueNames = JALMENIA.ScreenArchitect.EnterpriseArchitectStore.StandardTaggedValueNames;

namespace ScreenArchitect.Core.Store.ControlBuilder
{
    /// <summary>
    /// Writes a control and its children into an element tree. Every contributor that can
    /// contribute runs, in registration order; the common and information-flow contributors are
    /// registered first, the plugins add the type-specific ones.
    /// </summary>
    public class ControlToElementConverter : IControlToElementConverter
    {
        /// <summary>
        /// Run in list order; the list accepts the same contributor twice, and it then runs twice.
        /// </summary>
        private readonly List<AbstractControlToElementContributor> _contributors = new List<AbstractControlToElementContributor>();
        private readonly IElementRepository _elementRepository;
        private readonly ControlItemProvider _itemProvider = new ControlItemProvider();

        public ControlToElementConverter(IElementRepository elementRepository,
            CommonControlToElementContributor commonContributor,
            LinkableToInformationFlowConnectorContributor informationFlowContributor)
        {
            _elementRepository = elementRepository;
            RegisterContributor(commonContributor);
            RegisterContributor(informationFlowContributor);
        }

        public void RegisterContributor(AbstractControlToElementContributor contributor)
        {
            _contributors.Add(contributor);
        }

        public void UnregisterContributor(AbstractControlToElementContributor contributor)
        {
            // Removes only the first registration of the contributor; one that was never
            // registered is ignored.
            _contributors.Remove(contributor);
        }

        /// <summary>
        /// Child elements are matched to the controls by ArtifactId, then by name; the ones whose
        /// control is gone are deleted, elements without an ArtifactId (such as "Model") stay.
        /// </summary>
        public void BuildElement(Element destinationElement, Control sourceControl)
        {
            // Contributors run before the fixed writes below, so those writes replace their
            // TreePosition on every element, their Stereotype on screens and their Url tagged
            // value on linkables.
            foreach (var contributor in _contributors.Where(c => c.CanContribute(sourceControl)))
            {
                contributor.Contribute(destinationElement, sourceControl);
            }

            var screen = sourceControl as Screen;
            if (screen != null)
            {
                destinationElement.Stereotype = StandardStereotypes.Screen;
                destinationElement.WriteColorTaggedValue(StandardTaggedValueNames.BackColor, screen.BackColor);
            }
            var linkable = sourceControl as ILinkable;
            if (linkable != null)
            {
                destinationElement.WriteTaggedValue(StandardTaggedValueNames.Url, linkable.Link.Url);
            }
            destinationElement.TreePosition = sourceControl.SortOrder;
            // Links the control to this element through the element's Guid.
            sourceControl.InternalKey = destinationElement.Guid;

            var container = sourceControl as ContainerControl;
            if (container == null)
            {
                // Non-containers stop here, and their element's children are left untouched.
                return;
            }
            if (destinationElement.Children == null)
            {
                destinationElement.Children = new List<Element>();
            }
            // ToList takes a snapshot first, because removing from Children while the query still
            // enumerates it would throw.
            foreach (var orphan in destinationElement.Children.Where(e => _itemProvider.IsOrphan(container.Controls, e)).ToList())
            {
                destinationElement.Children.Remove(orphan);
                _elementRepository.Delete(orphan);
            }
            // A working copy of the remaining children; new elements are added to it as well, so a
            // later control in this loop can match one created earlier in it.
            var elements = destinationElement.Children.ToList();
            foreach (var control in container.Controls)
            {
                var element = _itemProvider.FindElementForItem(elements, control);
                if (element == null)
                {
                    // A control with no matching element gets a new child in the same package,
                    // named after the control, which the recursive call below then fills.
                    element = new Element {Name = control.Name, Package = destinationElement.Package, Parent = destinationElement};
                    destinationElement.Children.Add(element);
                    elements.Add(element);
                }
                // The recursion handles nested containers to any depth; each child's contributors
                // run before its own children are synced.
                BuildElement(element, control);
            }
        }

        /// <summary>
        /// The new element is saved before its children are built, so they can refer to it.
        /// </summary>
        public Element CreateElement(Package package, Control sourceControl)
        {
            var element = new Element {Name = sourceControl.Name, Package = package};
            _elementRepository.Save(element);
            BuildElement(element, sourceControl);
            return element;
        }
    }
}
