/*
 * Builds the registration GET URL by appending telnumber, user, password and port query
 * parameters, each percent-encoded, to serverUrl. serverUrl itself is appended unescaped and
 * followed directly by "?".
 */
using System;
using System.Text;

namespace QuasaVex.Network
{
    public class DDNSRequestCreator
    {
        public static string CreateRequestExt(string serverUrl, string telephoneNumber, 
                                              string user, string password,string port)
        {
            var request = new StringBuilder();

            request.Append(serverUrl);
            request.Append("?telnumber=");
            request.Append(EncodeValue(telephoneNumber));
            request.Append("&user=");
            request.Append(EncodeValue(user));
            request.Append("&password=");
            request.Append(EncodeValue(password));
            request.Append("&port=");
            request.Append(EncodeValue(port));

            return request.ToString();
        }

        /// <summary>
        /// Null becomes an empty value; other text goes through Uri.EscapeDataString, so "a b+c"
        /// becomes "a%20b%2Bc".
        /// </summary>
        private static string EncodeValue(string value)
        {
            if (value == null)
                return string.Empty;
            return Uri.EscapeDataString(value);
        }
    }
}
