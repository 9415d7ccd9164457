/*
 * Helpers for HttpEncoder: IntToHex turns 0 to 15 into one lower-case hex digit (12 gives 'c'),
 * and IsUrlSafeChar accepts ASCII letters, digits and !()*-._ only; a space counts as unsafe, so
 * callers test it separately.
 */
namespace Norvivia.C4.SapiClientConnector.Internal
{
    internal static class HttpEncoderUtility
    {
        public static char IntToHex(int n)
        {
            if (n > 9)
                return (char)(n - 10 + 'a');
            else
                return (char)(n + '0');
        }

        public static bool IsUrlSafeChar(char ch)
        {
            if ((ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z') || (ch >= '0' && ch <= '9'))
                return true;
            switch (ch)
            {
                case '!':
                case '(':
                case ')':
                case '*':
                case '-':
                case '.':
                case '_':
                    return true;
                default:
                    return false;
            }
        }
    }
}
