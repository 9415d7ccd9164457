/*
 * Has no members here; one overload of ILogRepository.GetLogs takes it.
 */
namespace Norvivia.C4.SimpleInterfaces.RawEntities.Thrifts
{
    public class Paging
    {
    }
}
