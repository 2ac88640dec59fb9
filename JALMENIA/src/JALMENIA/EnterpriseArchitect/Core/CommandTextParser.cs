/*
 * Splits a command string into literal and parameter atoms, where a parameter starts at '@' and
 * continues over letters, digits, '_' and '-'. SetReplacement assigns values to matching
 * parameters, and ToString reassembles the text with each parameter swapped for its value. A
 * parameter given no value contributes nothing to the output. Parse appends to the existing atom
 * list, so it is meant to be called once per instance, before SetReplacement and ToString.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace JALMENIA.EnterpriseArchitect.Core
{
    public sealed class CommandTextParser
    {
        public class Atom
        {
            public Atom(string contents, bool isParameter)
            {
                Contents = contents;
                IsParameter = isParameter;
            }

            public readonly string Contents;
            public readonly bool IsParameter;
            public string ReplacementValue { get; set; }
        }

        private readonly List<Atom> _atoms = new List<Atom>();
        public IList<Atom> Atoms
        {
            get { return _atoms; }
        }
        
        public void Parse(string commandText)
        {
            // A null command and an empty command both throw ArgumentNullException.
            if (String.IsNullOrEmpty(commandText))
                throw new ArgumentNullException("commandText");
            
            // state
            bool inParameter = false;
            string buffer = "";
            
            // parse
            foreach (char c in commandText)
            {
                // there are two modes
                if (inParameter)
                {
                    // A parameter ends at the first character that is not a letter, digit, '_' or
                    // '-', and that character starts the next literal. For example, WHERE id=@id
                    // AND x gives the literal WHERE id=, the parameter @id and the literal " AND
                    // x".
                    if (!IsParameterCharacter(c))
                    {
                        _atoms.Add(new Atom(buffer, true));
                        buffer = Convert.ToString(c);
                        inParameter = false;
                    }
                    else
                    {
                        buffer += c;
                    }
                }
                else
                {
                    if (c == '@')
                    {
                        // The literal before the '@' is added even when it is empty. So text that
                        // starts with @a yields an empty literal followed by the parameter @a.
                        _atoms.Add(new Atom(buffer, false));
                        inParameter = true;
                        buffer = "@";
                    }
                    else
                    {
                        buffer += c;
                    }
                }
            }
            // add a last atom to finish
            _atoms.Add(new Atom(buffer, inParameter));
        }

        public void SetReplacement(string parameterName, string replacementValue)
        {
            foreach (Atom atom in _atoms)
            {
                // Contents keep the leading '@', so parameterName must include it. @ID matches @id
                // because the comparison ignores case, and every matching occurrence receives the
                // value.
                if (atom.IsParameter && atom.Contents.Equals(parameterName, StringComparison.InvariantCultureIgnoreCase))
                    atom.ReplacementValue = replacementValue;
            }
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            foreach (Atom atom in _atoms)
            {
                if (atom.IsParameter)
                {
                    builder.Append(atom.ReplacementValue);
                }
                else
                {
                    builder.Append(atom.Contents);
                }
            }
            return builder.ToString();
        }

        private static bool IsParameterCharacter(char c)
        {
            return Char.IsLetterOrDigit(c) || c == '_' || c == '-';
        }
    }
}
