/*
 * Shows the development tools of one category at a time, with a title in the current language and
 * a manual link on each item. Choosing a category index loads that category's items from the
 * offline service. Only after that load finishes does it request the category's manuals online and
 * copy each matching manual link onto the item with the same title. A second command opens a
 * manual link in the default handler after checking that it is an absolute http or https address.
 * The constructor selects index 0, so the Emulator category is loaded at start-up.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;
using DordaTia.CodeAssistant.Common;
using DordaTia.CodeAssistant.Service;
using DordaTia.CodeAssistant.Shared.Models.DevelopTool;
using DordaTia.CodeAssistant.Shared.Models.ToolSheet;
using DordaTia.CodeAssistant.Views;

namespace DordaTia.CodeAssistant.ViewModels
{
    class DevelopToolViewModel : NotifyBase
    {
        private readonly DevelopToolService service =
            new DevelopToolService(new HttpRestClient(), "DevelopTool");//DevelopTool服务对象
        private readonly ToolSheetService toolSheetService =
            new ToolSheetService(new HttpRestClient(), "ToolSheet");
        private string toolTitle;
        private ObservableCollection<DevelopToolItemDto> toolItemList =
            new ObservableCollection<DevelopToolItemDto>();//当前开发工具信息集合
        /// <summary>
        /// Replaced as a whole by GetTypeToolSheet, and the property setter raises no change
        /// notification.
        /// </summary>
        private List<ToolSheetItemDto> toolSheetItemDtos = new List<ToolSheetItemDto>();//使用手册集合

        public DevelopToolViewModel()
        {
            SelectModelCommand = new CommandBase();
            SelectModelCommand.DoExecute = SelectModelFunction;
            SelectModelCommand.DoCanExecute = o => true;
            ToolSheetCommand = new CommandBase();
            ToolSheetCommand.DoExecute = ToolSheetFunction;
            ToolSheetCommand.DoCanExecute = o => true;
            // Runs the same path as the command with index 0. The method is async void, so the
            // constructor does not wait for the load.
            SelectModelFunction(0);
        }

        #region >通用属性<

        public string ToolTitle
        {
            get => toolTitle;
            set
            {
                toolTitle = value;
                DoNotify("ToolTitle");
            }
        }
        public ObservableCollection<DevelopToolItemDto> ToolItemList
        {
            get => toolItemList;
            set
            {
                toolItemList = value;
                DoNotify("ToolItemList");
            }
        }
        public List<ToolSheetItemDto> ToolSheetItemDtos
        {
            get => toolSheetItemDtos;
            set => toolSheetItemDtos = value;
        }
        #endregion

        #region >命令方法<

        /// <summary>
        /// 开发工具模型选择命令
        /// </summary>
        public CommandBase SelectModelCommand { get; set; }
        private async void SelectModelFunction(object obj)
        {
            // Convert.ToInt32 accepts an int or numeric text from the command parameter, and a
            // null parameter becomes 0. Negative values return early, and values above 5 fall to
            // the default case and change nothing.
            int index = Convert.ToInt32(obj);
            if (index < 0)
            {
                return;
            }
            // Each case sets ToolTitle by language, then loads items and manuals for one type key.
            // For index 3, for example, the title is 红外仿真板 or Infrared and the key passed on is
            // Infrared.
            switch (index)
            {
                case 0://仿真器
                    if(App.ObjZhSc)
                    {
                        ToolTitle = "仿真器";
                    }
                    else
                    {
                        ToolTitle = "Emulator";
                    }
                    // The item list must be loaded before GetTypeToolSheet runs, because manual
                    // links are copied only onto the items in ToolItemList at that moment.
                    await GetSingleTypeModelsOffline("Emulator");
                    GetTypeToolSheet("Emulator");
                    break;
                case 1://烧录器
                    if (App.ObjZhSc)
                    {
                        ToolTitle = "烧录器";
                    }
                    else
                    {
                        ToolTitle = "Writer";
                    }
                    await GetSingleTypeModelsOffline("Writer");
                    GetTypeToolSheet("Writer");
                    break;
                case 2://TS仿真板
                    if (App.ObjZhSc)
                    {
                        ToolTitle = "触摸仿真板";
                    }
                    else
                    {
                        ToolTitle = "TouchKit";
                    }
                    await GetSingleTypeModelsOffline("TouchKit");
                    GetTypeToolSheet("TouchKit");
                    break;
                case 3://IR仿真板
                    if (App.ObjZhSc)
                    {
                        ToolTitle = "红外仿真板";
                    }
                    else
                    {
                        ToolTitle = "Infrared";
                    }
                    await GetSingleTypeModelsOffline("Infrared");
                    GetTypeToolSheet("Infrared");
                    break;
                case 4://其他仿真板
                    if (App.ObjZhSc)
                    {
                        ToolTitle = "其他仿真板";
                    }
                    else
                    {
                        ToolTitle = "Others";
                    }
                    await GetSingleTypeModelsOffline("Others");
                    GetTypeToolSheet("Others");
                    break;
                case 5://BLDC仿真板
                    if (App.ObjZhSc)
                    {
                        // Both language branches use the same title for this category.
                        ToolTitle = "BLDC Demoboard";
                    }
                    else
                    {
                        ToolTitle = "BLDC Demoboard";
                    }
                    await GetSingleTypeModelsOffline("BLDC");
                    GetTypeToolSheet("BLDC");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 使用手册命令
        /// </summary>
        public CommandBase ToolSheetCommand { get; set; }
        private void ToolSheetFunction(object obj)
        {
            Uri link = null;
            // The link must be non-null, parse as an absolute URI and use http or https. Text such
            // as "manual.pdf" fails the parse and an ftp address fails the scheme test, and both
            // show the not-found message.
            if (obj == null
                || !Uri.TryCreate(obj.ToString(), UriKind.Absolute, out link)
                || (link.Scheme != Uri.UriSchemeHttp && link.Scheme != Uri.UriSchemeHttps))
            {
                if(App.ObjZhSc)
                {
                    UMessageBox.Show("提示：", "未找到相关使用手册...！");
                }
                else
                {
                    UMessageBox.Show("Message:", "No User Manual found!");
                }
                return;
            }
            // Opens the normalized form of the validated address.
            Process.Start(link.AbsoluteUri);
        }
        #endregion

        #region >函数方法<

        /// <summary>
        /// 获取指定类型模型数据
        /// </summary>
        private async void GetSingleTypeModels(string type)
        {
            try
            {
                // Online variant: rebuilds ToolItemList on success and navigates to "LoadingMask"
                // on an unsuccessful status or any exception. The mask is cleared in finally in
                // every case.
                GlobalHandler.SetLoadMask(true);//开启遮罩
                var res = await service.GetSingleDevelopToolAsync(type);//获取请求结果
                if (res.Status)
                {
                    ToolItemList.Clear();
                    foreach (var item in res.Result)
                    {
                        ToolItemList.Add(item);
                    }
                    await Task.Delay(100);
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


        /// <summary>
        /// 获取指定类型模型数据(离线)
        /// </summary>
        private async Task GetSingleTypeModelsOffline(string type)
        {
            try
            {
                GlobalHandler.SetLoadMask(true);//开启遮罩
                // Clearing before the await empties the list while the background read runs, and
                // the items are added afterwards on the caller's context.
                ToolItemList.Clear();
                foreach (var item in await Task.Run(() => service.GetSingleDevelopToolOffline(type)))
                {
                    ToolItemList.Add(item);
                }
            }
            finally
            {
                // There is no catch, so an exception from the read reaches the awaiting
                // SelectModelFunction after the mask is cleared, and the manuals are then not
                // requested.
                GlobalHandler.SetLoadMask(false);//关闭遮罩
            }
        }

        /// <summary>
        /// 获取对应工具使用手册(在线)
        /// </summary>
        /// <param name="type"></param>
        private async void GetTypeToolSheet(string type)
        {
            try
            {
                // Not awaited by SelectModelFunction, so the links are filled in after the command
                // has returned. Any exception here is swallowed by the empty catch, and an
                // unsuccessful status leaves the links unchanged.
                var res = await toolSheetService.GetTypeToolSheetAsync(type);//获取请求结果
                if (res.Status)
                {
                    ToolSheetItemDtos = res.Result;
                    // Every manual's Name is compared with every item's Title. If several manuals
                    // share a title, the last one wins, and items with no match keep their earlier
                    // link.
                    foreach (var itemTools in ToolItemList)
                    {
                        foreach (var item in ToolSheetItemDtos)
                        {
                            if (item.Name == itemTools.Title)
                            {
                                // App.ObjZhSc selects the Chinese link when true and the English
                                // one otherwise.
                                if(App.ObjZhSc)
                                {
                                    itemTools.ToolSheetLink = item.ToolSheetLink;
                                }
                                else
                                {
                                    itemTools.ToolSheetLink = item.ToolSheetLinkEn;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        #endregion
    }
}
