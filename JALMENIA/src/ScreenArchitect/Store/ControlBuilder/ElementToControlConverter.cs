/*
 * Turns an element and its descendants into a control tree. Screen elements get a Screen directly,
 * and any other element is created by the first registered contributor that can activate it. Every
 * contributor that accepts the element then fills the control, and a link and key are set on it.
 * Container controls then recurse over their children in tree order.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace ScreenArchitect.Store.ControlBuilder
{
    /// <summary>
    /// Builds a control tree from an element tree: the first contributor that can activate an
    /// element creates its control (a screen element becomes a Screen), then every contributor
    /// that can contribute fills it. Child elements no contributor activates (such as "Model")
    /// are not controls and are skipped.
    /// </summary>
    public class ElementToControlConverter : IElementToControlConverter
    {
        /// <summary>
        /// Order matters. The earliest contributor that can activate wins, and contributions run in
        /// registration order, so a later one can overwrite what an earlier one set.
        /// </summary>
        private readonly List<AbstractElementToControlContributor> _contributors = new List<AbstractElementToControlContributor>();

        public ElementToControlConverter(CommonElementToControlContributor commonContributor)
        {
            RegisterContributor(commonContributor);
        }

        public void RegisterContributor(AbstractElementToControlContributor contributor)
        {
            _contributors.Add(contributor);
        }

        public void UnregisterContributor(AbstractElementToControlContributor contributor)
        {
            _contributors.Remove(contributor);
        }

        public Control Convert(Element sourceElement)
        {
            Control control;
            if (StandardStereotypes.IsScreen(sourceElement.Stereotype))
            {
                control = new Screen {BackColor = sourceElement.ReadColorTaggedValue(StandardTaggedValueNames.BackColor, Color.White)};
            }
            else
            {
                var activator = _contributors.FirstOrDefault(c => c.CanActivate(sourceElement));
                if (activator == null)
                {
                    // Only reachable for the element passed in by an outside caller. Children are
                    // filtered before recursing, so no child reaches this throw.
                    throw new ControlBuilderException("No contributor can create a control for element {0} with stereotype {1}", sourceElement.Name, sourceElement.Stereotype);
                }
                control = activator.Activate(sourceElement);
            }

            // The activating contributor is included here as well; creation and filling are
            // separate steps.
            foreach (var contributor in _contributors.Where(c => c.CanContribute(sourceElement)))
            {
                contributor.Contribute(control, sourceElement);
            }
            var linkable = control as ILinkable;
            if (linkable != null)
            {
                // The Url tagged value becomes the link, or an empty string when the tag is
                // absent.
                linkable.Link = new Link(sourceElement.ReadTaggedValue(StandardTaggedValueNames.Url, ""));
            }
            control.InternalKey = sourceElement.Guid;

            var container = control as ContainerControl;
            if (container != null && sourceElement.Children != null)
            {
                // A missing TreePosition sorts as 0, so positions null, 2, 1 give the order null,
                // 1, 2. OrderBy is stable, so ties keep their original child order.
                foreach (var child in sourceElement.Children.OrderBy(e => e.TreePosition ?? 0))
                {
                    // A child only becomes a control when some contributor can activate it; a
                    // screen child is also skipped unless one can.
                    if (_contributors.Any(c => c.CanActivate(child)))
                    {
                        container.Controls.Add(Convert(child));
                    }
                }
            }
            return control;
        }
    }
}
