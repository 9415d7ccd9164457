using System;

namespace Norvivia.C4.SimpleInterfaces
{
    /// <summary>
    /// A request the server refused with a named error; the message is that name.
    /// </summary>
    public class ValidationException : Exception
    {
        public ValidationException(Error error)
            : base(error.Name)
        {
        }
    }
}
