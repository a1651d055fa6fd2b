/*
 * Holds one contact record for binding, filled at construction from the service's offline read,
 * and opens a link passed to its command. The online loader uses the same loading mask but sends
 * failures to the "LoadingMask" navigation, and TestModel fills the same record with example
 * values.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Documents;
using DordaTia.CodeAssistant.Common;
using DordaTia.CodeAssistant.Service;
using DordaTia.CodeAssistant.Shared.Models.ContactUs;

namespace DordaTia.CodeAssistant.ViewModels
{
    class ContactUsViewModel : NotifyBase
    {
        private readonly ContactUsService service =
            new ContactUsService(new HttpRestClient(), "ContactUs");//ContactUs服务对象
        private ContactUsItemDto contactUsItems = new ContactUsItemDto();
        public ContactUsViewModel()
        {
            ClickWebCommand = new CommandBase();
            ClickWebCommand.DoExecute = ClickWebFunction;
            ClickWebCommand.DoCanExecute = o => true;
            // Not awaited, so ContactUsItems is replaced, with a change notification, once the
            // background read returns.
            GetContactUsMsgModelOffline();
        }
        #region >通用属性<
        public ContactUsItemDto ContactUsItems
        {
            get => contactUsItems;
            set
            {
                contactUsItems = value;
                DoNotify("ContactUsItems");
            }
        }
        #endregion
        #region >函数方法<
        public CommandBase ClickWebCommand { get; set; }
        private void ClickWebFunction(object obj)
        {
            // The Hyperlink only holds the parsed Uri. The Uri constructor runs before the try,
            // and only errors from starting the process are ignored.
            Hyperlink link = new Hyperlink();
            link.NavigateUri = new System.Uri(obj.ToString());
            if (link != null)
            {
                try
                {
                    Process.Start(new ProcessStartInfo(link.NavigateUri.AbsoluteUri));
                }
                catch { }
            }
        }
        private async void GetContactUsMsgModel()
        {
            try
            {
                GlobalHandler.SetLoadMask(true);//开启遮罩
                var res = await service.GetContactUsMsgAsync();//获取请求结果
                if (res.Status)
                {
                    // The whole record is replaced through the property, so bound views refresh
                    // from a single notification.
                    ContactUsItems = res.Result;
                }
                else
                {
                    GlobalHandler.SetNavChanged("LoadingMask");
                }
            }
            catch (Exception)
            {
                GlobalHandler.SetNavChanged("LoadingMask");
            }
            finally
            {
                GlobalHandler.SetLoadMask(false);//关闭遮罩
            }
        }
        private async Task GetContactUsMsgModelOffline()
        {
            try
            {
                GlobalHandler.SetLoadMask(true);//开启遮罩
                // The mask is cleared in finally, and an exception from the read then propagates
                // to the caller.
                ContactUsItems = await Task.Run(() => service.GetContactUsMsgOffline());
            }
            finally
            {
                GlobalHandler.SetLoadMask(false);//关闭遮罩
            }
        }
        private void TestModel()
        {
            // The field and the property refer to the same object, so every value lands on the
            // record that is currently bound.
            contactUsItems.Company = "示例电子科技有限公司";
            ContactUsItems.SalesMail = "sales@example-electronics.example";
            ContactUsItems.FaeMail = "fae@example-electronics.example";
            ContactUsItems.TaobaoLink = "https://shop.example";
            ContactUsItems.WebSite = "https://www.example-electronics.example";
            ContactUsItems.Address = "示例省示例市开发区示例产业园一栋一楼";
            ContactUsItems.QqGroup1 = "000000000";
        }
        #endregion

    }
}
