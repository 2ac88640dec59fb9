/*
 * Rebuilds table controls from model elements. Activate creates an empty TableControl, and
 * Contribute deserializes the child element named Model into a TableModel. It uses a serializer
 * built once from the repository and reused for every element.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using AlviTec.EnterpriseArchitect.API.Repositories;
using ScreenArchitect.Store.Serializer;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class ElementToTableContributor : AbstractElementToControlContributor
    {
        /// <summary>
        /// A single serializer shared by every Contribute call on this instance.
        /// </summary>
        private readonly ElementSerializer _serializer;

        public ElementToTableContributor(IElementRepository elementRepository)
        {
            // The repository goes to ElementSerializer without a null check here, so
            // ElementSerializer's own handling decides what a null repository does.
            _serializer = new ElementSerializer(elementRepository);
            // Registers this class's assembly with the serializer before any Deserialize call.
            _serializer.RegisterAssembly(GetType().Assembly);
        }

        public override bool CanContribute(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.Table";
        }

        public override void Contribute(Control destinationControl, Element sourceElement)
        {
            // If there is no Model child, the control's model is left as it was.
            Element modelElement = sourceElement.Children.ByName("Model");
            if (modelElement != null)
            {
                // The cast assumes the child deserializes to a TableModel. Any other type throws,
                // as does a destination that is not a TableControl.
                var model = (TableModel)_serializer.Deserialize(modelElement);
                var tableControl = (TableControl)destinationControl;
                tableControl.Model = model;
            }
        }

        public override bool CanActivate(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.Table";
        }

        public override Control Activate(Element sourceElement)
        {
            return new TableControl();
        }
    }
}
