/*
 * Each call builds a fresh Logger that writes under the given name.
 */
namespace Norvivia.Logging
{
    public static class Log
    {
        public static Logger CreateLogger(string name)
        {
            return new Logger(name);
        }
    }
}
