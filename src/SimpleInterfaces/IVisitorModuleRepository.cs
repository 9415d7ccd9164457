/*
 * Groups the four visitor-module stores that IConnector.VisitorModule exposes as one property.
 */
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Norvivia.C4.SimpleInterfaces
{
    public interface IVisitorModuleRepository
    {
        IVisitorRepository Visitors { get; }

        IVisitRepository Visits { get; }

        IReceptionRepository Receptions { get; }

        IVisitorSettingsRepository Settings { get; }
    }
}
