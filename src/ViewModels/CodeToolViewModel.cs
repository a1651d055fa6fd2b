/*
 * Keeps a bindable list of tools, read from the service's offline source at construction, and
 * launches the tool chosen by title from a command. Selection finds the item by its Title, checks
 * that its Path exists under the application folder and passes it to RunExe. RunExe either brings
 * an already open window with the item's Window title to the front or starts the executable.
 * RunExe keeps one last-click timestamp for all of its callers, so a call within 500 ms of the
 * previous accepted one is dropped. DownLoadFileMethod fetches a file asynchronously and, once it
 * is done, launches the current SelectTool's Program from the Tools folder through RunExe.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using DordaTia.CodeAssistant.Common;
using DordaTia.CodeAssistant.Service;
using DordaTia.CodeAssistant.Shared.Models.CodeTool;
using File = System.IO.File;

namespace DordaTia.CodeAssistant.ViewModels
{
    public class CodeToolViewModel : NotifyBase
    {
        private readonly CodeToolService service =
            new CodeToolService(new HttpRestClient(), "CodeTool");//CodeTool服务对象
        private CodeToolItemDto selectTool;  //选中选项
        private ObservableCollection<CodeToolItemDto> codeToolItems = new ObservableCollection<CodeToolItemDto>();//当前集合
        /// <summary>
        /// Starts at DateTime.MinValue, so the first RunExe call always passes the interval check.
        /// </summary>
        private DateTime _lastClickTime = DateTime.MinValue;

        /// <summary>
        /// Compared in RunExe with the time since the last accepted call. With an accepted call at
        /// 0 ms, a call at 300 ms is ignored and a call at 600 ms goes through.
        /// </summary>
        private readonly TimeSpan _doubleClickInterval = TimeSpan.FromMilliseconds(500); // 设置最小点击间隔
        public CodeToolViewModel()
        {
            SelectToolCommand = new CommandBase();
            SelectToolCommand.DoExecute = SelectToolFunction;
            SelectToolCommand.DoCanExecute = o => true;
            // The returned task is not awaited, so the constructor returns while the offline list
            // is still being read, and items appear in CodeToolItems when the load completes.
            GetAllToolModelsOffline();
        }
        [DllImport("user32.dll ", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        #region >通用属性<
        /// <summary>
        /// The load methods clear and refill the existing collection instead of assigning a new
        /// one, so this setter's notification is raised only when a caller replaces the whole
        /// collection.
        /// </summary>
        public ObservableCollection<CodeToolItemDto> CodeToolItems
        {
            get => codeToolItems;
            set
            {
                codeToolItems = value;
                DoNotify("CodeToolItems");
            }
        }
        public CodeToolItemDto SelectTool
        {
            get => selectTool;
            set
            {
                selectTool = value;
                DoNotify("SelectTool");
            }
        }
        #endregion

        /// <summary>
        /// 获取所有模型数据
        /// </summary>
        private async void GetAllToolModels()
        {
            try
            {
                // Online variant: on a successful response the list is rebuilt. On an unsuccessful
                // status or any exception the app navigates to "LoadingMask". The mask is cleared
                // in finally in every case.
                GlobalHandler.SetLoadMask(true);//开启遮罩
                var res = await service.GetAllToolAsync();//获取请求结果
                if (res.Status)
                {
                    CodeToolItems.Clear();
                    foreach (var item in res.Result)
                    {
                        CodeToolItems.Add(item);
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
        /// 获取所有模型数据(离线)
        /// </summary>
        private async Task GetAllToolModelsOffline()
        {
            try
            {
                GlobalHandler.SetLoadMask(true);//开启遮罩
                CodeToolItems.Clear();
                // The service read runs on the thread pool, and the Add calls run after the await
                // on the caller's context.
                foreach (var item in await Task.Run(() => service.GetAllToolOffline()))
                {
                    CodeToolItems.Add(item);
                }
            }
            finally
            {
                GlobalHandler.SetLoadMask(false);//关闭遮罩
            }
        }

        /// <summary>
        /// 模型选择命令
        /// </summary>
        public CommandBase SelectToolCommand { get; set; }
        private void SelectToolFunction(object obj)
        {
            try
            {
                // A null parameter does nothing. Otherwise the first item whose Title exactly
                // equals the parameter's text becomes SelectTool, and if none matches, SelectTool
                // keeps its previous value.
                if (obj == null)
                {
                    return;
                }
                foreach (var itemTools in CodeToolItems)
                {
                    if (itemTools.Title == obj.ToString())
                    {
                        SelectTool = itemTools;
                        break;
                    }
                }
                #region 判断路径
                // Path is appended straight to the base directory, so it is read relative to the
                // application folder. When the file is missing, nothing runs and no message
                // appears. A null SelectTool throws here and ends in the catch below.
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + SelectTool.Path))
                {
                    RunExe(AppDomain.CurrentDomain.BaseDirectory + SelectTool.Path, SelectTool.Window);
                }
                #endregion
            }
            catch (Exception)
            {
                // App.ObjZhSc picks the Chinese message when true and the English one otherwise.
                if(App.ObjZhSc)
                {
                    System.Windows.Forms.MessageBox.Show("未能正常执行此程序！");
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Failed to execute this program!");
                }
            }
        }

        private void RunExe(string exePath, string window)
        {
            var currentTime = DateTime.Now;
            // This debounce check applies to both callers, the selection command and the download
            // completion handler.
            if (currentTime - _lastClickTime < _doubleClickInterval)
            {
                // 点击太快，忽略本次点击
                return;
            }
            _lastClickTime = currentTime;

            const int SW_RESTORE = 9;
            // A null class name makes FindWindow match any top-level window whose title equals
            // window. A zero handle means no such window is open.
            var ipHwnd = FindWindow(null, window);
            if (ipHwnd.ToInt32() != 0)
            {
                // SW_RESTORE returns a minimized or maximized window to its normal size before it
                // is brought to the foreground, so a second launch reuses the running instance.
                ShowWindow(ipHwnd, SW_RESTORE);
                SetForegroundWindow(ipHwnd);
            }
            else
            {
                // Reached only when no matching window exists, and an empty path is skipped
                // without a message.
                if (!string.IsNullOrEmpty(exePath))
                { 
                    Process.Start(exePath);
                }
            }
        }
        private void RunExeAndWait(string exePath)
        {
            // CreateNoWindow is set, and the call blocks the calling thread until the started
            // process exits.
            ProcessStartInfo info = new ProcessStartInfo(exePath);
            info.CreateNoWindow = true;
            Process.Start(info).WaitForExit();
        }

        public void DownLoadFileMethod(string downFileUrl, string savePath)
        {
            try
            {
                WebClient wc = new WebClient();
                // The handler is attached before the download starts, so the completion event is
                // not missed.
                wc.DownloadFileCompleted += (sender, e) =>
                {
                    // Runs when the download finishes and, unless it failed or was cancelled,
                    // launches the program from the Tools folder using the current SelectTool.
                    if (e.Error == null && !e.Cancelled)
                        RunExe(AppDomain.CurrentDomain.BaseDirectory + "Tools\\" + SelectTool.Program, SelectTool.Window);
                };
                // Returns at once, and errors during the transfer arrive through e.Error, where
                // the handler skips launching. The launched path is built from SelectTool.Program
                // under Tools, not from savePath, so the two must name the same file for the
                // downloaded copy to be the one that runs.
                wc.DownloadFileAsync(new Uri(downFileUrl), savePath);
            }
            catch (WebException ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
