/*
 * Stores a TreeControl on an element. It sets the Tree stereotype and, when the control has a
 * model, serializes that model into a child element named "Model", which is the child
 * ElementToTreeContributor reads back.
 */
using System;
using AlviTec.EnterpriseArchitect.API.Models;
using AlviTec.EnterpriseArchitect.API.Repositories;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using ScreenArchitect.Controls.Standard.Models.Tree;
using ScreenArchitect.Store.Serializer;
using ScreenArchitect.Controls.Standard.Models;
using JALMENIA.ScreenArchitect.StandardControls.ControlBuilder;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class TreeToElementContributor : AbstractControlToElementContributor
    {
        private readonly ElementSerializer _serializer;

        public TreeToElementContributor(IElementRepository elementRepository)
        {
            if (elementRepository == null) throw new ArgumentNullException("elementRepository");

            _serializer = new ElementSerializer(elementRepository);
            _serializer.RegisterAssembly(GetType().Assembly);
        }

        public override bool CanContribute(Control sourceControl)
        {
            return sourceControl is TreeControl;
        }

        public override void Contribute(Element destinationElement, Control sourceControl)
        {
            var control = (TreeControl)sourceControl;

            destinationElement.Stereotype = Stereotypes.Tree;

            // With a null model the stereotype is still written, and any existing Model child is
            // left as it was.
            if (control.Model != null)
            {
                SerializeModel(destinationElement, control);
            }
        }

        private void SerializeModel(Element destinationElement, TreeControl control)
        {
            // Because an existing Model child is reused, repeated saves overwrite one child
            // instead of adding a new one each time.
            var modelElement = TaggedValueUtils.ByName(destinationElement.Children, "Model");
            if (modelElement == null)
            {
                // no element yet exists, create one
                modelElement = new Element
                {
                    Name = "Model",
                    Package = destinationElement.Package,
                    Parent = destinationElement
                };

                // add the model as a child of the current element
                if (destinationElement.Children == null)
                {
                    // An element with no children yet may have a null list, so a list is created
                    // before the child is added.
                    destinationElement.Children = new System.Collections.Generic.List<Element>();
                }
                destinationElement.Children.Add(modelElement);
            }

            // Writes the model into the child, which by this point is attached to
            // destinationElement and shares its Package.
            _serializer.Serialize(modelElement, control.Model);
        }
    }
}
