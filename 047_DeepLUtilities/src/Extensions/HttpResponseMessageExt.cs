/*
 * Builds a short error text from an HTTP response. A 404 with reason "Not Found" gives "Not Found
 * (404)", while any success status gives an empty string.
 */
using System.Net.Http;
using System.Text;

namespace DeepL.Utilities.Extensions
{
    public static class HttpResponseMessageExt
    {
        public static string GetErrorMessage(this HttpResponseMessage httpResponseMessage)
        {
            if (!httpResponseMessage.IsSuccessStatusCode)
            {
                var sb = new StringBuilder();
                sb.Append(httpResponseMessage.ReasonPhrase);
                sb.Append(" (");
                sb.Append((int) httpResponseMessage.StatusCode);
                sb.Append(")");
                return sb.ToString();
            }

            return string.Empty;
        }
    }
}
