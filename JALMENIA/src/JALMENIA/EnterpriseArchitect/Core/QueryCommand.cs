/*
 * Runs an SQL query through the link's repository and turns the XML it returns into results with
 * EaSqlQueryResultsParser. AsScalar builds on Go to read one value. Parameters are added in a
 * chain through WithParameter.
 */
using System;
using System.Collections.Generic;

namespace JALMENIA.EnterpriseArchitect.Core
{
    public class QueryCommand : AbstractCommand
    {
        private readonly IEnterpriseArchitectLink _link;

        private readonly EaSqlQueryResultsParser _parser = new EaSqlQueryResultsParser();

        public QueryCommand(IEnterpriseArchitectLink link, string commandText)
            : base(commandText)
        {
            if (link == null)
            {
                throw new ArgumentNullException("link");
            }

            _link = link;
        }

        /// <summary>
        /// The query runs as soon as Go is called, because Go is not an iterator; only the parsing
        /// is left to EnumerateResults.
        /// </summary>
        public IEnumerable<EaResult> Go()
        {
            string resultsXml = _link.Repository.SQLQuery(GetCommandTextInjectedWithParameters());
            return _parser.EnumerateResults(resultsXml);
        }

        /// <summary>
        /// Returns the first value of the first row that has any values, converted with
        /// Convert.ChangeType, so a value "5" with T int gives 5. Returns default(T) when there are
        /// no rows or no values.
        /// </summary>
        public T AsScalar<T>()
        {
            foreach (EaResult result in Go())
            {
                foreach (object value in result.Values)
                {
                    return (T) Convert.ChangeType(value, typeof(T));
                }
            }

            return default(T);
        }

        public QueryCommand WithParameter(string name, object value)
        {
            AddParameter(name, value);
            return this;
        }
    }
}
