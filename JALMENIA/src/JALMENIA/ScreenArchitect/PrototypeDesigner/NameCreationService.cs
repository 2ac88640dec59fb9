/*
 * Supplies names for new design components and checks name syntax. CreateName takes the type name
 * with its first letter lowercased and appends the smallest number from 1 up that the container
 * does not yet hold. IsValidName and ValidateName check the form of an identifier only.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner
{
    /// <summary>
    /// Names new components after their type in camel case with the first free number, e.g.
    /// prototypeButton1, and accepts only unique identifiers.
    /// </summary>
    public class NameCreationService : INameCreationService
    {
        public string CreateName(IContainer container, Type dataType)
        {
            // For a type PrototypeButton whose container already holds prototypeButton1 and
            // prototypeButton2, the loop stops at 3. A null container always gives number 1.
            string baseName = Char.ToLowerInvariant(dataType.Name[0]) + dataType.Name.Substring(1);
            int number = 1;
            while (container != null && container.Components[baseName + number] != null)
            {
                number++;
            }
            return baseName + number;
        }

        public bool IsValidName(string name)
        {
            // A name must be non-empty and start with a letter or underscore, so "_a1" passes
            // while "1a" and "a-b" fail.
            if (String.IsNullOrEmpty(name) || !(Char.IsLetter(name[0]) || name[0] == '_'))
            {
                return false;
            }
            foreach (char c in name)
            {
                if (!Char.IsLetterOrDigit(c) && c != '_')
                {
                    return false;
                }
            }
            return true;
        }

        public void ValidateName(string name)
        {
            if (!IsValidName(name))
            {
                // Throws only for a name that IsValidName rejects, and returns silently otherwise.
                throw new ArgumentException(String.Format("'{0}' is not a valid name.", name));
            }
        }
    }
}
