using System;

namespace AlviTec.EnterpriseArchitect.API.Utility
{
    public static class FriendlyExceptionFormatter
    {
        
        /// <summary>
        /// Given any exception, if it can be made more friendly, modifies the exception message to make it more friendly.
        /// E.g. if the exception occurs with a sql exception due to insufficient permissions (this is a very common occurance)
        /// then we rewrite the exception to something more straight forward to the user.
        /// </summary>
        /// <param name="exception"></param>
        /// <param name="friendlyException"></param>
        /// <returns>true if the exception was made more friendly, false if not</returns>
        public static bool MakeExceptionFriendly(Exception exception, out Exception friendlyException)
        {
            // The type test uses the innermost exception. The phrases below are searched in the
            // outermost exception's message, case-sensitively, and the first match wins.
            Exception inner = GetInnerMostException(exception);
            if (inner is System.Data.OleDb.OleDbException)
                {
                    // The user name is looked up only for OleDb failures.
                    string userName = CurrentUserUtility.GetCurrentUsersName();
                    if (exception.Message.Contains("Operation must use an updateable query"))
                    {
                        // The original exception becomes InnerException, so no detail is lost.
                        friendlyException = new Exception(
                            string.Format(
                                "Error: The EAP file or associated lock file (LDB) are not writeable to user \"{0}\"",
                                userName), exception);
                        return true;
                    }
                    if (exception.Message.Contains("Unspecified error"))
                    {
                        friendlyException = new Exception(
                            string.Format(
                                "An 'Unspecified Error' has occured while accessing data in an .EAP file - this normally suggests insufficient permissions are granted to the user \"{0}\" who is attempting to connect to the EAP file.",
                                userName), exception);
                        return true;
                    }
                    if (exception.Message.Contains("Could not use") || exception.Message.Contains("file already in use"))
                    {
                        friendlyException = new Exception(
                            string.Format(
                                "Error, either another user is connected to the EAP database exclusively, or more likely there are insufficient files permissions granted to the user \"{0}\" who is attempting to connect to the EAP file (they require read/write access to the .EAP file, and read/write/create access to the .LDB file)",
                                userName), exception);
                        return true;
                    }
                }
            // With no rewrite, the original is returned, so friendlyException is always set.
            friendlyException = exception;
            return false;
        }

        private static Exception GetInnerMostException(Exception ex)
        {
            Exception innerMostException = ex;
            // Follows InnerException to the end. The argument must not be null.
            while (innerMostException.InnerException != null)
            {
                innerMostException = innerMostException.InnerException;
            }
            return innerMostException;
        }
    }
}
