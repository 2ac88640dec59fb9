/*
 * Holds one row of query results as column-name-to-value pairs. The query results parser fills it
 * through SetValue, and callers read it by column name.
 */
using System;
using System.Collections.Generic;

namespace JALMENIA.EnterpriseArchitect.Core
{
    public class EaResult
    {
        /// <summary>
        /// Column names ignore case, so ID and id address the same entry, and a later SetValue for
        /// either one overwrites it.
        /// </summary>
        private readonly Dictionary<string, object> _values =
            new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);

        public object this[string column]
        {
            get
            {
                object value;
                // TryGetValue leaves value null when the column is absent, so a missing column
                // reads as null rather than throwing.
                _values.TryGetValue(column, out value);
                return value;
            }
        }

        public IEnumerable<string> ColumnNames
        {
            get
            {
                foreach (string column in _values.Keys)
                {
                    yield return column;
                }
            }
        }

        /// <summary>
        /// Values collection should only be used once the ColumnNames collection has been
        /// enumerated.
        /// </summary>
        public IEnumerable<object> Values
        {
            get
            {
                foreach (object value in _values.Values)
                {
                    yield return value;
                }
            }
        }

        internal void SetValue(string column, object value)
        {
            _values[column] = value;
        }
    }
}
