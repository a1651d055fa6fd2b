/*
 * Backs a home page: it rotates a two-image carousel index every four seconds, shows a fixed list
 * of quick links, and loads news and product lists from HTTP services into observable collections
 * that the view binds to. The parameterless constructor wires four commands, starts the timer,
 * fills the links and starts two loads without awaiting them. The int constructor only loads one
 * news item into SelectNewsItem. The online loads turn on a global loading mask, refill their
 * collection on success, request navigation to "LoadingMask" on failure or exception, and always
 * turn the mask off in finally. Commands either open URLs through the OS shell or hand a page name
 * and id to GlobalHandler.
 */
using DordaTia.CodeAssistant.Common;
using DordaTia.CodeAssistant.Service;
using DordaTia.CodeAssistant.Shared.Models.HomePage;
using DordaTia.CodeAssistant.Shared.Models.Products;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Documents;
using System.Windows.Threading;

namespace DordaTia.CodeAssistant.ViewModels
{
    class HomePageViewModel : NotifyBase
    {
        /// <summary>
        /// Current carousel position, kept in the range 0 to ImageList.Count - 1 by
        /// DispatcherTimer_Tick.
        /// </summary>
        private int index;
        /// <summary>
        /// The collections are created up front so the constructor and the loaders can Clear and
        /// Add on them before any data arrives.
        /// </summary>
        private ObservableCollection<ProductsItemDto> homeProductsItems = new ObservableCollection<ProductsItemDto>();
        private ObservableCollection<HomeNewsItemDto> homeNewsItems = new ObservableCollection<HomeNewsItemDto>();
        private ObservableCollection<HomeWebLinkDto> homeLinksItems = new ObservableCollection<HomeWebLinkDto>();
        private HomePageService hpService = new HomePageService(new HttpRestClient(), "HomePage");
        private ShowProductsService spService = new ShowProductsService(new HttpRestClient(), "ShowProducts");
        /// <summary>
        /// A DispatcherTimer raises Tick on the dispatcher of the thread that created it, so Index
        /// changes and their notifications happen on that thread.
        /// </summary>
        private DispatcherTimer dispatcherTimer = new DispatcherTimer() { Interval = new TimeSpan(0, 0, 4) };

        public HomePageViewModel()
        {
            // All four commands report CanExecute as true for any parameter.
            SelectImageCommand = new CommandBase();
            SelectImageCommand.DoExecute = SelectImageFunction;
            SelectImageCommand.DoCanExecute = o => true;

            SelectNewsCommand = new CommandBase();
            SelectNewsCommand.DoExecute = SelectNewsFunction;
            SelectNewsCommand.DoCanExecute = o => true;

            SelectProductsCommand = new CommandBase();
            SelectProductsCommand.DoExecute = SelectProductsFunction;
            SelectProductsCommand.DoCanExecute = o => true;

            ClickLinkCommand = new CommandBase();
            ClickLinkCommand.DoExecute = ClickLinkFunction;
            ClickLinkCommand.DoCanExecute = o => true;

            // SelectImageFunction handles parameters 0 and 1, which match the two positions in
            // this list.
            ImageList = new List<string>();
            ImageList.Add("pack://application:,,,/DordaTia.CodeAssistant.Resource;component/HomePage/Img001.jpg");
            ImageList.Add("pack://application:,,,/DordaTia.CodeAssistant.Resource;component/HomePage/Img002.jpg");

            // Tick is subscribed before Start, so the first tick, four seconds later, already
            // advances Index.
            dispatcherTimer.Tick += DispatcherTimer_Tick;
            dispatcherTimer.Start();
            #region [ Home Web Link Items ]
            //添加快捷跳转链接
            HomeLinksItems.Add(new HomeWebLinkDto()
            {
                Name = "产品专区",
                Description = "示例MCU搜索、规格书",
                Color = "#38A1DB",
                Icon = "&#xe661;",
                Link = "https://www.mcu-vendor.example/cn/product/index.aspx"
            });
            HomeLinksItems.Add(new HomeWebLinkDto()
            {
                Name = "产品选型表",
                Description = "示例MCU最新选型表",
                Color = "#00B894",
                Icon = "&#xe663;",
                Link = "https://www.mcu-vendor.example/cn/product/method.aspx?num=1"
            });
            HomeLinksItems.Add(new HomeWebLinkDto()
            {
                Name = "应用须知",
                Description = "示例MCU工程应用须知",
                Color = "#FC9F2C",
                Icon = "&#xe64e;",
                Link = "https://www.mcu-vendor.example/cn/technical/index.aspx?kind=19"
            });
            HomeLinksItems.Add(new HomeWebLinkDto()
            {
                Name = "开发工具",
                Description = "IDE & Writer 等工具下载",
                Color = "#9980FA",
                Icon = "&#xe678;",
                Link = "https://www.mcu-vendor.example/cn/technical/index.aspx?kind=36"
            });
            HomeLinksItems.Add(new HomeWebLinkDto()
            {
                Name = "B站视频",
                Description = "产品、工具教学与应用",
                Color = "#FD5D8E",
                Icon = "&#xe685;",
                Link = "https://space.bilibili.com/0000000000"
            });
            HomeLinksItems.Add(new HomeWebLinkDto()
            {
                Name = "淘宝店铺",
                Description = "购买烧录器、仿真器",
                Color = "#EE5A24",
                Icon = "&#xe631;",
                Link = "https://shop000000000.taobao.com/"
            });
            // This entry's Link is the plain string "ContactUs", not a URL; ClickLinkFunction
            // checks for exactly this value and navigates inside the app instead of opening a
            // browser.
            HomeLinksItems.Add(new HomeWebLinkDto()
            {
                Name = "交流与反馈",
                Description = "QQ讨论群、邮箱、公众号",
                Color = "#2E86DE",
                Icon = "&#xe669;",
                Link = "ContactUs"
            });
            #endregion
            // Both methods are async void, so they run at the same time and the constructor
            // returns before either finishes; each one catches its own exceptions.
            GetAllContentsModels();
            GetAllProductsModels();
        }

