/*
 * Drives the main window's state. It swaps the page shown in MainContent by building view classes
 * by name through reflection, shows or hides a loading overlay, and sets UI-language flags from
 * App.ObjZhSc. It checks a version service, compares the server's version with the running
 * assembly, then downloads, unpacks and launches a packaged installer while a progress dialog is
 * shown. On startup the constructor wires the commands, publishes three callbacks on GlobalHandler
 * so other views can navigate or toggle the mask, opens the first page, and starts two
 * fire-and-forget async calls. IsClose is raised wherever the flow ends by leaving the
 * application.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows;
using AutoUpdaterDotNET;
using DordaTia.CodeAssistant.Service;
using Newtonsoft.Json;
using System.Linq;
using System.IO.Compression;
using System.Threading;
using System.Reflection;
using DordaTia.CodeAssistant.Shared.Models.RequestCount;
using DordaTia.CodeAssistant.Shared.Models.LatestVersion;
using System.Windows.Controls;
using DordaTia.CodeAssistant.Views;
using DordaTia.CodeAssistant.Common;
using System.ComponentModel;
using System.Runtime.Remoting.Services;
using System.Windows.Media.Animation;

namespace DordaTia.CodeAssistant.ViewModels
{
    /// <summary>
    /// Bindable state and commands for the main window; every settable property raises change
    /// notification through DoNotify with its own name, so bindings refresh on each assignment.
    /// </summary>
    internal class MainViewModel : NotifyBase
    {
        /// <summary>
        /// Update feed address passed to each ReseUpdater call in the AutoUpdater result handler.
        /// </summary>
        private const string updateUri = "http://assist.vendor.example/Update/Update.xml";

        #region Services

        /// <summary>
        /// Both services take their own HttpRestClient plus a string that goes to the service; they
        /// are created with the view model and reused by every call.
        /// </summary>
        private RequestCountService service = new RequestCountService(new HttpRestClient(), "RequestCount");
        private VersionDataService versionDataService = new VersionDataService(new HttpRestClient(), "VersionData");
        #endregion

        /// <summary>
        /// Commands are wired first and the GlobalHandler callbacks are published before any page
        /// is built, so a page created by the navigation below can already call back into this
        /// instance.
        /// </summary>
        public MainViewModel()
        {
            this.NavChangedCommand = new CommandBase()
            {
                DoExecute = this.NavChangedFunction,
                DoCanExecute = o => true
            };
            UpdateSoftCommand = new CommandBase()
            {
                DoExecute = this.UpdateSoftFunction,
                DoCanExecute = o => true
            };
            GetCountsCommand = new CommandBase()
            {
                DoExecute = this.GetCountsFunction,
                DoCanExecute = o => true
            };

            LineModeSelectCommand = new CommandBase()
            {
                DoExecute = this.LineModeSelectFunction,
                DoCanExecute = o => true
            };
            // These delegates route calls from other views back to this view model: the loading
            // mask, navigation by view name, and navigation to a view built with an integer id.
            GlobalHandler.SetLoadMask = SetLoadingMask;
            GlobalHandler.SetNavChanged = SetNavChangedFunc;
            GlobalHandler.SetNewsChanged = SetNewsChangedFunc;
            // Shows the version of the WPF resource assembly; GetVersionDataMsg compares against
            // the executing assembly's version instead.
            VersionNum = Application.ResourceAssembly.GetName().Version.ToString();
            GetLangMode();
            // The start page depends on the UI language: HomePageFrm when App.ObjZhSc is true,
            // BaseDemoFrm otherwise.
            if (App.ObjZhSc)
            {
                NavChangedFunction("HomePageFrm");
            }
            else
            {
                NavChangedFunction("BaseDemoFrm");
            }
            // Both calls are async void and are not awaited, so the constructor returns once each
            // reaches its first await; their results arrive later and land only in bound
            // properties or dialogs. Passing false keeps the version check quiet unless a popup is
            // required.
            UpdateRequestCount();
            GetVersionDataMsg(false);
        }

        /// <summary>
        /// Maps App.ObjZhSc onto the language selector: Chinese leaves SecondCheck false, English
        /// sets it true, and LangSelect starts equal to LangRead.
        /// </summary>
        private void GetLangMode()
        {
            if (App.ObjZhSc)
            {
                LangRead = "Chinese";
                SecondCheck = false;
            }
            else
            {
                LangRead = "English";
                SecondCheck = true;
            }
            LangSelect = LangRead;
        }

        #region Public Property
        /// <summary>
        /// The page currently hosted by the main window; NavChangedFunction and SetNewsChangedFunc
        /// replace it with a newly built instance on every navigation.
        /// </summary>
        private FrameworkElement _mainContent;
        public FrameworkElement MainContent
        {
            get { return _mainContent; }
            set
            {
                _mainContent = value;
                DoNotify("MainContent");
            }
        }
        /// <summary>
        /// Visibility of the loading overlay, paired with LoadingZIndex; both are set together only
        /// by SetLoadingMask.
        /// </summary>
        private Visibility _loadingVisbible = Visibility.Collapsed;
        public Visibility LoadingVisbible
        {
            get { return _loadingVisbible; }
            set
            {
                _loadingVisbible = value;
                DoNotify("LoadingVisbible");
            }
        }
        private int _loadingZIndex;
        public int LoadingZIndex
        {
            get { return _loadingZIndex; }
            set
            {
                _loadingZIndex = value;
                DoNotify("LoadingZIndex");
            }
        }
        private string versionNum;
        public string VersionNum
        {
            get { return versionNum; }
            set
            {
                versionNum = value;
                DoNotify("VersionNum");
            }
        }
        /// <summary>
        /// Set true when either update path finds a server version above the installed one, and
        /// false when the versions match.
        /// </summary>
        private bool hasNewVersion;
        public bool HasNewVersion
        {
            get { return hasNewVersion; }
            set
            {
                hasNewVersion = value;
                DoNotify("HasNewVersion");
            }
        }
        private string newVersionNum;
        public string NewVersionNum
        {
            get { return newVersionNum; }
            set
            {
                newVersionNum = value;
                DoNotify("NewVersionNum");
            }
        }
        /// <summary>
        /// Raised to true at every point where an update flow ends by leaving the application: a
        /// forced update, an accepted download, a declined forced update, or after the installer
        /// starts.
        /// </summary>
        private bool isClose;
        public bool IsClose
        {
            get
            {
                return isClose;
            }
            set
            {
                isClose = value;
                DoNotify("IsClose");
            }
        }
        private string langSelect;
        public string LangSelect
        {
            get { return langSelect; }
            set
            {
                langSelect = value;
                DoNotify("LangSelect");
            }
        }

        private string langRead;
        public string LangRead
        {
            get { return langRead; }
            set
            {
                langRead = value;
                DoNotify("LangRead");
            }
        }

        /// <summary>
        /// True when English is the current language, false for Chinese, as set by GetLangMode.
        /// </summary>
        private bool secondCheck;

        public bool SecondCheck
        {
            get { return secondCheck; }
            set
            {
                secondCheck = value;
                DoNotify("SecondCheck");
            }
        }

        /// <summary>
        /// Suppresses the first silent result of the AutoUpdater check: the first "no update" or
        /// error result only sets this flag, and later results show their message box.
        /// </summary>
        public bool IsWarn
        {
            get; set;
        }
        #endregion

        #region Commands
        public CommandBase NavChangedCommand { set; get; }
        /// <summary>
        /// Before swapping pages, closes every open window titled "DiagramFrm". The loop walks a
        /// copied array from the last index down to zero, so closing a window cannot disturb the
        /// collection being iterated.
        /// </summary>
        private void NavChangedFunction(object obj)
        {
            //切换窗口查看器
            Window[] listWindow = Application.Current.Windows.Cast<Window>().ToArray();
            int indexWindow = listWindow.Length;
            while (indexWindow-- > 0)
            {
                Window itemWindow = listWindow[indexWindow];
                if (itemWindow.Title == "DiagramFrm")
                {
                    itemWindow.Close();
                }
            }
            // The argument must be the simple class name of a view in the Views namespace with a
            // public parameterless constructor. Type.GetType returns null for an unknown name, so
            // the GetConstructor call then throws.
            ConstructorInfo constructorInfo = Type.GetType("DordaTia.CodeAssistant.Views." + obj.ToString()).GetConstructor(Type.EmptyTypes);
            MainContent = (FrameworkElement)constructorInfo.Invoke(null);
        }

        public CommandBase UpdateSoftCommand { get; set; }

        /// <summary>
        /// A manual check: passing true makes every outcome visible, including "already latest" and
        /// service errors.
        /// </summary>
        private void UpdateSoftFunction(object obj)
        {
            GetVersionDataMsg(true);
        }

        public CommandBase GetCountsCommand { get; set; }

        private void GetCountsFunction(object obj)
        {
            GetAllRequestCount();
        }
        #endregion
        #region Helper

        private void SetNavChangedFunc(string obj)
        {
            NavChangedFunction(obj);
        }
        /// <summary>
        /// Same reflection lookup as navigation, but it needs a public constructor taking a single
        /// int and passes id to it, for example view "NewsDetailFrm" with id 5 calls that class's
        /// (int) constructor with 5.
        /// </summary>
        private void SetNewsChangedFunc(string view, int id)
        {
            ConstructorInfo constructorInfo = Type.GetType("DordaTia.CodeAssistant.Views." + view)
                .GetConstructor(new Type[] { typeof(int) });
            MainContent = (FrameworkElement)constructorInfo.Invoke(new object[] { id });
        }
        /// <summary>
        /// The z-index of 9999 lifts the overlay above the page content while it is visible; hiding
        /// it sets the index back to 0.
        /// </summary>
        private void SetLoadingMask(bool visible)
        {
            if (visible)
            {
                LoadingVisbible = Visibility.Visible;
                LoadingZIndex = 9999;
            }
            else
            {
                LoadingVisbible = Visibility.Collapsed;
                LoadingZIndex = 0;
            }
        }

        /// <summary>
        /// Waits 200 ms on the calling thread before raising IsClose.
        /// </summary>
        private void AutoUpdater_ApplicationExitEvent()
        {
            Thread.Sleep(200);
            IsClose = true;
        }

        // Custom JSON parser for AutoUpdate.
        private void AutoUpdaterOnParseUpdateInfoEvent(ParseUpdateInfoEventArgs args)
        {
            // The remote data is read into a dynamic object and mapped member by member: version,
            // changelog and url fill the top-level fields, mandatory carries value, mode and
            // minVersion, and checksum carries value and hashingAlgorithm.
            dynamic json = JsonConvert.DeserializeObject(args.RemoteData);
            args.UpdateInfo = new UpdateInfoEventArgs
            {
                CurrentVersion = json.version,
                ChangelogURL = json.changelog,
                DownloadURL = json.url,
                Mandatory = new Mandatory
                {
                    Value = json.mandatory.value,
                    UpdateMode = json.mandatory.mode,
                    MinimumVersion = json.mandatory.minVersion
                },
                CheckSum = new CheckSum
                {
                    Value = json.checksum.value,
                    HashingAlgorithm = json.checksum.hashingAlgorithm
                }
            };
        }

        /// <summary>
        /// Handles the AutoUpdater result in three branches: an error, no update, or an available
        /// update. An available update takes either the ReseUpdater popup path or the AutoUpdater
        /// download path.
        /// </summary>
        private void AutoUpdaterOnCheckForUpdateEvent(UpdateInfoEventArgs args)
        {
            if (args.Error == null)
            {
                if (args.IsUpdateAvailable)
                {
                    HasNewVersion = true;
                    // When ReseUpdater reports a result for the feed, the update is sent to the
                    // browser link from GetPopUpLink instead of AutoUpdater's own download.
                    if (ReseUpdater.GetResult(updateUri))
                    {
                        MessageBoxResult result;
                        // A forced update offers only OK and then opens the link and closes
                        // whatever the user does; otherwise a Yes/No box is shown, and only Yes
                        // opens the link and closes.
                        if (ReseUpdater.GetForce(updateUri))
                        {
                            if (App.ObjZhSc)
                            {
                                result = MessageBox.Show("有新版本，请下载更新！", "提示：", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            }
                            else
                            {
                                result = MessageBox.Show("There is a new version, please download the update!", "Message:", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            }
                            Process.Start(new ProcessStartInfo(ReseUpdater.GetPopUpLink(updateUri)));
                            IsClose = true;
                        }
                        else
                        {
                            if (App.ObjZhSc)
                            {
                                result = MessageBox.Show("有新版本，请下载更新！", "提示：", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                            }
                            else
                            {
                                result = MessageBox.Show("There is a new version, please download the update!", "Message:", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                            }
                            if (result == MessageBoxResult.Yes)
                            {
                                Process.Start(new ProcessStartInfo(ReseUpdater.GetPopUpLink(updateUri)));
                                // 关闭Ide
                                IsClose = true;
                            }
                        }
                    }
                    else
                    {
                        MessageBoxResult dialogResult;
                        // The mandatory flag picks between an OK-only box and an OK/Cancel box;
                        // both show the latest and installed versions.
                        if (args.Mandatory.Value)
                        {
                            if (App.ObjZhSc)
                            {
                                dialogResult =
                                MessageBox.Show(
                                    $@"最新版本为：{args.CurrentVersion}，当前使用版本为：{args.InstalledVersion}。 请更新程序！", @"更新提示",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Asterisk);
                            }
                            else
                            {
                                dialogResult =
                                MessageBox.Show(
                                    $@"The latest version:{args.CurrentVersion}, current version:{args.InstalledVersion}. Please update the program!", @"Update message",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Asterisk);
                            }

                        }
                        else
                        {
                            if (App.ObjZhSc)
                            {
                                dialogResult =
                                MessageBox.Show(
                                    $@"最新版本为：{args.CurrentVersion}，当前使用版本为：{args.InstalledVersion}。 是否更新程序？", @"更新提示",
                                    MessageBoxButton.OKCancel,
                                    MessageBoxImage.Asterisk);
                            }
                            else
                            {
                                dialogResult =
                                MessageBox.Show(
                                    $@"The latest version:{args.CurrentVersion}, current version:{args.InstalledVersion}. Do you want to update the program?", @"Update message",
                                    MessageBoxButton.OKCancel,
                                    MessageBoxImage.Asterisk);
                            }
                        }
                        // With the buttons above only OK can confirm; Cancel skips the download
                        // entirely.
                        if (dialogResult.Equals(MessageBoxResult.Yes) || dialogResult.Equals(MessageBoxResult.OK))
                        {
                            try
                            {
                                // The Common folder under the application base directory is
                                // removed with all its contents before AutoUpdater downloads.
                                if (Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Common"))
                                {
                                    Directory.Delete(AppDomain.CurrentDomain.BaseDirectory + "Common", true);
                                }

                                // The application closes only when DownloadUpdate returns true; a
                                // false result leaves it running. Any exception is shown with its
                                // type name as the caption.
                                if (AutoUpdater.DownloadUpdate(args))
                                {
                                    IsClose = true;
                                }
                            }
                            catch (Exception exception)
                            {
                                MessageBox.Show(exception.Message, exception.GetType().ToString(), MessageBoxButton.OK,
                                    MessageBoxImage.Error);
                            }
                        }
                    }
                }
                else
                {
                    HasNewVersion = false;
                    // The first "no update" result is swallowed and only arms IsWarn; from the
                    // second result on, the "already latest" box is shown.
                    if (!IsWarn)
                    {
                        IsWarn = true;
                        return;
                    }
                    //已是最新版本
                    if (App.ObjZhSc)
                    {
                        MessageBox.Show(
                        @"当前已是最新版本！", @"更新提示", MessageBoxButton.OK,
                        MessageBoxImage.Asterisk);

                    }
                    else
                    {
                        MessageBox.Show(
                        @"It is the latest version!", @"Update message", MessageBoxButton.OK,
                        MessageBoxImage.Asterisk);
                    }
                }
            }
            else
            {
                // Errors follow the same first-time suppression as the no-update case before any
                // message is shown.
                if (!IsWarn)
                {
                    IsWarn = true;
                    return;
                }
                // Network failures get a localized hint about the connection; any other error
                // shows its own message with its type name as the caption.
                if (args.Error is WebException)
                {
                    if (App.ObjZhSc)
                    {
                        MessageBox.Show(
                             @"更新出现问题，请检查您的网络连接，稍后再试！",
                             @"检查更新失败",
                             MessageBoxButton.OK,
                             MessageBoxImage.Error);
                    }
                    else
                    {
                        MessageBox.Show(
                             @"There is a problem with the update, please check your network connection and try again later!",
                             @"Check update failure",
                             MessageBoxButton.OK,
                             MessageBoxImage.Error);
                    }
                }
                else
                {
                    MessageBox.Show(args.Error.Message,
                                args.Error.GetType().ToString(), MessageBoxButton.OK,
                                MessageBoxImage.Error);
                }
            }
        }
        /// <summary>
        /// Color string bound to the connection indicator, starting at the same value that
        /// UpdateRequestCount sets on a failed status.
        /// </summary>
        private string isNet = "#BEBEBE";
        public string IsNet
        {
            get { return isNet; }
            set
            {
                isNet = value;
                DoNotify("IsNet");
            }
        }

        public CommandBase LineModeSelectCommand { get; set; }
        /// <summary>
        /// Acts only when the choice differs from the current language. The new choice is saved to
        /// the user and configuration INI files, a new process is started, and the current one is
        /// shut down. Choosing the language already in use does nothing.
        /// </summary>
        private void LineModeSelectFunction(object obj)
        {
            IniFiles iniFiles = new IniFiles();
            if (App.ObjZhSc&&obj.ToString()== "English")
            {
                iniFiles.UserIniWriteValue("Language", "PresentLanguage", "English");
                iniFiles.CfgIniWriteValue("Language", "Zh_Cn", "False");
                System.Windows.Forms.Application.Restart();
                Application.Current.Shutdown();
            }
            else if (!App.ObjZhSc && obj.ToString() == "Chinese")
            {
                iniFiles.UserIniWriteValue("Language", "PresentLanguage", "Chinese");
                iniFiles.CfgIniWriteValue("Language", "Zh_Cn", "True");

                System.Windows.Forms.Application.Restart();
                Application.Current.Shutdown();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reports a request to the count service and reflects the returned status in IsNet. Any
        /// exception is swallowed, so a failed call leaves IsNet at its previous value.
        /// </summary>
        async void UpdateRequestCount()
        {
            try
            {
                var d = await service.UpdateRequestCountAsync();
                if (d.Status)
                {
                    IsNet = "#54FF9F";
                }
                else
                {
                    IsNet = "#BEBEBE";
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Checks the version service for the named product and compares its LatestVersion with the
        /// executing assembly's version. IsManual decides whether an unchanged version, a failed
        /// status or an exception is reported to the user; otherwise those cases stay silent.
        /// </summary>
        async void GetVersionDataMsg(bool IsManual)
        {
            try
            {
                var d = await versionDataService.GetVersionDataAsync("DordatiaAssistant");
                if (d.Status)
                {
                    // Version compares part by part, so "1.2.10" is greater than "1.2.9". A
                    // malformed string throws and ends up in the catch below.
                    Version v_Server = new Version(d.Result.LatestVersion);
                    Version v_Local = Assembly.GetExecutingAssembly().GetName().Version;
                    if (v_Server > v_Local)
                    {
                        HasNewVersion = true;
                        NewVersionNum = v_Server.ToString();
                        // The download folder is reset on every newer-version result. An existing
                        // folder is deleted with all its contents; a missing one is created. It is
                        // created again just before a download if it is missing at that point.
                        string SoftUpdatePath = "C://SyledexDownload";
                        if (Directory.Exists(SoftUpdatePath))
                        {
                            DirectoryInfo directory = new DirectoryInfo(SoftUpdatePath);
                            if (directory.Exists)
                            {
                                DirectoryInfo[] subDirs = directory.GetDirectories();//获取子目录信息
                                foreach (DirectoryInfo subDir in subDirs)//遍历
                                {
                                    subDir.Delete(true);//删除子目录和文件
                                }
                                directory.Delete(true);//删除当前目录
                            }
                        }
                        else
                        {
                            Directory.CreateDirectory(SoftUpdatePath);
                        }
                        // A newer version is announced only when the check is manual or the
                        // service asks for a popup; otherwise only HasNewVersion and NewVersionNum
                        // change.
                        if (IsManual || d.Result.IsPopup)
                        {
                            // For a forced update, declining the prompt sets IsClose and stops,
                            // while accepting downloads the package for the current language.
                            if (d.Result.IsForce)
                            {
                                bool? result;
                                if (App.ObjZhSc)
                                {
                                    result = ZMessageBox.Show("提示：", "有新版本：" + d.Result.LatestVersion + "，请下载更新！");
                                }
                                else
                                {
                                    result = ZMessageBox.Show("Message:", "There is a new version :" + d.Result.LatestVersion + ", please download the update!");
                                }
                                if (result == true)
                                {
                                    if (!Directory.Exists(SoftUpdatePath))
                                    {
                                        Directory.CreateDirectory(SoftUpdatePath);
                                    }
                                    if (App.ObjZhSc)
                                    {
                                        DownLoadFile(d.Result.LatestVersion, d.Result.DownLoadUri, Path.GetFileName(d.Result.DownLoadUri), SoftUpdatePath);
                                    }
                                    else
                                    {
                                        DownLoadFile(d.Result.LatestVersion, d.Result.DownLoadUriEn, Path.GetFileName(d.Result.DownLoadUriEn), SoftUpdatePath);
                                    }
                                }
                                else
                                {
                                    IsClose = true;
                                    return;
                                }
                            }
                            else
                            {
                                bool? result;
                                if (App.ObjZhSc)
                                {
                                    // An empty download address for the current language shows a
                                    // contact message and treats the prompt as declined, so no
                                    // download starts.
                                    if (string.IsNullOrEmpty(d.Result.DownLoadUri))
                                    {
                                        ZMessageBox.Show("提示：", "有新版本：" + d.Result.LatestVersion + "，请联系FAE更新！");
                                        result = false;
                                    }
                                    else
                                    {
                                        result = ZMessageBox.Show("提示：", "有新版本：" + d.Result.LatestVersion + "，请下载更新！");
                                    }
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(d.Result.DownLoadUriEn))
                                    {
                                        ZMessageBox.Show("Message:", "There is a new version :" + d.Result.LatestVersion + ", Please contact FAE for updates!");
                                        result = false;
                                    }
                                    else
                                    {
                                        result = ZMessageBox.Show("Message:", "There is a new version :" + d.Result.LatestVersion + ", please download the update!");
                                    }

                                }
                                // The Chinese UI downloads DownLoadUri and the English UI
                                // downloads DownLoadUriEn; the local file name is the last segment
                                // of that address.
                                if (result == true)
                                {
                                    if (!Directory.Exists(SoftUpdatePath))
                                    {
                                        Directory.CreateDirectory(SoftUpdatePath);
                                    }
                                    if (App.ObjZhSc)
                                    {
                                        DownLoadFile(d.Result.LatestVersion, d.Result.DownLoadUri, Path.GetFileName(d.Result.DownLoadUri), SoftUpdatePath);
                                    }
                                    else
                                    {
                                        DownLoadFile(d.Result.LatestVersion, d.Result.DownLoadUriEn, Path.GetFileName(d.Result.DownLoadUriEn), SoftUpdatePath);
                                    }
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        HasNewVersion = false;
                        // Versions equal to or below the local one clear HasNewVersion, and the
                        // "already latest" box appears only for a manual check.
                        if (IsManual)
                        {
                            //已是最新版本
                            if (App.ObjZhSc)
                            {
                                UMessageBox.Show("提示：",
                            @"当前已是最新版本！");

                            }
                            else
                            {
                                UMessageBox.Show("Message:",
                           @"It is the latest version!");
                            }
                        }

                    }
                }
                else if (IsManual)
                {
                    // A failed status shows the service's own message, and only for a manual
                    // check.
                    UMessageBox.Show(App.ObjZhSc ? "提示：" : "Message:", d.Message);
                }
            }
            catch (Exception EE)
            {
                if (IsManual)
                {
                    UMessageBox.Show(App.ObjZhSc ? "提示：" : "Message:", EE.Message);
                }
            }
        }

        /// <summary>
        /// Downloads url into filePath\fileName while a modal progress window is open. After the
        /// user confirms installation, the zip is unpacked into the same folder and an executable
        /// with the zip's base name is launched. Only WebException is caught here; other exceptions
        /// propagate to the caller.
        /// </summary>
        private void DownLoadFile(string newVersion, string url, string fileName, string filePath)
        {
            try
            {
                UpgradeFrm upgradeFrm = new UpgradeFrm();
                upgradeFrm.FileName = fileName;
                upgradeFrm.NewVersion = "V " + newVersion;
                using (WebClient webClient = new WebClient())
                {
                    // Progress text shows the received and total sizes through FormatBytes, with
                    // the received part padded to 10 characters so the line keeps its width while
                    // the numbers grow.
                    webClient.DownloadProgressChanged += (s, e) =>
                    {
                        if (App.ObjZhSc)
                        {
                            upgradeFrm.Size ="正在下载中... " + FormatBytes(e.BytesReceived).PadLeft(10,' ') + " / " + FormatBytes(e.TotalBytesToReceive);
                        }
                        else
                        {
                            upgradeFrm.Size = "Downloading... " + FormatBytes(e.BytesReceived).PadLeft(10, ' ') + " / " + FormatBytes(e.TotalBytesToReceive);
                        }
                        upgradeFrm.ProgressValue = e.ProgressPercentage;
                    };

                    // 下载文件完成
                    webClient.DownloadFileCompleted += (s, e) =>
                    {
                        // 判断是否有错误
                        if (e.Error == null)
                        {
                            // 成功
                            if (App.ObjZhSc)
                            {
                                upgradeFrm.Size = "下载完成！";
                            }
                            else
                            {
                                upgradeFrm.Size = "The download is complete!";
                            }
                            // Installation waits for a second confirmation; declining leaves the
                            // downloaded zip in place and does not close the application.
                            bool? result;
                            if (App.ObjZhSc)
                            {
                                result = ZMessageBox.Show("提示：", "下载完成！是否安装？");
                            }
                            else
                            {
                                result = ZMessageBox.Show("Message:", "Download complete!Whether to install?");
                            }
                            if (result == true)
                            {
                                string newFileName = filePath + "\\" + fileName;
                                if (File.Exists(newFileName))
                                {
                                    // For "Setup.zip" in the folder, extractPath is the folder
                                    // plus "\Setup" and exePath is the folder plus "\Setup.exe".
                                    // Both are removed before extraction so that files left by an
                                    // earlier run do not collide with the extracted ones.
                                    string extractPath = Path.GetDirectoryName(newFileName) + "\\" + Path.GetFileNameWithoutExtension(newFileName);
                                    if (Directory.Exists(extractPath))
                                    {
                                        //实现目录文件夹删除
                                        Directory.Delete(extractPath, true);
                                    }
                                    string exePath = Path.ChangeExtension(newFileName, "exe");
                                    if (File.Exists(exePath))
                                    {
                                        File.Delete(exePath);
                                    }
                                    //实现自动解压缩
                                    ZipFile.ExtractToDirectory(newFileName, filePath);
                                    // The installer is started only if extraction produced the
                                    // expected executable; IsClose is raised in either case once
                                    // the zip was found.
                                    if (File.Exists(exePath))
                                    {
                                        //启动可执行文件(安装)
                                        Process process = new Process
                                        {
                                            StartInfo =
                                            {
                                                FileName = exePath,
                                                UseShellExecute = true
                                            }
                                        };
                                        process.Start();
                                        process.Close();
                                    }
                                    IsClose = true;
                                }
                            }

                        }
                        else
                        {
                            // 失败
                            // 处理异常
                            if (App.ObjZhSc)
                            {
                                // Both languages show the same error text.
                                upgradeFrm.Size = "Download error !";
                            }
                            else
                            {
                                upgradeFrm.Size = "Download error !";
                            }
                        }
                    };

                    // DownloadFileAsync returns at once; ShowDialog then blocks until the progress
                    // window closes. A false dialog result cancels the transfer.
                    string filename = filePath + "\\" + fileName;
                    webClient.DownloadFileAsync(new Uri(url), filename);
                    if (!upgradeFrm.ShowDialog().Value)
                    {
                        webClient.CancelAsync();
                    }
                }

            }
            catch (WebException ex)
            {
                if (App.ObjZhSc)
                {
                    UMessageBox.Show("提示：", ex.Message);
                }
                else
                {
                    UMessageBox.Show("Message:", ex.Message);
                }
            }
        }
        #endregion

        /// <summary>
        /// Sums Count over every record for the total, and takes the record whose Date equals the
        /// current year and month in "yyyy/MM" form for the monthly figure. If several records
        /// match, the last one wins. A failed status shows the service message and skips the
        /// summary.
        /// </summary>
        private async void GetAllRequestCount()
        {
            try
            {
                int TotalCounts = 0;
                int MonthCounts = 0;

                var d = await service.GetAllRequestCountAsync();
                if (d.Status)
                {
                    foreach(var i in d.Result)
                    {
                        TotalCounts += i.Count;
                        if(i.Date == DateTime.Now.ToString("yyyy/MM", System.Globalization.CultureInfo.InvariantCulture))
                        {
                            MonthCounts = i.Count;
                        }
                    }
                }
                else
                {
                    MessageBox.Show(d.Message, "提示信息：");
                    return;
                }

                MessageBox.Show("累计访问次数："+ TotalCounts.ToString() + "，本月访问次数："+ MonthCounts.ToString(), "提示信息：");
            }
            catch (Exception EE)
            {
                MessageBox.Show(EE.Message, "提示信息：");
            }
        }

        /// <summary>
        /// Divides by 1024 until the whole value drops below one unit, keeping the last fractional
        /// quotient. 1500 gives one division, 1.4648 with i = 1, shown as "1.46KB". 5,000,000 gives
        /// 4882.81 then 4.77 with i = 2, shown as "4.77MB". Values up to 1024 skip the loop, so
        /// 1024 prints "1024Byte".
        /// </summary>
        public static string FormatBytes(long bytes)
        {
            string[] Suffix = { "Byte", "KB", "MB", "GB", "TB" };
            int i = 0;
            double dblSByte = bytes;
            // The loop runs while the integer quotient is positive, so the final dblSByte is
            // always the quotient from the last division.
            if (bytes > 1024)
                for (i = 0; (bytes / 1024) > 0; bytes /= 1024, i++)
                    dblSByte = bytes / 1024.0;
            // Byte and KB values drop trailing zeros with "0.##"; MB and above always show two
            // decimals.
            return (i < 2) ? $"{dblSByte:0.##}{Suffix[i]}" : $"{dblSByte:0.00}{Suffix[i]}";
        }

        /// <summary>
        /// Resolves the package link from the given feed and downloads it to the current user's
        /// desktop under the link's file name, with a modal progress window. On success it unpacks
        /// the zip there and starts the executable with the same base name. Any exception is shown
        /// in a message box.
        /// </summary>
        public void DownLoadSoftZip(string updateUrl)
        {
            try
            {
                string str = ReseUpdater.GetLink(updateUrl);
                //创建下载文件夹
                string fileName = Path.GetFileName(str);
                String filePath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                DownLoadFrm downLoadFrm = new DownLoadFrm();
                downLoadFrm.FileName = fileName;
                using (WebClient webClient = new WebClient())
                {
                    webClient.DownloadProgressChanged += (s, e) =>
                    {
                        //下载进度：
                        downLoadFrm.Size = $"{e.BytesReceived / 1024}K / {e.TotalBytesToReceive / 1024}K";
                        // Here sizes are shown as whole kilobytes by integer division instead of
                        // FormatBytes, for example 1,536,000 bytes becomes "1500K".
                        downLoadFrm.Progress = e.ProgressPercentage;
                    };

                    // 下载文件完成
                    webClient.DownloadFileCompleted += (s, e) =>
                    {
                        // 判断是否有错误
                        if (e.Error == null)
                        {
                            // 成功
                            if (App.ObjZhSc)
                            {
                                downLoadFrm.Size = "下载完成！";
                            }
                            else
                            {
                                downLoadFrm.Size = "The download is complete!";
                            }
                            string newFileName = filePath + "\\" + fileName;
                            if (File.Exists(newFileName))
                            {
                                // Unlike DownLoadFile, no confirmation is asked and no extracted
                                // folder is cleared. Only an older executable with the zip's base
                                // name is deleted before extraction.
                                string exePath = Path.ChangeExtension(newFileName, "exe");
                                if (File.Exists(exePath))
                                {
                                    File.Delete(exePath);
                                }
                                //实现自动解压缩
                                ZipFile.ExtractToDirectory(newFileName, filePath);
                                if (File.Exists(exePath))
                                {
                                    //启动可执行文件(安装)
                                    Process process = new Process
                                    {
                                        StartInfo =
                                        {
                                            FileName = exePath,
                                            UseShellExecute = true
                                        }
                                    };
                                    process.Start();
                                    process.Close();
                                }
                            }
                        }
                        else
                        {
                            // 失败
                            // 处理异常
                            if (App.ObjZhSc)
                            {
                                downLoadFrm.Size = "出现错误！";
                            }
                            else
                            {
                                downLoadFrm.Size = "Error !";
                            }
                        }
                    };

                    string filename = filePath + "\\" + fileName;
                    webClient.DownloadFileAsync(new Uri(str), filename);
                    // As in DownLoadFile, closing the progress window with a false result cancels
                    // the pending transfer.
                    if (!downLoadFrm.ShowDialog().Value)
                    {
                        webClient.CancelAsync();
                    }
                }

            }
            catch (Exception ex)
            {
                if (App.ObjZhSc)
                {
                    UMessageBox.Show("提示：", ex.Message);
                }
                else
                {
                    UMessageBox.Show("Message:", ex.Message);
                }
            }
        }
    }
}
