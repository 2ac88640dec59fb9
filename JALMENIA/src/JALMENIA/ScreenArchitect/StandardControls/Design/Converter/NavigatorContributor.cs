/*
 * Copies navigation links between any designer component and model control that both implement
 * ILinkable, whatever their control type. It never creates objects, since both CanActivate
 * overloads return false and both Activate overloads return null.
 */
using System.ComponentModel;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Converter
{
  public class NavigatorContributor : IDualContributor, IDesignToModelContributor, IModelToDesignContributor
  {
    #region IDualContributor Members

    public bool CanActivate(IComponent component)
    {
      return false;
    }

    public Control Activate(IComponent component)
    {
      return null;
    }

    public bool CanContribute(Control destinationControl, IComponent sourceComponent)
    {
      return (destinationControl is ILinkable) && (sourceComponent is ILinkable);
    }

    /// <summary>
    /// The Link is cloned so the two sides do not share one Link object. A null Link on the source
    /// throws NullReferenceException at Clone.
    /// </summary>
    public void Contribute(Control destinationControl, IComponent sourceComponent)
    {
      ((ILinkable)destinationControl).Link = (Link)((ILinkable)sourceComponent).Link.Clone();
    }

    public bool CanActivate(Control control)
    {
      return false;
    }

    public IComponent Activate(ActivatorDelegate activator, Control control)
    {
      return null;
    }

    public bool CanContribute(IComponent destinationComponent, Control sourceControl)
    {
      return (destinationComponent is ILinkable) && (sourceControl is ILinkable);
    }

    /// <summary>
    /// Model control to designer component, with the same cloning and the same null behaviour.
    /// </summary>
    public void Contribute(IComponent destinationComponent, Control sourceControl)
    {
      ((ILinkable)destinationComponent).Link = (Link)((ILinkable)sourceControl).Link.Clone();
    }

    #endregion
  }
}
