/*
 * Asynchronously fetches DownloadCenter or ProductInformation objects from a request URI.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Quint4Configurator.Model;

namespace Quint4Configurator.Services
{
    public interface IHttpClient
    {
        Task<DownloadCenter> GetDownloadCenter(System.Uri request);
        Task<ProductInformation> GetProductInformation(System.Uri request);
    }
}
