using System.Collections.Specialized;
using System.Configuration;

namespace Norvivia.Configuration
{
    public static class Config
    {
        /// <summary>
        /// The appSettings of the running program's app.config.
        /// </summary>
        public static NameValueCollection AppSettings => ConfigurationManager.AppSettings;
    }
}
