/*
 * Rewrites a designer's property dictionary so that only a fixed set of names, names starting with
 * "Name_" and any extra names the caller passes stay visible in the property grid. Hiding and
 * renaming both replace the descriptor under the same key with a copy that carries one added
 * attribute, so the property's value and behaviour are kept. Prune calls HideProperty for every
 * name it does not keep.
 */
using System.Collections;
using System.ComponentModel;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design
{
    public static class PropertyPruner
    {
        #region PublicMethods
        /// <summary>
        /// Sets a property's Browsable attribute to false, while
        /// preserving the property's state.
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="propertyToHide"></param>
        public static void HideProperty(IDictionary properties, string propertyToHide)
        {
            // A missing key, or a value that is not a PropertyDescriptor, leaves the dictionary
            // unchanged.
            if (properties[propertyToHide] is PropertyDescriptor prop)
            {
                PropertyDescriptor newProp = TypeDescriptor.CreateProperty(
                    prop.ComponentType, prop, new BrowsableAttribute(false));
                // The old entry is removed first because IDictionary.Add throws when the key
                // already exists.
                properties.Remove(propertyToHide);
                properties.Add(propertyToHide, newProp);
            }
        }

        /// <summary>
        /// Method to provide property renaming functionality, while
        /// preserving the property's state.
        /// </summary>      
        /// <param name="properties"></param>
        /// <param name="propertyName"></param>
        /// <param name="newDisplayName"></param>
        public static void RenameProperty(IDictionary properties, string propertyName, string newDisplayName)
        {
            if (properties[propertyName] is PropertyDescriptor prop)
            {
                PropertyDescriptor newProp = TypeDescriptor.CreateProperty(
                    prop.ComponentType, prop, new DisplayNameAttribute(newDisplayName));
                // The key stays the original name; only the display name changes, so later lookups
                // by propertyName still find the entry.
                properties.Remove(propertyName);
                properties.Add(propertyName, newProp);
            }
        }

        /// <summary>
        /// Hides any properties that are not exposed in our base class
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="additionalParameters"></param>
        public static void Prune(IDictionary properties, params string[] additionalParameters)
        {
            // Keys are copied to an array first because HideProperty removes and re-adds entries,
            // and changing the dictionary while enumerating its live Keys would throw.
            string[] propertyArray = new string[properties.Count];
            properties.Keys.CopyTo(propertyArray, 0);

            foreach (string propName in propertyArray)
            {
                bool found = false;
                // Matching is exact and case-sensitive: Prune(props, "BackColor") keeps BackColor
                // visible but would hide a key "backcolor".
                foreach (string additionalProp in additionalParameters)
                {
                    if (additionalProp.Equals(propName))
                        found = true;
                }

                if (!found)
                {
                    if (!propName.StartsWith("Name_"))
                    {
                        // These names stay visible on every pruned control; any other name
                        // reaching the default branch is hidden.
                        switch (propName)
                        {
                            case "Location":
                            case "Size":
                            case "Name":
                            case "Text":
                            case "ArtifactId":
                            case "Locked":
                            case "Anchor":
                            case "ElementGuid":
                                break;
                            default:
                                HideProperty(properties, propName);
                                break;
                        }
                    }
                }
            }
        }
        #endregion

    }
}