        /// <summary>
        /// 新闻详情页（Notification）用：只载入这一条新闻
        /// </summary>
        public HomePageViewModel(int id)
        {
            // Only this load runs here: no commands, timer, image list or links are set up, so
            // those properties stay null or empty in this instance.
            GetSingleNewsModels(id);
        }
        #region [ 公共方法 ]
        public List<string> ImageList { get; set; }
        /// <summary>
        /// The setter notifies on every assignment, even when the value is unchanged.
        /// </summary>
        public int Index
        {
            get { return index; }
            set
            {
                index = value;
                DoNotify("Index");
            }
        }
        /// <summary>
        /// Assigning a new collection notifies the view; the loaders instead clear and refill the
        /// existing instance, so bindings keep the same object.
        /// </summary>
        public ObservableCollection<ProductsItemDto> HomeProductsItems
        {
            get { return homeProductsItems; }
            set
            {
                homeProductsItems = value;
                DoNotify("HomeProductsItems");
            }
        }
        public ObservableCollection<HomeNewsItemDto> HomeNewsItems
        {
            get { return homeNewsItems; }
            set
            {
                homeNewsItems = value;
                DoNotify("HomeNewsItems");
            }
        }
        public ObservableCollection<HomeWebLinkDto> HomeLinksItems
        {
            get { return homeLinksItems; }
            set
            {
                homeLinksItems = value;
                DoNotify("HomeLinksItems");
            }
        }
        private HomeNewsItemDto selectNewsItem;

        public HomeNewsItemDto SelectNewsItem
        {
            get { return selectNewsItem; }
            set
            {
                selectNewsItem = value;
                DoNotify("SelectNewsItem");
            }
        }

        /// <summary>
        /// Wraps around the image list: with two images, Index 0 becomes 1, then 1 is not less than
        /// 1, so it resets to 0.
        /// </summary>
        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (Index < ImageList.Count - 1)
            {
                Index++;
            }
            else
            {
                Index = 0;
            }
        }
        #region [ 获取新闻和产品信息 ]
        /// <summary>
        /// Fetches all news; async void means callers cannot await it, so every error path is
        /// handled inside.
        /// </summary>
        private async void GetAllContentsModels()
        {
            try
            {
                GlobalHandler.SetLoadMask(true);
                var result = await hpService.GetAllNewsAsync();
                // When Status is false the collection is left unchanged and navigation to
                // "LoadingMask" is requested.
                if (result.Status)
                {
                    HomeNewsItems.Clear();
                    foreach (HomeNewsItemDto item in result.Result)
                    {
                        HomeNewsItems.Add(item);
                    }
                    // Returning from inside try still runs finally, so the mask is cleared on
                    // every path.
                    return;
                }
                GlobalHandler.SetNavChanged("LoadingMask");
                return;
            }
            catch (Exception)
            {
                GlobalHandler.SetNavChanged("LoadingMask");                
                return;
            }
            finally
            {
                GlobalHandler.SetLoadMask(false);
            }
        }
        /// <summary>
        /// Unlike the online loaders there is no catch, so an exception from either service call
        /// reaches the awaiting caller after finally clears the mask.
        /// </summary>
        private async Task GetAllContentsModelsOffline()
        {
            try
            {
                GlobalHandler.SetLoadMask(true);
                //离线状态下可能无法执行加载过程，这里使用异步Task.Run访问服务层
                var news = await Task.Run(() => { return hpService.GetAllNewsOffline(); });
                // The products read starts only after the news read has finished; both collections
                // are refilled after both reads complete.
                var products = await Task.Run(() => { return spService.GetAllProductsOffline(); });
                HomeNewsItems.Clear();
                foreach (HomeNewsItemDto item in news)
                {
                    HomeNewsItems.Add(item);
                }
                HomeProductsItems.Clear();
                foreach (ProductsItemDto item in products)
                {
                    HomeProductsItems.Add(item);
                }
                return;
            }
            finally
            {
                GlobalHandler.SetLoadMask(false);
            }
        }
        /// <summary>
        /// Same flow as GetAllContentsModels, but it stores a single DTO in SelectNewsItem.
        /// </summary>
        private async void GetSingleNewsModels(int id)
        {
            try
            {
                GlobalHandler.SetLoadMask(true);
                var result = await hpService.GetSingleNewsAsync(id);
                if (result.Status)
                {
                    SelectNewsItem = result.Result;
                    return;
                }
                GlobalHandler.SetNavChanged("LoadingMask");
                return;
            }
            catch (Exception)
            {
                GlobalHandler.SetNavChanged("LoadingMask");
                return;
            }
            finally
            {
                GlobalHandler.SetLoadMask(false);
            }
        }
        /// <summary>
        /// Runs synchronously and shows no mask; a null result leaves the current SelectNewsItem in
        /// place.
        /// </summary>
        private void GetSingleNewsModelsOffline(int id)
        {
            var result = hpService.GetSingleNewsOffline(id);
            if (result != null)
            {
                SelectNewsItem = result;
            }
        }
        /// <summary>
        /// Same success, failure and finally flow as GetAllContentsModels, applied to
        /// HomeProductsItems.
        /// </summary>
        private async void GetAllProductsModels()
        {
            try
            {
                GlobalHandler.SetLoadMask(true);
                var result = await spService.GetAllProductsAsync();
                if (result.Status)
                {
                    HomeProductsItems.Clear();
                    foreach (ProductsItemDto item in result.Result)
                    {
                        HomeProductsItems.Add(item);
                    }
                    return;
                }
                GlobalHandler.SetNavChanged("LoadingMask");
                return;
            }
            catch (Exception)
            {
                GlobalHandler.SetNavChanged("LoadingMask");
                return;
            }
            finally
            {
                GlobalHandler.SetLoadMask(false);
            }
        }

