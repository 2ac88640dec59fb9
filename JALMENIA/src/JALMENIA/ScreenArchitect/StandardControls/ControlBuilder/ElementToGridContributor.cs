/*
 * Rebuilds grid controls from model elements. Activate creates an empty GridControl, and
 * Contribute finds the child element named Model and deserializes it into a GridModel. The
 * ElementSerializer is built once from the repository and reused for every element.
 * GridToElementContributor writes that same Model child.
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
    public class ElementToGridContributor : AbstractElementToControlContributor
    {
        /// <summary>
        /// The serializer is bound to the repository given to the constructor and shared by every
        /// Contribute call.
        /// </summary>
        private readonly ElementSerializer _serializer;

        public ElementToGridContributor(IElementRepository elementRepository)
        {
            // Throws on a null repository, so the serializer is never built without one.
            if (elementRepository == null)
            {
                throw new ArgumentNullException("elementRepository");
            }
            _serializer = new ElementSerializer(elementRepository);
            // Registers the assembly that holds this class with the serializer before any
            // Deserialize call.
            _serializer.RegisterAssembly(GetType().Assembly);
        }

        public override bool CanContribute(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.Grid";
        }

        public override void Contribute(Control destinationControl, Element sourceElement)
        {
            // The grid model is stored in a child element named Model. If there is no such child,
            // the control keeps its current Model.
            Element modelElement = sourceElement.Children.ByName("Model");
            if (modelElement != null)
            {
                // The cast assumes the child deserializes to a GridModel. Any other type throws
                // InvalidCastException, and so does a destination that is not a GridControl.
                var model = (GridModel)_serializer.Deserialize(modelElement);
                var gridControl = (GridControl) destinationControl;
                gridControl.Model = model;
            }
        }

        public override bool CanActivate(Element sourceElement)
        {
            return sourceElement.Stereotype == "ScreenArchitect.Grid";
        }

        public override Control Activate(Element sourceElement)
        {
            return new GridControl();
        }
    }
}
