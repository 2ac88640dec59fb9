/*
 * Runs SQL that returns no rows through the link's repository, after the base class has put the
 * parameters into the command text. WithParameter returns the same command, so parameters can be
 * chained before Go.
 */
using System;

namespace JALMENIA.EnterpriseArchitect.Core
{
    public class NonQueryCommand : AbstractCommand
    {
        private readonly IEnterpriseArchitectLink _link;

        public NonQueryCommand(IEnterpriseArchitectLink link, string commandText)
            : base(commandText)
        {
            if (link == null)
            {
                throw new ArgumentNullException("link");
            }

            _link = link;
        }

        public void Go()
        {
            try
            {
                string commandText = GetCommandTextInjectedWithParameters();
                _link.Repository.Execute(commandText);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                throw new Exception(
                    string.Format(
                        "COM Exception occured while executing query, message: {0}, error code: {1}",
                        e.Message,
                        e.ErrorCode));
            }
        }

        public NonQueryCommand WithParameter(string name, object value)
        {
            AddParameter(name, value);
            return this;
        }
    }
}
