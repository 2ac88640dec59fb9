/*
 * Static helpers that push the designer's current selection into the property grid service, or
 * clear or refresh it there; both services are resolved from the given provider on every call.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Content;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner
{
    public static class SelectionHelper
    {
        public static void UpdatePropertyGridSelection(IServiceProvider provider)
        {
            var selectionService = (ISelectionService)provider.GetService(typeof(ISelectionService));
            var propertyGridService = (IPropertyGridService)provider.GetService(typeof(IPropertyGridService));

            // The array is sized from SelectionCount and then filled by CopyTo, so the count and
            // the collection must agree; an empty selection passes an empty array.
            var components = new IComponent[selectionService.SelectionCount];
            selectionService.GetSelectedComponents().CopyTo(components, 0);

            propertyGridService.SetSelection(components);
        }

        public static void ClearPropertyGridSelection(IServiceProvider provider)
        {
            var propertyGridService = (IPropertyGridService)provider.GetService(typeof(IPropertyGridService));           
            propertyGridService.ClearSelection();
        }

        public static void RefreshPropertyGridSelection(IServiceProvider provider)
        {
            var propertyGridService = (IPropertyGridService)provider.GetService(typeof(IPropertyGridService));
            propertyGridService.RefreshSelection();
        }
    }
}
