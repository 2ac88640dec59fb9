/*
 * Converts combo boxes between PrototypeComboBox and ComboBoxControl, moving the item list and the
 * selected item in both directions. The component-to-model direction marshals its work onto the
 * component's UI thread. The model-to-component direction sets the component directly.
 */
using System;
using System.ComponentModel;
using ScreenArchitect.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Converter
{
  public class ComboBoxContributor : AbstractContributor<PrototypeComboBox, ComboBoxControl>
  {
      public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
      {
          return (destinationControl is ComboBoxControl) && (sourceComponent is PrototypeComboBox);
      }

      public override void Contribute(Control destinationControl, IComponent sourceComponent)
      {
          PrototypeComboBox source = (PrototypeComboBox)sourceComponent;
          // The reads and writes are wrapped together so they run as one unit on whichever thread
          // executes the action.
          Action action = () =>
                              {
                                  ((ComboBoxControl)destinationControl).Items = source.ListItems;
                                  ((ComboBoxControl)destinationControl).SelectedItem = source.SelectedItem;
                              };
          // Windows Forms controls may only be touched on the thread that created them. Invoke
          // runs the action there and blocks until it finishes.
          if (source.InvokeRequired)
          {
              source.Invoke(action);
          }
          else
          {
              action();
          }
      }

      public override bool CanContribute(IComponent destinationComponent, Control sourceControl)
      {
          return (destinationComponent is PrototypeComboBox) && (sourceControl is ComboBoxControl);
      }

      public override void Contribute(IComponent destinationComponent, Control sourceControl)
      {
          ((PrototypeComboBox)destinationComponent).ListItems = ((ComboBoxControl)sourceControl).Items;
          ((PrototypeComboBox)destinationComponent).SelectedItem = ((ComboBoxControl)sourceControl).SelectedItem;
      }

      public override IComponent Activate(ActivatorDelegate activator, Control control)
      {
          // Only casts the base result, so any other component type returned by the activator
          // throws InvalidCastException.
          return (PrototypeComboBox)base.Activate(activator, control);
      }
  }
}
