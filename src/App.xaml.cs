/*
 * Starts the application: it picks the interface language from the user ini file, merges the
 * matching language dictionary into the application resources, then shows the main window.
 */
using System;
using System.Windows;
using DordaTia.CodeAssistant.Common;
using DordaTia.CodeAssistant.Views;

namespace DordaTia.CodeAssistant
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// 界面语言：true 为中文，false 为英文
        /// </summary>
        public static bool ObjZhSc { get; set; } = true;

        /// <summary>
        /// 数据来源，与 GlobalHandler.ObjMode 为同一值
        /// </summary>
        public static NetMode ObjMode
        {
            get => GlobalHandler.ObjMode;
            set => GlobalHandler.ObjMode = value;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // Customer.ini [Language] PresentLanguage：English 为英文，其他为中文
            ObjZhSc = new IniFiles().UserIniReadValue("Language", "PresentLanguage") != "English";
            // ExteDemoViewModel uses these same names to pick its demo folders.
            string lang = ObjZhSc ? "zh-sc" : "en-us";
            Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri("pack://application:,,,/Lang/" + lang + ".xaml")
            });
            // Shown only after the dictionary is merged, so the window's resource lookups find the
            // language strings.
            new MainWindow().Show();
        }
    }
}
