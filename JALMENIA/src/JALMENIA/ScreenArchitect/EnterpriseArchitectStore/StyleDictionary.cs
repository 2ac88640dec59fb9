/*
 * Holds style settings written as "key=value;" pairs in a dictionary whose keys ignore case.
 * AddAttributes, also used by the string constructor, parses such text; ToString writes the
 * entries back in the same form. For example, "Color=Red;Bold=true" yields two entries, and
 * "color" finds the first.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore
{
    public class StyleDictionary
    {
        private readonly Dictionary<string, string> _styles = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        public StyleDictionary(string attributes)
        {
            AddAttributes(attributes);
        }

        public StyleDictionary()
        {
        }

        /// <summary>
        /// Reading a missing key throws KeyNotFoundException; setting a key adds it or replaces its
        /// value.
        /// </summary>
        public string this[string key]
        {
            get { return _styles[key]; }
            set
            {
                if (_styles.ContainsKey(key))
                    _styles[key] = value;
                else
                    _styles.Add(key, value);
            }
        }

        public void Remove(string key)
        {
            _styles.Remove(key);
        }

        /// <summary>
        /// Unlike the indexer setter, throws ArgumentException when the key, compared ignoring
        /// case, already exists.
        /// </summary>
        public void Add(string key, string value)
        {
            _styles.Add(key, value);
        }

        /// <summary>
        /// Each entry splits at its first '=', so "a=b=c" gives key "a" and value "b=c". Every
        /// entry needs an '=' and a key not already present.
        /// </summary>
        public void AddAttributes(string attributes)
        {
            if (!string.IsNullOrEmpty(attributes))
            {
                foreach (var attribute in attributes.Split(new string[] {";"}, StringSplitOptions.RemoveEmptyEntries))
                {
                    var pos = attribute.IndexOf("=");
                    _styles.Add(attribute.Substring(0, pos), attribute.Substring(pos + 1));
                }
            }
        }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            foreach (var key in _styles.Keys)
            {
                result.AppendFormat("{0}={1};", key, _styles[key]);
            }
            return result.ToString();
        }
    }
}
