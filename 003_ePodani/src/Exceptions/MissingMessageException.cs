/*
 * Defines an exception type with no state of its own; each constructor passes its arguments
 * unchanged to the matching base Exception constructor.
 */
using System;

namespace ePodani.Exceptions
{
    [Serializable]
    public class MissingMessageException: Exception
    {
        public MissingMessageException()
            : base()
        {
        }

        public MissingMessageException(string message)
            : base(message)
        {
        }

        public MissingMessageException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
