using System;
using System.Runtime.CompilerServices;

namespace Norvivia.Logging
{
    /// <summary>
    /// Hands each line to System.Diagnostics.Trace, under the category "LEVEL logger-name".
    /// </summary>
    public class Logger
    {
        private readonly string _name;

        internal Logger(string name)
        {
            _name = name;
        }

        public void Trace(string message)
        {
            Write("TRACE", message);
        }

        /// <summary>
        /// Names the calling method, followed by the arguments text when one is given.
        /// </summary>
        public void TraceMethod(string arguments = null, [CallerMemberName] string method = "")
        {
            Write("TRACE", arguments == null ? method : method + " " + arguments);
        }

        public void Debug(string message)
        {
            Write("DEBUG", message);
        }

        public void Error(string message, Exception exception)
        {
            Write("ERROR", message + Environment.NewLine + exception);
        }

        public void Fatal(string message, Exception exception)
        {
            Write("FATAL", message + Environment.NewLine + exception);
        }

        private void Write(string level, string message)
        {
            System.Diagnostics.Trace.WriteLine(message, level + " " + _name);
        }
    }
}
