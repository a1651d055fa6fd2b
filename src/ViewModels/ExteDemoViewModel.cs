/*
 * Backs a demo code page. It builds a file tree from a language and demo folder under the program
 * directory, shows the selected source file in an editor document, and exports or opens the demo
 * around that file. SelectFile is the state every command reads, and until a file is chosen the
 * export and IDE commands return without doing anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using DordaTia.CodeAssistant.Common;
using ICSharpCode.AvalonEdit.Document;

namespace DordaTia.CodeAssistant.ViewModels
{
    /// <summary>
    /// 示例代码：目录树、代码查看、导出文件或目录、在 IDE 中打开工程。
    /// 基础示例（"Base"）、扩展示例（"Exte"）与触摸示例（"Touch\\" + 示例路径）共用
    /// </summary>
    public class ExteDemoViewModel : NotifyBase
    {
        private string selectFile;

        public ExteDemoViewModel(string folder = "Exte")
        {
            string lang = App.ObjZhSc ? "zh-sc" : "en-us";
            // For example, English with folder Exte reads <base>\Common\Sources\Demos\en-us\Exte.
            // The tree is built once, so a later language change does not reload it.
            Nodes = DemoFiles.GetNodes(AppDomain.CurrentDomain.BaseDirectory + "Common\\Sources\\Demos\\" + lang + "\\" + folder);

            // CanExecute is always true; each handler checks its own preconditions instead.
            SelectNodeCommand = new CommandBase { DoExecute = SelectNodeFunction, DoCanExecute = o => true };
            OutFileCommand = new CommandBase { DoExecute = OutFileFunction, DoCanExecute = o => true };
            OutFolderCommand = new CommandBase { DoExecute = OutFolderFunction, DoCanExecute = o => true };
            OpenIdeCommand = new CommandBase { DoExecute = OpenIdeFunction, DoCanExecute = o => true };
        }

        public List<TreeNodes> Nodes { get; }

        public TextDocument Document { get; } = new TextDocument();

        /// <summary>
        /// 选中的源文件
        /// </summary>
        public string SelectFile
        {
            get => selectFile;
            set
            {
                selectFile = value;
                DoNotify("SelectFile");
            }
        }

        /// <summary>
        /// 选中文件所在的示例目录
        /// </summary>
        private string DemoFolder => Path.GetDirectoryName(SelectFile);

        public CommandBase SelectNodeCommand { get; set; }
        private void SelectNodeFunction(object obj)
        {
            // 目录节点只展开，不显示
            if (obj != null && File.Exists(obj.ToString()))
            {
                SelectFile = obj.ToString();
                Document.Text = DemoFiles.ReadText(SelectFile);
            }
        }

        public CommandBase OutFileCommand { get; set; }
        private void OutFileFunction(object obj)
        {
            if (SelectFile == null)
            {
                return;
            }
            // The save dialog proposes the selected file's name, and the copy overwrites an
            // existing target.
            var dialog = new Microsoft.Win32.SaveFileDialog { FileName = Path.GetFileName(SelectFile) };
            if (dialog.ShowDialog() == true)
            {
                File.Copy(SelectFile, dialog.FileName, true);
            }
        }

        public CommandBase OutFolderCommand { get; set; }
        private void OutFolderFunction(object obj)
        {
            if (SelectFile == null)
            {
                return;
            }
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                // Wraps the WPF main window's handle as the owner, so the WinForms dialog is shown
                // modal to that window.
                var owner = new OldWindow(new WindowInteropHelper(Application.Current.MainWindow).Handle);
                if (dialog.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
                {
                    // The demo folder is copied under the chosen folder with its own name, so
                    // Timer exported to C:\Out lands in C:\Out\Timer.
                    DemoFiles.CopyFolder(DemoFolder, Path.Combine(dialog.SelectedPath, Path.GetFileName(DemoFolder)));
                }
            }
        }

        public CommandBase OpenIdeCommand { get; set; }
        private void OpenIdeFunction(object obj)
        {
            // Any exception from the IDEHelper calls becomes a message in the current interface
            // language.
            try
            {
                if (SelectFile != null)
                {
                    IDEHelper.RunIDE(IDEHelper.GetLocalIDE(), DemoFolder);
                }
            }
            catch (Exception)
            {
                if (App.ObjZhSc)
                {
                    System.Windows.Forms.MessageBox.Show("未能正常执行此程序！");
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Failed to execute this program!");
                }
            }
        }
    }
}
