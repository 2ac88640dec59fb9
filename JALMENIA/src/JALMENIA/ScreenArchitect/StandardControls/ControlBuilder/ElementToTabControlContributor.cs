/*
 * Creates TabControl instances for ScreenArchitect.TabSet elements. It also claims those elements
 * for contribution but copies no properties.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.ControlBuilder
{
  public class ElementToTabControlContributor : AbstractElementToControlContributor
  {
    public override bool CanContribute(Element sourceElement)
    {
      return sourceElement.Stereotype == "ScreenArchitect.TabSet";
    }

    /// <summary>
    /// Empty body, so a matched TabSet element changes nothing on the control.
    /// </summary>
    public override void Contribute(Control destinationControl, Element sourceElement)
    {

    }

    public override bool CanActivate(Element sourceElement)
    {
      return sourceElement.Stereotype == "ScreenArchitect.TabSet";
    }

    public override Control Activate(Element sourceElement)
    {
      // TabControl resolves within the imported JALMENIA namespaces, since System.Windows.Forms is
      // not imported.
      return new TabControl();
    }
  }
}
