/*
 * Turns a string into bytes with the given encoding, UTF-8 by default, percent-encodes them
 * through HttpEncoder.Current, and reads the result as ASCII, which loses nothing since every
 * output byte is ASCII. A null string gives null; an empty string gives an empty one.
 */
using System.Text;

namespace Norvivia.C4.SapiClientConnector.Internal
{
    /// <summary>
    /// Internal MS HttpUtility class
    /// </summary>
    internal class HttpUtility
    {
        public static string UrlEncode(string str)
        {
            if (str == null)
                return null;
            return UrlEncode(str, Encoding.UTF8);
        }

        public static string UrlEncode(string str, Encoding e)
        {
            if (str == null)
                return null;
            return Encoding.ASCII.GetString(UrlEncodeToBytes(str, e));
        }

        public static byte[] UrlEncodeToBytes(string str, Encoding e)
        {
            if (str == null)
                return null;
            byte[] bytes = e.GetBytes(str);
            return HttpEncoder.Current.UrlEncode(bytes, 0, bytes.Length, false);
        }
    }
}
