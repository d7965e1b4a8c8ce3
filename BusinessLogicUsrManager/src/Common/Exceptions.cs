using System;

namespace BusinessLogic.Common.Exceptions
{
    /// <summary>
    /// The caller may not run the function.
    /// </summary>
    public class PermissionDeniedException : Exception
    {
        public PermissionDeniedException(string message)
            : base(message)
        {
        }
    }
}

namespace BusinessLogic.UsrManager.Exceptions
{
    /// <summary>
    /// A user carries an organization outside the allowed ones.
    /// </summary>
    public class InvalidOrgException : Exception
    {
        public InvalidOrgException(string message)
            : base(message)
        {
        }
    }
}
