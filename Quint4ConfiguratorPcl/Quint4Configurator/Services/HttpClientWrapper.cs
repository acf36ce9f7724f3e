/*
 * Adapts HttpClient to IHttpClient: every call issues a GET, and any non-success status raises
 * HttpRequestException through EnsureSuccessStatusCode. The response body is deserialized with
 * ReadAsAsync from System.Net.Http.Formatting into the requested model. The injected HttpClient is
 * shared by all calls and is not disposed here.
 */
using System;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Threading.Tasks;
using Quint4Configurator.Model;

namespace Quint4Configurator.Services
{
    public class HttpClientWrapper : IHttpClient
    {
        private readonly HttpClient client;

        public HttpClientWrapper(HttpClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// A null URI throws ArgumentException here instead of reaching GetAsync.
        /// </summary>
        public async Task<HttpResponseMessage> Get(Uri request)
        {
            if (request == null)
            {
                throw new ArgumentException("request");
            }

            return await client.GetAsync(request);
        }
        public async Task<DownloadCenter>
            GetDownloadCenter(Uri request)
        {
            var response = await Get(request);
            response.EnsureSuccessStatusCode();

            DownloadCenter result = await response.Content.ReadAsAsync<DownloadCenter>();
            return result;
        }

        public async Task<ProductInformation> GetProductInformation(Uri request)
        {
            var response = await Get(request);
            response.EnsureSuccessStatusCode();

            ProductInformation result = await response.Content.ReadAsAsync<ProductInformation>();
            return result;
        }
    }
}
