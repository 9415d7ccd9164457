/*
 * Has no members here; IVisitorSettingsRepository gets and updates one instance.
 */
namespace Norvivia.C4.SimpleInterfaces.RawEntities
{
    public class RawVisitorModuleSettings
    {
    }
}
