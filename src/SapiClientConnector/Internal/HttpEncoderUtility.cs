namespace Norvivia.C4.SapiClientConnector.Internal
{
    internal static class HttpEncoderUtility
    {
        public static char IntToHex(int n)
        {
            if (n > 9)
                return (char)(n - 10 + 97);
            else
                return (char)(n + 48);
        }

        public static bool IsUrlSafeChar(char ch)
        {
            if ((ch >= 97 && ch <= 122) || (ch >= 65 && ch <= 90) || (ch >= 48 && ch <= 57))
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
