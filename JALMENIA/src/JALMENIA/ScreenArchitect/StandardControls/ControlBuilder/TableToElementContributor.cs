/*
 * Writes a TableControl onto a repository element by setting the Table stereotype and serializing
 * the control's Model into a child element named Model. Unlike the other standard contributors it
 * derives from AbstractControlToElementContributor directly, so the stereotype is set here. It
 * also owns an ElementSerializer built from the repository passed to its constructor.
 */
using System;
using System.Collections.Generic;
using AlviTec.EnterpriseArchitect.API.Models;
using AlviTec.EnterpriseArchitect.API.Repositories;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using ScreenArchitect.Store.Serializer;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
    public class TableToElementContributor : AbstractControlToElementContributor
    {
        /// <summary>
        /// Created once per contributor and reused for every table written.
        /// </summary>
        private readonly ElementSerializer _serializer;

        public TableToElementContributor(IElementRepository elementRepository)
        {
            if(elementRepository == null)
            {
                throw new ArgumentNullException("elementRepository");
            }
            _serializer = new ElementSerializer(elementRepository);
            _serializer.RegisterAssembly(GetType().Assembly);
        }

        public override bool CanContribute(JALMENIA.ScreenArchitect.PrototypeModel.Control sourceControl)
        {
            return sourceControl is TableControl;
        }

        public override void Contribute(Element destinationElement, JALMENIA.ScreenArchitect.PrototypeModel.Control sourceControl)
        {
            TableControl control = (TableControl)sourceControl;
            destinationElement.Stereotype = Stereotypes.Table;
            // With a null Model only the stereotype changes, and any existing Model child is left
            // as it was.
            if(control.Model != null)
            {
                SerializeModel(destinationElement, control);
            }
        }

        private void SerializeModel(Element destinationElement, TableControl control)
        {
            // An existing child named Model is reused, so contributing the same table twice
            // updates one child instead of adding a second.
            Element modelElement = TaggedValueUtils.ByName(destinationElement.Children, "Model");
            if(modelElement == null)
            {
                modelElement = new Element {Name = "Model", Type = "Class", Package = destinationElement.Package, Parent = destinationElement};
                if(destinationElement.Children == null)
                {
                    destinationElement.Children = new List<Element>();
                }
                destinationElement.Children.Add(modelElement);
            }
            _serializer.Serialize(modelElement, control.Model);
        }
    }
}
