/*
 * URL-encodes a range of bytes for a query string: letters, digits and a few marks stay as they
 * are, a space becomes '+', and every other byte becomes '%' plus two lower-case hex digits. A
 * first pass counts what needs changing so the output is sized exactly, and a second pass writes
 * it; when nothing needs changing, the input array itself or a copy of the range comes back.
 */
namespace Norvivia.C4.SapiClientConnector.Internal
{
    internal class HttpEncoder
    {
        /// <summary>
        /// One shared instance; the class holds no state, so every caller can use this one.
        /// </summary>
        public static HttpEncoder Current { get; } = new HttpEncoder();

        internal byte[] UrlEncode(byte[] bytes, int offset, int count, bool alwaysCreateNewReturnValue)
        {
            byte[] encoded = UrlEncode(bytes, offset, count);
            // The inner call may hand back the caller's own array when nothing needed encoding;
            // with alwaysCreateNewReturnValue set, that case alone is cloned so the result never
            // aliases the input.
            return (!alwaysCreateNewReturnValue || encoded == null || encoded != bytes ? encoded : (byte[])encoded.Clone());
        }

        protected internal virtual byte[] UrlEncode(byte[] bytes, int offset, int count)
        {
            if (!ValidateUrlEncodingParameters(bytes, offset, count))
            {
                return null;
            }
            int spaceCount = 0;
            int unsafeCount = 0;
            for (int index = 0; index < count; ++index)
            {
                char ch = (char)bytes[offset + index];
                if (ch == ' ')
                {
                    ++spaceCount;
                }
                else if (!HttpEncoderUtility.IsUrlSafeChar(ch))
                {
                    ++unsafeCount;
                }
            }
            if (spaceCount == 0 && unsafeCount == 0)
            {
                if (offset == 0 && bytes.Length == count)
                {
                    return bytes;
                }
                var copy = new byte[count];
                System.Buffer.BlockCopy(bytes, offset, copy, 0, count);
                return copy;
            }
            // Spaces stay one byte ('+') and each unsafe byte grows from one to three, so "a b/"
            // (count 4, one unsafe) needs 4 + 2 = 6 bytes and becomes "a+b%2f".
            var result = new byte[count + unsafeCount * 2];
            int position = 0;
            for (int index = 0; index < count; ++index)
            {
                byte value = bytes[offset + index];
                char c = (char)value;
                if (HttpEncoderUtility.IsUrlSafeChar(c))
                {
                    result[position++] = value;
                }
                else if (c == ' ')
                {
                    result[position++] = (byte)'+';
                }
                else
                {
                    result[position++] = (byte)'%';
                    result[position++] = (byte)HttpEncoderUtility.IntToHex(value >> 4 & 15);
                    result[position++] = (byte)HttpEncoderUtility.IntToHex(value & 15);
                }
            }
            return result;
        }

        internal static bool ValidateUrlEncodingParameters(byte[] bytes, int offset, int count)
        {
            // A null array with count 0 yields false, so UrlEncode returns null; a null array with
            // any other count throws.
            if (bytes == null)
            {
                if (count == 0)
                {
                    return false;
                }
            }
            if (bytes == null)
            {
                throw new System.ArgumentNullException("bytes");
            }
            if (offset < 0 || offset > bytes.Length)
            {
                throw new System.ArgumentOutOfRangeException("offset");
            }
            if (count < 0 || offset + count > bytes.Length)
            {
                throw new System.ArgumentOutOfRangeException("count");
            }
            return true;
        }
    }
}
