/*
 * Reads and writes server log entries through IHttpConnector. Time-window queries go out as GET
 * with the bounds in the query string, while text filters and argument sets are posted as JSON
 * bodies and the reply text is parsed into RawLog lists. Dates are first turned into URL-encoded
 * round-trip strings so they can travel in a URL.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Norvivia.C4.SimpleInterfaces;
using Norvivia.C4.SimpleInterfaces.RawEntities;
using Norvivia.C4.SimpleInterfaces.RawEntities.Thrifts;
using Norvivia.Logging;
using Newtonsoft.Json;

namespace Norvivia.C4.SapiClientConnector
{
    internal class LogRepository : ILogRepository
    {
        private static readonly Logger _log = Log.CreateLogger(typeof(LogRepository).FullName);
        private readonly IHttpConnector _httpConnector;

        public LogRepository(IHttpConnector httpConnector)
        {
            _log.TraceMethod();
            _httpConnector = httpConnector;
        }

        /// <summary>
        /// top is passed through as given, and the server enforces any limit on it.
        /// </summary>
        public List<RawLog> LoadLogsBySourceTime(DateTime utcFrom, DateTime utcTo, int top)
        {
            _log.TraceMethod($"from='{utcFrom}',to='{utcTo}',top='{top}'");
            var from = UtcDateTimeToEncodeIso(utcFrom);
            var to = UtcDateTimeToEncodeIso(utcTo);

            var logs = _httpConnector.Get<List<RawLog>>($"/c4/sapi/v1/logs/bysourcetime?from={from}&to={to}&top={top}");
            return logs;
        }

        public List<RawLog> LoadLogsByCreateTime(DateTime utcFrom, DateTime utcTo, int top)
        {
            _log.TraceMethod($"from='{utcFrom}',to='{utcTo}',top='{top}'");
            var from = UtcDateTimeToEncodeIso(utcFrom);
            var to = UtcDateTimeToEncodeIso(utcTo);

            var logs = _httpConnector.Get<List<RawLog>>($"/c4/sapi/v1/logs/bycreatetime?from={from}&to={to}&top={top}");
            return logs;
        }

        public List<RawLog> GetLogs(Guid filterId, DateTime utcFrom, DateTime utcTo, int top)
        {
            _log.TraceMethod($"filterId='{filterId}',from='{utcFrom}',to='{utcTo}',top='{top}'");
            var from = UtcDateTimeToEncodeIso(utcFrom);
            var to = UtcDateTimeToEncodeIso(utcTo);

            var logs = _httpConnector.Get<List<RawLog>>($"/c4/sapi/v1/logs/filter?filterid={filterId}&from={from}&to={to}&top={top}");
            return logs;
        }

        /// <summary>
        /// The filter string is posted as the JSON body, so it arrives quoted and escaped, while
        /// the time window and the limit stay in the query string.
        /// </summary>
        public List<RawLog> GetLogs(string filter, DateTime utcFrom, DateTime utcTo, int top)
        {
            _log.TraceMethod($"filter='{filter}',from='{utcFrom}',to='{utcTo}',top='{top}'");
            var from = UtcDateTimeToEncodeIso(utcFrom);
            var to = UtcDateTimeToEncodeIso(utcTo);

            var response = _httpConnector.Post($"/c4/sapi/v1/logs/query?from={from}&to={to}&top={top}", filter);

            var logs = JsonConvert.DeserializeObject<List<RawLog>>(response);
            return logs;
        }

        /// <summary>
        /// Posts one object with two keys, arguments and page, built from a dictionary so they
        /// serialize as JSON properties with exactly those names.
        /// </summary>
        public List<RawLog> GetLogs(Guid filterId, Dictionary<string, object> arguments, Paging page)
        {
            _log.TraceMethod($"FilterId='{filterId}'");
            var data = new Dictionary<string, object>
            {
                ["arguments"] = arguments,
                ["page"] = page
            };

            var response = _httpConnector.Post($"/c4/sapi/v1/logs/arguments?filterId={filterId}", data);

            var logs = JsonConvert.DeserializeObject<List<RawLog>>(response);
            return logs;
        }

        /// <summary>
        /// The server's reply text is discarded, so failures surface only as exceptions from the
        /// connector.
        /// </summary>
        public void CreateLog(RawLog log)
        {
            _log.TraceMethod($"Log='{log.Id}'");
            _httpConnector.Post("/c4/sapi/v1/logs", log);
        }

        /// <summary>
        /// The returned stream is the open HTTP response, and the caller must dispose it.
        /// </summary>
        public Stream GetDocumentById(Guid docId)
        {
            return _httpConnector.GetStream($"/c4/sapi/v1/logs/document/{docId}");
        }

        /// <summary>
        /// Formats with the round-trip specifier and does not convert the value: a Kind of Utc ends
        /// in Z, Local carries its offset and Unspecified has no suffix, so callers must pass UTC
        /// values. The result is URL-encoded before use in a query string, where an unencoded plus
        /// sign in an offset would be read as a space.
        /// </summary>
        private string UtcDateTimeToEncodeIso(DateTime dateTime)
        {
            string iso = dateTime.ToString("o", CultureInfo.InvariantCulture);
            return Internal.HttpUtility.UrlEncode(iso);
        }
    }
}
