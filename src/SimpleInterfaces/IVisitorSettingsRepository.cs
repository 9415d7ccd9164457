/*
 * A single visitor-module settings record, read by Get and written back by Update.
 */
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Norvivia.C4.SimpleInterfaces
{
    public interface IVisitorSettingsRepository
    {
        RawVisitorModuleSettings Get();

        void Update(RawVisitorModuleSettings visitorModuleSettings);
    }
}
