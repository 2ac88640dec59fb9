/*
 * Declines every conversion between a prototype tab set and its tab control model. Both
 * CanContribute overloads return false and both Contribute methods have empty bodies, so this
 * contributor copies no properties in either direction.
 */
using System;
using System.ComponentModel;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Converter
{
    public class TabSetContributor : AbstractContributor<PrototypeTabSet, TabControl>
    {
        public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
        {
            return false;
        }

        public override void Contribute(Control destinationControl, IComponent sourceComponent)
        {
        }

        public override bool CanContribute(IComponent destinationComponent, Control sourceControl)
        {
            return false;
        }

        public override void Contribute(IComponent destinationComponent, Control sourceControl)
        {
        }
    }
}
