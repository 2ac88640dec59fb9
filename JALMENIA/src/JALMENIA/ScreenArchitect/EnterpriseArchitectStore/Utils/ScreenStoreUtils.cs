/*
 * Links EA elements to prototype screens: one helper looks up the stored screen for an element
 * carrying the screen stereotype, and the other builds a default screen for a package.
 */
using System.Diagnostics.Contracts;
using System.Drawing;
using AlviTec.EnterpriseArchitect.API;
using EA;
using JALMENIA.ScreenArchitect.PrototypeModel;
using Element=EA.Element;
using Package=JALMENIA.ScreenArchitect.PrototypeModel.Package;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils
{
    public static class ScreenStoreUtils
    {

        /// <summary>
        /// The stereotype test ignores case and treats null or empty as not a screen. Non-screen
        /// elements give null without touching the repository.
        /// </summary>
        public static JALMENIA.ScreenArchitect.PrototypeModel.Screen GetScreenForEaElement(JALMENIA.ScreenArchitect.PrototypeModel.IModelRepository<Screen> modelRepository, Element element)
        {
            Contract.Requires(modelRepository != null);
            if (StandardStereotypes.IsScreen(element.Stereotype))
            {
                return modelRepository.Get(element.ElementID);
            }
            return null;
        }

        /// <summary>
        /// Each call returns a new screen, 640 by 480 at (15, 15), named "NewScreen".
        /// </summary>
        public static JALMENIA.ScreenArchitect.PrototypeModel.Screen GetEmptyScreenForPackage(Package package)
        {
            return new Screen
            {
                Package = package,
                Size = new Size(640, 480),
                Location = new Point(15, 15),
                Name = "NewScreen"
            };
        }

    }
}
