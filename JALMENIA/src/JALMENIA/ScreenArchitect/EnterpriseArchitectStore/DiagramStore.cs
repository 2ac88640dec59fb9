/*
 * Keeps Enterprise Architect diagrams in step with screens: each screen has a diagram of the same
 * name inside its package, holding a diagram object that points at the screen's element.
 * UpdateDiagramName finds the diagram under the old name and renames it. UpdateDiagramForScreen
 * finds or creates the diagram, finds or adds the element's object, sizes it and stores the image
 * id in the object's style string. Open diagrams are reloaded through RefreshEnvironment, and only
 * in the integrated add-in environment.
 */
using System;
using AlviTec.EnterpriseArchitect.API;
using EA;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore
{
    public class DiagramStore
    {
        /// <summary>
        /// Read only to learn which add-in environment is running, which decides whether open
        /// diagrams get reloaded.
        /// </summary>
        private readonly IBootStrapper _bootStrapper;
        private readonly IEnterpriseArchitectLink _link;

        public DiagramStore(IBootStrapper bootStrapper, IEnterpriseArchitectLink link)
        {
            if (bootStrapper == null)
            {
                throw new ArgumentNullException("bootStrapper");
            }
            if (link == null)
            {
                throw new ArgumentNullException("link");
            }

            _bootStrapper = bootStrapper;
            _link = link;
        }

        public void UpdateDiagramName(Screen screen, string oldName)
        {
            Guid packageId = (Guid)screen.Package.InternalKey;
            EA.Package package = _link.Repository.GetPackageByGuid(packageId.FormatAsRegistryGuid());
            Guid screenId = (Guid)screen.InternalKey;
            Element element = _link.Repository.GetElementByGuid(screen.Id.FormatAsRegistryGuid());
            Diagram diagram = null;

            // GetByName reports a missing name as a COM exception. One whose message contains
            // "Index out of bounds" is taken as no diagram, leaving diagram null; any other is
            // rethrown.
            try
            {
                diagram = (Diagram) package.Diagrams.GetByName(oldName);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                if (!ex.Message.Contains("Index out of bounds"))
                {
                    throw;
                }
            }
            // When no diagram carries the old name, nothing is renamed and nothing is refreshed.
            if (diagram != null)
            {
                diagram.Name = screen.Name;
                diagram.Update();
                RefreshEnvironment();
            }
        }

        public void UpdateDiagramForScreen(Screen screen, int imageId, int width, int height)
        {
       
            bool isNew = false;
            Guid packageId = (Guid) screen.Package.InternalKey;
            var package = _link.Repository.GetPackageByGuid(packageId.FormatAsRegistryGuid());

            Guid screenId = (Guid) screen.InternalKey;
            EA.Element element = _link.Repository.GetElementByGuid(screenId.FormatAsRegistryGuid());
            Diagram diagram = null;

            // The collection is refreshed before the lookup, so the name search runs against the
            // package's current diagrams.
            try
            {
                package.Diagrams.Refresh();
                diagram = (Diagram) package.Diagrams.GetByName(screen.Name);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                if( !ex.Message.Contains("Index out of bounds"))
                {
                    throw;
                }
            }

            // A missing diagram is created as a Logical diagram named after the screen, and Update
            // saves it before any object is added to it.
            if (diagram == null)
            {
                isNew = true;
                diagram = (Diagram) package.Diagrams.AddNew(screen.Name, "Logical");
                diagram.Update();
            }

            DiagramObject diagramObject = null;
            // Linear search by ElementID. The first object that shows the screen's element is
            // reused, so repeated calls resize that object instead of adding another.
            foreach(DiagramObject candidate in diagram.DiagramObjects)
            {
                if (candidate.ElementID == element.ElementID)
                {
                    diagramObject = candidate;
                    break;
                }
            }

            if( diagramObject == null )
            {
                // A new object gets its top-left corner at (100, -100).
                diagramObject = (DiagramObject)diagram.DiagramObjects.AddNew(element.Name, "");
                diagramObject.ElementID = element.ElementID;
                diagramObject.left = 100;
                diagramObject.top = -100;
            }
    
            // Size comes from the caller on every call, and bottom is top minus height. A new
            // object with width 300 and height 200 gets right 400 and bottom -300.
            diagramObject.right = diagramObject.left + width;
            diagramObject.bottom = diagramObject.top - height;

            var styleDictionary =new StyleDictionary();
            // An existing style string is parsed so its other attributes survive. A fresh object
            // instead gets a DUID made of the first eight characters of a new GUID in upper case,
            // plus a fixed LBL value.
            if( !string.IsNullOrEmpty(diagramObject.Style))
            {
                styleDictionary.AddAttributes(diagramObject.Style);
            }
            else
            {
                styleDictionary.Add("DUID", Guid.NewGuid().ToString().Substring(0,8).ToUpper());
                styleDictionary.Add("LBL", "CX=0:CY=0:OX=0:OY=0:HDN=0:BLD=0:ITA=0:UND=0:CLR=-1:ALN=0:ALT=1:ROT=0");
            }
 
            // ImageID is written whether or not it was present, replacing any earlier value, and
            // the whole dictionary is then written back as the style.
            styleDictionary["ImageID"] = imageId.ToString();
            diagramObject.Style = styleDictionary.ToString();
            diagramObject.Update();

         
            // A diagram created in this call skips the refresh.
            if( !isNew )
            {
                RefreshEnvironment();
            }
        }

        /// <summary>
        /// In any other add-in environment this does nothing.
        /// </summary>
        private void RefreshEnvironment()
        {
            if (_bootStrapper.AddinEnvironment == AddinEnvironment.Integrated)
            {
                _link.Repository.RefreshOpenDiagrams(true);
            }
        }
    }
}
