/*
 * Plain serializable exception type for installer failures, with the standard constructors and a
 * serialization constructor for crossing app-domain boundaries.
 */
using System;
using System.Runtime.Serialization;

namespace JALMENIA.EnterpriseArchitect.Core
{
    [Serializable]
    public class InstallerException : Exception
    {
        public InstallerException()
        {
        }

        public InstallerException(string message)
            : base(message)
        {
        }

        public InstallerException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected InstallerException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }
}
