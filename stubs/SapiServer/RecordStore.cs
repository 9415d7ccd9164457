// Part of the SAPI stand-in: one in-memory list of JSON records per collection, known by "Id".
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SapiServer
{
    internal class RecordStore
    {
        /// <summary>
        /// Routes whose data comes from devices, drivers or stored filters, none of which is held
        /// here: they answer an empty result of the shape the connector reads.
        /// </summary>
        private static readonly HashSet<string> _emptyLists = new HashSet<string>
        {
            "filter", "filterarguments", "arguments", "holder", "category", "unassigned", "fingers", "randompins", "credentials", "person"
        };
        private static readonly HashSet<string> _emptyMaps = new HashSet<string>
        {
            "enabledcardtypes", "enabledfingerprinttypes", "statuses", "multistatuses", "loadlazydata"
        };
        private static readonly HashSet<string> _nulls = new HashSet<string> { "loggeduser", "identifybyphoto" };

        private readonly Dictionary<string, List<JObject>> _collections = new Dictionary<string, List<JObject>>();
        private readonly HashSet<string> _archived = new HashSet<string>();
        private readonly Dictionary<string, DateTime> _logTimes = new Dictionary<string, DateTime>();
        private readonly Dictionary<string, JToken> _combinations = new Dictionary<string, JToken>();
        private JToken _visitorSettings = new JObject();

        /// <summary>
        /// Answers a request under /c4/sapi/v1/ with a status and a JSON body (null for none).
        /// </summary>
        public (int, JToken) Handle(string method, List<string> segments, NameValueCollection query, JToken data)
        {
            // "basic", "subtreebasic", "holderbasic", ... answer as the route without "basic".
            var last = segments.Count > 1 && segments[segments.Count - 1].EndsWith("basic") ? segments[segments.Count - 1] : null;
            if (last != null)
            {
                segments.RemoveAt(segments.Count - 1);
                if (last != "basic")
                    segments.Add(last.Substring(0, last.Length - "basic".Length));
            }
            var name = segments[0];
            var rest = segments.Skip(1).ToList();
            var action = rest.LastOrDefault() ?? "";

            if (name == "drivers" || query["filter"] != null || _emptyLists.Contains(action) || action.StartsWith("filterId=")
                || (name == "visits" && rest.Count == 2 && Guid.TryParse(rest[1], out _)))
                return (200, new JArray());
            if (_emptyMaps.Contains(action))
                return (200, new JObject());
            if (_nulls.Contains(action))
                return (200, JValue.CreateNull());
            if (rest.Count == 2 && rest[0] == "document")
                return (200, null);
            if (name == "visitorsettings")
            {
                if (method == "PUT")
                    _visitorSettings = data;
                return (200, _visitorSettings);
            }

            var items = Collection(name);
            var listed = items.Where(item => !_archived.Contains(Key(name, item))).ToList();
            var id = rest.Count > 0 ? rest[0] : null;
            var found = items.FirstOrDefault(item => SameId(item["Id"], id));
            switch (method + " " + string.Join("/", rest.Select((segment, index) => index == 0 && segment == id && Guid.TryParse(segment, out _) ? "{id}" : segment)))
            {
                case "GET ":
                    return (200, new JArray(listed));
                case "GET {id}":
                    return found == null ? (404, null) : (200, found);
                case "GET {id}/subtree":
                    var subtree = listed.Where(item => SameId(item["Id"], id)).ToList();
                    for (var i = 0; i < subtree.Count; i++)
                        subtree.AddRange(listed.Where(item => SameId(item["ParentId"], (string)subtree[i]["Id"])));
                    return (200, new JArray(subtree));
                case "GET {id}/parents":
                    var parents = new JArray();
                    for (var parent = Parent(items, found); parent != null && parents.Count < items.Count; parent = Parent(items, parent))
                        parents.Add(parent);
                    return (200, parents);
                case "GET {id}/childrens":
                    return (200, new JArray(listed.Where(item => SameId(item["ParentId"], id))));
                case "GET {id}/combination":
                    return (200, _combinations.TryGetValue(id, out var combination) ? combination : new JArray());
                case "GET bysourcetime":
                case "GET bycreatetime":
                    return (200, new JArray(LogsWithin(listed, query, "")));
                case "POST ":
                    if (items.Any(item => SameId(item["Id"], (string)data["Id"])))
                        return (400, new JObject { ["Name"] = "AlreadyExists" });
                    Add(name, items, (JObject)data);
                    return (200, new JArray(items.Where(item => !_archived.Contains(Key(name, item)))));
                case "POST search":
                    return (200, new JArray(listed.Where(item => Holds(item, (string)data))));
                case "POST query":
                    return (200, new JArray(LogsWithin(listed, query, (string)data)));
                case "POST validate":
                    return (200, !items.Any(item => SameId(item["Id"], (string)data["Id"])));
                case "PUT ":
                    var records = data is JArray array ? array.Cast<JObject>() : new[] { (JObject)data };
                    foreach (var record in records)
                    {
                        if (query["newparentid"] != null)
                            record["ParentId"] = query["newparentid"];
                        items.RemoveAll(item => SameId(item["Id"], (string)record["Id"]));
                        Add(name, items, record);
                    }
                    return (200, true);
                case "PUT {id}":
                    items.RemoveAll(item => SameId(item["Id"], id));
                    Add(name, items, (JObject)data);
                    return (200, true);
                case "PUT {id}/archive":
                    _archived.Add(Key(name, found));
                    return (200, true);
                case "PUT {id}/restore":
                    _archived.Remove(Key(name, found));
                    return (200, true);
                case "PUT {id}/merge":
                    _combinations[id] = data;
                    return (200, true);
                case "PUT {id}/unmerge":
                    _combinations.Remove(id);
                    return (200, true);
                case "DELETE {id}":
                    return items.Remove(found) ? (200, true) : (404, null);
                case "DELETE delete":
                    items.RemoveAll(item => SameId(item["Id"], query["permissionId"]));
                    return (200, true);
                default:
                    return (404, null);
            }
        }

        private List<JObject> Collection(string name)
        {
            if (!_collections.TryGetValue(name, out var items))
                _collections[name] = items = new List<JObject>();
            return items;
        }

        private void Add(string name, List<JObject> items, JObject record)
        {
            items.Add(record);
            // Each log is stamped with the time it arrived.
            if (name == "logs")
                _logTimes[Key(name, record)] = DateTime.UtcNow;
        }

        /// <summary>
        /// The logs stamped within [from, to] that hold the text, at most top of them.
        /// </summary>
        private IEnumerable<JObject> LogsWithin(List<JObject> logs, NameValueCollection query, string text)
        {
            var from = ParseTime(query["from"]);
            var to = ParseTime(query["to"]);
            return logs.Where(log => _logTimes[Key("logs", log)] >= from && _logTimes[Key("logs", log)] <= to && Holds(log, text))
                .Take(int.Parse(query["top"]));
        }

        private static DateTime ParseTime(string text)
        {
            return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }

        private static JObject Parent(List<JObject> items, JObject child)
        {
            return child == null ? null : items.FirstOrDefault(item => SameId(item["Id"], (string)child["ParentId"]));
        }

        private static bool Holds(JObject item, string text)
        {
            return item.ToString(Formatting.None).IndexOf(text ?? "", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static bool SameId(JToken value, string id)
        {
            return id != null && string.Equals((string)value, id, StringComparison.OrdinalIgnoreCase);
        }

        private static string Key(string name, JObject item)
        {
            return name + "/" + ((string)item?["Id"])?.ToLowerInvariant();
        }
    }
}
