/*
 * Shows the app's own version, the version history entries and a summed request count. The
 * constructor reads the assembly version, then starts the offline history load and the online
 * count request without awaiting either, so both fill in after construction. HistoryItems is
 * cleared and refilled in place, so bound views see each change.
 */
using DordaTia.CodeAssistant.Common;
using DordaTia.CodeAssistant.Service;
using DordaTia.CodeAssistant.Shared.Models.GuideSelect;
using DordaTia.CodeAssistant.Shared.Models.HistoryVersion;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;

namespace DordaTia.CodeAssistant.ViewModels
{
    class HistoryVersionViewModel : NotifyBase
    {
        private HistoryVersionService service = new HistoryVersionService(new HttpRestClient(), "HistoryVersion");
        private RequestCountService requestCountService = new RequestCountService(new HttpRestClient(), "RequestCount");

        private ObservableCollection<HistoryVersionItemDto> historyItems = new ObservableCollection<HistoryVersionItemDto>();

        private string version;

        private int totalCounts;

        public HistoryVersionViewModel()
        {
            Version = Application.ResourceAssembly.GetName().Version.ToString();

            //自启动获取本地离线数据
            GetHistoryVersionMsgModelsOffline();

            //获取下载总次数
            GetAllRequestCount();

        }

        public ObservableCollection<HistoryVersionItemDto> HistoryItems
        {
            get => historyItems;
            set
            {
                historyItems = value;
                DoNotify("HistoryItems");
            }
        }
        public string Version
        {
            get => version;
            set
            {
                version = value;
                DoNotify("Version");
            }
        }
        public int TotalCounts
        {
            get => totalCounts;
            set
            {
                totalCounts = value;
                DoNotify("TotalCounts");
            }
        }

        /// <summary>
        /// Adds each returned Count onto TotalCounts, which starts at 0, so counts 3 and 5 give 8,
        /// with one change notification per addition. Failures are ignored and leave the total at
        /// whatever it had reached.
        /// </summary>
        private async void GetAllRequestCount()
        {
            try
            {
                var responseResult = await requestCountService.GetAllRequestCountAsync();

                if (responseResult.Status)
                {
                    foreach (var item in responseResult.Result)
                    {
                        TotalCounts += item.Count;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Online variant: it replaces the list on success and marks the first entry IsNew. An
        /// empty result makes HistoryItems[0] throw, which lands in the catch and, like a false
        /// status, invokes SetNavChanged with "LoadingMask".
        /// </summary>
        private async void GetHistoryVersionMsgModels()
        {
            try
            {
                GlobalHandler.SetLoadMask.Invoke(true);
                var data = await service.GetHistoryVersionMsgAsync();

                if (data.Status)
                {
                    HistoryItems.Clear();

                    foreach (var item in data.Result)
                    {
                        HistoryItems.Add(item);
                    }

                    HistoryItems[0].IsNew = true;
                }
                else
                {
                    GlobalHandler.SetNavChanged.Invoke("LoadingMask");
                }
            }
            catch (System.Exception)
            {
                GlobalHandler.SetNavChanged.Invoke("LoadingMask");
            }
            finally
            {
                GlobalHandler.SetLoadMask.Invoke(false);
            }
        }

        /// <summary>
        /// Reads the local history on a worker thread. Errors have no catch here and go to the
        /// caller, and the constructor does not await the returned task, so nothing there handles
        /// them.
        /// </summary>
        private async Task GetHistoryVersionMsgModelsOffline()
        {
            try
            {
                GlobalHandler.SetLoadMask.Invoke(true);
                HistoryItems.Clear();

                var data = await Task.Run(() =>
                {
                    return service.GetHistoryVersionMsgOffline();
                });

                foreach (var item in data)
                {
                    HistoryItems.Add(item);
                }
            }
            finally
            {
                GlobalHandler.SetLoadMask.Invoke(false);
            }
        }
    }
}