        #endregion 
        #endregion
        #region [ SelectImage 命令逻辑 ]
        public CommandBase SelectImageCommand { get; set; }
        private void SelectImageFunction(object obj)
        {
            // Convert.ToInt32 turns a null parameter into 0, so null takes case 0; any other
            // number falls through to default and does nothing.
            switch (Convert.ToInt32(obj))
            {
                case 0:
                    Process.Start("https://www.mcu-distributor.example/");
                    break;
                case 1:
                    Process.Start("http://tw.mcu-vendor.example/");
                    break;
                default:
                    break;
            }

        }
        #endregion
        #region [ SelectNews 命令逻辑 ]
        public CommandBase SelectNewsCommand { get; set; }
        /// <summary>
        /// Null parameters and parameters whose ToString is empty are ignored; any other value is
        /// converted to an int id and passed with the "Notification" target.
        /// </summary>
        private void SelectNewsFunction(object obj)
        {
            if (obj != null)
            {
                if (!string.IsNullOrEmpty(obj.ToString()))
                {
                    //查看新闻详情
                    GlobalHandler.SetNewsChanged("Notification", Convert.ToInt32(obj));
                }
            }
        }
        #endregion

        #region [ SelectProducts 命令逻辑 ]
        public CommandBase SelectProductsCommand { get; set; }
        /// <summary>
        /// Same checks as SelectNewsFunction, but the id is sent with the "ProductsFrm" target,
        /// still through SetNewsChanged.
        /// </summary>
        private void SelectProductsFunction(object obj)
        {
            if (obj != null)
            {
                if (!string.IsNullOrEmpty(obj.ToString()))
                {
                    //查看产品详情
                    GlobalHandler.SetNewsChanged("ProductsFrm", Convert.ToInt32(obj));
                }
            }
        }
        #endregion

        #region [ ClickLink 命令逻辑 ]
        public CommandBase ClickLinkCommand { get; set; }
        /// <summary>
        /// Handles both internal navigation and external links; any exception, such as from a null
        /// parameter, a malformed URI or a failed process start, is caught and ignored, so the
        /// command then does nothing.
        /// </summary>
        private void ClickLinkFunction(object obj)
        {
            try
            {

                // The parameter is compared as a string with the "ContactUs" value used by the
                // last link entry.
                if (obj.ToString() == "ContactUs")
                {
                    GlobalHandler.SetNavChanged("ContactUsFrm");
                }
                else
                {
                    Hyperlink hyperlink = new Hyperlink();
                    // new Uri(string) accepts only absolute URIs; a relative or malformed string
                    // throws UriFormatException, which the empty catch absorbs.
                    hyperlink.NavigateUri = new Uri(obj.ToString());
                    if (hyperlink != null)
                    {
                        // The absolute URI is started as a process, so the OS opens it with the
                        // default handler for its scheme.
                        Process.Start(new ProcessStartInfo(hyperlink.NavigateUri.AbsoluteUri));
                    }
                }
            }
            catch
            {

            }
        }
        #endregion
    }
}
