namespace Talteto.Backend
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Net.Http;
    using System.Text;
    using System.Threading.Tasks;
    using Newtonsoft.Json;

    /// <summary>
    /// The answer of an API call: the HTTP status code and the body read as TResult. A call that
    /// does not succeed still comes back (callers read StatusCode); its Result is the body when it
    /// reads as TResult, else the default.
    /// </summary>
    public class SwaggerResponse<TResult>
    {
        public SwaggerResponse(int statusCode, IReadOnlyDictionary<string, IEnumerable<string>> headers, TResult result)
        {
            StatusCode = statusCode;
            Headers = headers;
            Result = result;
        }

        public int StatusCode { get; private set; }

        public IReadOnlyDictionary<string, IEnumerable<string>> Headers { get; private set; }

        public TResult Result { get; private set; }
    }

    /// <summary>
    /// What the four API clients share: one HttpClient over the given handler chain (the auth
    /// handlers add token and headers and retry on 401), the route and verb from ApiRoutes, the
    /// scalar arguments in the query string and one DTO argument as the JSON body.
    /// </summary>
    public abstract class ApiClientBase
    {
        private readonly HttpClient _httpClient;

        protected ApiClientBase(Uri baseAddress, TimeSpan timeout, DelegatingHandler handler)
        {
            if (handler.InnerHandler == null)
            {
                handler.InnerHandler = new HttpClientHandler();
            }

            var address = baseAddress.AbsoluteUri;
            if (!address.EndsWith("/"))
            {
                address += "/";
            }

            // The handler may serve more than one client, so this client does not dispose it.
            _httpClient = new HttpClient(handler, false) { BaseAddress = new Uri(address), Timeout = timeout };
        }

        protected async Task<SwaggerResponse<TResult>> SendAsync<TResult>(string route, object body, params KeyValuePair<string, object>[] query)
        {
            var uri = route + QueryString(query);
            using (var request = new HttpRequestMessage(new HttpMethod(ApiRoutes.MethodOf(route)), uri))
            {
                if (body != null)
                {
                    request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                }

                using (var response = await _httpClient.SendAsync(request).ConfigureAwait(false))
                {
                    var headers = response.Headers.Concat(response.Content?.Headers ?? Enumerable.Empty<KeyValuePair<string, IEnumerable<string>>>())
                                          .GroupBy(h => h.Key)
                                          .ToDictionary(g => g.Key, g => g.SelectMany(h => h.Value));
                    var content = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var status = (int)response.StatusCode;
                    return new SwaggerResponse<TResult>(status, headers, Read<TResult>(content, response.IsSuccessStatusCode));
                }
            }
        }

        protected static KeyValuePair<string, object> Q(string name, object value)
        {
            return new KeyValuePair<string, object>(name, value);
        }

        private static TResult Read<TResult>(string content, bool success)
        {
            if (string.IsNullOrWhiteSpace(content))
            {
                return default(TResult);
            }

            try
            {
                return JsonConvert.DeserializeObject<TResult>(content);
            }
            catch (JsonException) when (!success)
            {
                return default(TResult);
            }
        }

        private static string QueryString(KeyValuePair<string, object>[] query)
        {
            var parts = query.Where(q => q.Value != null)
                             .Select(q => Uri.EscapeDataString(q.Key) + "=" + Uri.EscapeDataString(Format(q.Value)))
                             .ToList();
            return parts.Count == 0 ? string.Empty : "?" + string.Join("&", parts);
        }

        /// <summary>Dates go as ISO 8601 round-trip text, numbers invariant, enums by name.</summary>
        private static string Format(object value)
        {
            switch (value)
            {
                case DateTime date:
                    return date.ToString("o", CultureInfo.InvariantCulture);
                case bool flag:
                    return flag ? "true" : "false";
                case Enum item:
                    return item.ToString();
                case IFormattable number:
                    return number.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return value.ToString();
            }
        }
    }
}
