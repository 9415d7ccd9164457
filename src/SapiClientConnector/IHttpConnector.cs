/*
 * Declares HTTP verbs over string routes that return text, a stream or a T; each result may be
 * null under the enabled nullable context.
 */
using Norvivia.C4.SimpleInterfaces;
using System.IO;
using System.Net;

#nullable enable

namespace Norvivia.C4.SapiClientConnector
{
    internal interface IHttpConnector
    {
        /// <summary>
        /// This is the only member that reports a ConnectionResult or accepts credentials.
        /// </summary>
        string? Get(
            string route,
            out ConnectionResult connectionResult,
            NetworkCredential? credentials = null);

        T? Get<T>(
            string route,
            bool sendEtag = false);

        Stream? GetStream(string route);

        string? Post(string route, object data);

        T? Post<T>(string route, object data);

        string? Put(string route, object data);

        string? Delete(string route);
    }
}
