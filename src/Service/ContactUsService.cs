/*
 * Gets the contact details as one object, either from the server or from the bundled offline XML.
 */
using DordaTia.CodeAssistant.Shared;
using DordaTia.CodeAssistant.Shared.Models.ContactUs;
using RestSharp;
using System.Linq;
using System.Threading.Tasks;

namespace DordaTia.CodeAssistant.Service
{
    public class ContactUsService
    {
        private readonly HttpRestClient client;
        private readonly string serviceName;

        public ContactUsService(HttpRestClient client, string serviceName)
        {
            this.client = client;
            this.serviceName = serviceName;
        }

        /// <summary>
        /// 获取联系方式
        /// </summary>
        public async Task<ApiResponse<ContactUsItemDto>> GetContactUsMsgAsync()
        {
            // The reply's Result is a single object, not a list.
            var request = new BaseRequest { Method = Method.GET, Route = $"api/{serviceName}/GetContactUsMsg" };
            // On a non-200 reply the envelope has Status false and a null Result.
            return await client.ExecuteAsync<ContactUsItemDto>(request);
        }

        /// <summary>
        /// 离线获取联系方式
        /// </summary>
        public ContactUsItemDto GetContactUsMsgOffline()
        {
            // Only the first element is used; an empty Body makes First throw
            // InvalidOperationException.
            return OffLineData.Load<ContactUsItemDto>("asserts/contactusitemsdatas.xml").First();
        }
    }
}
