/*
 * Rebuilds a TreeControl from an element with the Tree stereotype. Activate creates an empty
 * control, and Contribute fills in its model by deserializing the element's child named "Model",
 * which is the child the tree-to-element contributor writes.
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
    public class ElementToTreeContributor : AbstractElementToControlContributor
    {
        private readonly ElementSerializer _serializer;

        public ElementToTreeContributor(IElementRepository elementRepository)
        {
            if (elementRepository == null) throw new ArgumentNullException("elementRepository");

            _serializer = new ElementSerializer(elementRepository);
            // Registers this contributor's assembly with the serializer before any Deserialize
            // call is made.
            _serializer.RegisterAssembly(GetType().Assembly);
        }

        public override bool CanContribute(Element sourceElement)
        {
            return sourceElement.Stereotype == Stereotypes.Tree;
        }

        public override void Contribute(Control destinationControl, Element sourceElement)
        {
            var element = TaggedValueUtils.ByName(sourceElement.Children, "Model");

            // Without a Model child, the control keeps the model it was activated with.
            if (element != null)
            {
                var model = (TreeModel)_serializer.Deserialize(element);
                // Links the node collection to the deserialized model before the model is handed
                // to the control.
                model.Nodes.SetModel(model);

                var control = (TreeControl)destinationControl;
                control.Model = model;
            }
        }

        public override bool CanActivate(Element sourceElement)
        {
            return sourceElement.Stereotype == Stereotypes.Tree; 
        }

        public override Control Activate(Element sourceElement)
        {
            return new TreeControl();
        }
    }
}
