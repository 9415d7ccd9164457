/*
 * Bundles four visitor-module repositories that the constructor builds from one shared
 * IHttpConnector, with the credential repository passed only to VisitRepository. The properties
 * are set once there and are read-only to callers, so every caller sees the same instances.
 */
using Norvivia.C4.SimpleInterfaces;

namespace Norvivia.C4.SapiClientConnector
{
    internal class VisitorModuleRepository : IVisitorModuleRepository
    {
        public VisitorModuleRepository(IHttpConnector httpConnector, CredentialRepository credentialRepository)
        {
            Visitors = new VisitorRepository(httpConnector);
            Visits = new VisitRepository(httpConnector, credentialRepository);
            Receptions = new ReceptionRepository(httpConnector);
            Settings = new VisitorSettingsRepository(httpConnector);
        }

        public IVisitorRepository Visitors
        {
            get; private set;
        }

        public IVisitRepository Visits
        {
            get; private set;
        }

        public IReceptionRepository Receptions
        {
            get; private set;
        }

        public IVisitorSettingsRepository Settings
        {
            get; private set;
        }
    }
}
