/*
 * Log store behind IConnector.Logs. Reads take utcFrom, utcTo and top, and select by source time,
 * by create time, or through a filter Id or filter text. One overload takes named arguments and a
 * Paging instead. Logs are only created, never updated or deleted here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Norvivia.C4.SimpleInterfaces.RawEntities;
using Norvivia.C4.SimpleInterfaces.RawEntities.Thrifts;

namespace Norvivia.C4.SimpleInterfaces
{
    public interface ILogRepository
    {
        List<RawLog> LoadLogsBySourceTime(DateTime utcFrom, DateTime utcTo, int top);

        List<RawLog> LoadLogsByCreateTime(DateTime utcFrom, DateTime utcTo, int top);

        List<RawLog> GetLogs(Guid filterId, DateTime utcFrom, DateTime utcTo, int top);

        List<RawLog> GetLogs(string filter, DateTime utcFrom, DateTime utcTo, int top);

        List<RawLog> GetLogs(Guid filterId, Dictionary<string, object> arguments, Paging page);

        void CreateLog(RawLog log);

        Stream GetDocumentById(Guid docId);
    }
}
