/*
 * Asks the server for the latest release information of a program that the caller names.
 */
using DordaTia.CodeAssistant.Shared;
using DordaTia.CodeAssistant.Shared.Models.LatestVersion;
using RestSharp;
using System.Threading.Tasks;

namespace DordaTia.CodeAssistant.Service
{
    public class VersionDataService
    {
        private readonly HttpRestClient client;
        private readonly string serviceName;

        public VersionDataService(HttpRestClient client, string serviceName)
        {
            this.client = client;
            this.serviceName = serviceName;
        }

        /// <summary>
        /// 获取程序的最新版本信息
        /// </summary>
        public async Task<ApiResponse<LatestVersionDto>> GetVersionDataAsync(string name)
        {
            // The name goes into the query string as given, so name App gives
            // GetVersionData?name=App; there is no offline fallback.
            var request = new BaseRequest { Method = Method.GET, Route = $"api/{serviceName}/GetVersionData?name={name}" };
            return await client.ExecuteAsync<LatestVersionDto>(request);
        }
    }
}
