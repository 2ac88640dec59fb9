/*
 * Writes a grid control back into a model element. It sets the stereotype to ScreenArchitect.Grid
 * and, when the grid has a model, serializes that model into a child element named Model. The
 * child is created on first save and reused on later saves. ElementToGridContributor reads the
 * same child back, and one ElementSerializer built from the repository serves every call.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using AlviTec.EnterpriseArchitect.API.Repositories;
using System;
using ScreenArchitect.Store.Serializer;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models.Grid;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class GridToElementContributor : AbstractControlToElementContributor
    {
        private readonly ElementSerializer _serializer;

        public GridToElementContributor(IElementRepository elementRepository)
        {
            if (elementRepository == null)
            {
                // Throws on a null repository, so the serializer is never built without one.
                throw new ArgumentNullException("elementRepository");
            }
            _serializer = new ElementSerializer(elementRepository);
            _serializer.RegisterAssembly(GetType().Assembly);
        }

        public override bool CanContribute(Control sourceControl)
        {
            // A type test, so subclasses of GridControl match as well.
            return sourceControl is GridControl;
        }

        public override void Contribute(Element destinationElement, Control sourceControl)
        {
            var grid = (GridControl)sourceControl;
            // The stereotype is written even when there is no model, so the element still matches
            // the grid contributors on reload.
            destinationElement.Stereotype = "ScreenArchitect.Grid";
            // A null Model writes nothing and leaves any existing Model child unchanged.
            if (grid.Model != null)
            {
                SerializeModel(destinationElement, grid);
            }
        }

        private void SerializeModel(Element destinationElement, GridControl control)
        {
            // Looks up an existing Model child first, so repeated saves overwrite the same child
            // instead of adding a second one.
            Element modelElement = destinationElement.Children.ByName("Model");
            if (modelElement == null)
            {
                // The new child shares its parent's package and points back to the parent through
                // Parent.
                modelElement = new Element
                {
                    Name = "Model",
                    Package = destinationElement.Package,
                    Parent = destinationElement
                };
                // Creates the children list on demand when the element has none yet.
                if (destinationElement.Children == null)
                {
                    destinationElement.Children = new System.Collections.Generic.List<Element>();
                }
                destinationElement.Children.Add(modelElement);
            }
            // Serializes the model into the child that was found or just created.
            _serializer.Serialize(modelElement, control.Model);
        }
    }
}
