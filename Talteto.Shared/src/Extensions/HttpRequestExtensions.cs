/*
 * Builds a new HttpRequestMessage equal to a given one, because HttpClient will not send the same
 * message instance twice. The body is buffered into a memory stream and wrapped in new
 * StreamContent. Content headers, the version, the properties and the request headers are then
 * copied across.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Talteto.Shared.Extensions
{
    public static class HttpRequestExtensions
    {
        public static async Task<HttpRequestMessage> CloneHttpRequestMessageAsync(this HttpRequestMessage httpRequestmessage)
        {
            var clone = new HttpRequestMessage(httpRequestmessage.Method, httpRequestmessage.RequestUri);
            var ms = new MemoryStream();

            if (httpRequestmessage.Content != null)
            {
                await httpRequestmessage.Content.CopyToAsync(ms).ConfigureAwait(false);
                // The buffer is rewound after the copy; otherwise the new StreamContent would
                // start reading at the end and send an empty body.
                ms.Position = 0;
                clone.Content = new StreamContent(ms);

                // Copy the content headers
                if (httpRequestmessage.Content.Headers != null)
                {
                    foreach (var contentHeaderProperty in httpRequestmessage.Content.Headers)
                    {
                        // Content headers such as Content-Type are copied onto the clone's
                        // content, because a new StreamContent starts without them.
                        clone.Content.Headers.Add(contentHeaderProperty.Key, contentHeaderProperty.Value);
                    }
                }
            }

            clone.Version = httpRequestmessage.Version;

            foreach (KeyValuePair<string, object> property in httpRequestmessage.Properties)
            {
                // Entries are added by reference, so the clone and the source share the same
                // property objects.
                clone.Properties.Add(property);
            }

            foreach (KeyValuePair<string, IEnumerable<string>> header in httpRequestmessage.Headers)
            {
                // TryAddWithoutValidation carries each header over as it is, without the parsing
                // that Add performs.
                clone.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }

            return clone;
        }
    }
}
