/*
 * Contact details shown to the user, all as strings; the offline service fills one from a single
 * XML element.
 */
namespace DordaTia.CodeAssistant.Shared.Models.ContactUs
{
    public class ContactUsItemDto
    {
        public string Company { get; set; }

        public string SalesMail { get; set; }

        public string FaeMail { get; set; }

        public string TaobaoLink { get; set; }

        public string WebSite { get; set; }

        public string Address { get; set; }

        public string QqGroup1 { get; set; }
    }
}
