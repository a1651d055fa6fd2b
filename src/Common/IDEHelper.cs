/*
 * Locates an installed IDE under a fixed tool folder and launches it on the first project file
 * found in a demo folder. RunIDE calls GetPrjFile and starts the executable only when a project
 * file exists. GetLocalIDE works on its own and only builds a path; it never checks that the final
 * file exists.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace DordaTia.CodeAssistant.Common
{
    public static class IDEHelper
    {
        /// <summary>
        /// 启动IDE工具
        /// </summary>
        /// <param name="IdePath">启动地址</param>
        public static void RunIDE(string IdePath, string DemoPath)
        {
            // Disposing the Process object only releases its handle; the started IDE keeps
            // running.
            using (Process p = new Process())
            {
                string vPrjFile = GetPrjFile(DemoPath);
                // Without a project file nothing is launched and no error is raised.
                if (!string.IsNullOrEmpty(vPrjFile))
                {
                    p.StartInfo.FileName = IdePath;
                    p.StartInfo.Arguments = "\"" + vPrjFile + "\"";
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.CreateNoWindow = true;
                    p.Start();
                }
            }
        }
        /// <summary>
        /// 获取本地IDE路径
        /// </summary>
        public static string GetLocalIDE()
        {
            string vVersion = "";
            string vPath = "C:\\SYLEDEX_Tool";
            if (Directory.Exists(vPath))
            {
                if (Directory.GetDirectories(vPath).Length > 0)
                {
                    string[] dis = Directory.GetDirectories(vPath);
                    for (int i = 0; i < dis.Length; i++)
                    {
                        double _tmp;
                        DirectoryInfo Folder = new DirectoryInfo(dis[i]);
                        if (Folder.GetFiles("FPPA IDE.exe").Length > 0)
                        {
                            // A subfolder qualifies when it holds the executable and the first
                            // four characters of its name parse as a number, e.g. "5.10" from
                            // "5.10a". The last qualifying folder in enumeration order wins.
                            if (Folder.Name.Length >= 4 && double.TryParse(dis[i].Remove(0, vPath.Length + 1).Substring(0, 4), out _tmp))
                            {
                                vVersion = dis[i].Remove(0, vPath.Length + 1);
                            }
                        }
                    }
                }
            }
            // With no qualifying folder the version stays empty, giving a path with an empty
            // segment between the tool folder and the executable name.
            return vPath + "\\" + vVersion + "\\FPPA IDE.exe";
        }
        /// <summary>
        /// 获取项目文件PRJ
        /// </summary>
        /// <param name="demoPath">项目目录</param>
        private static string GetPrjFile(string demoPath)
        {
            string vResult = "";
            if (Directory.Exists(demoPath))
            {
                DirectoryInfo Folder = new DirectoryInfo(demoPath);
                foreach (FileInfo file in Folder.GetFiles())
                {
                    string filepath = file.FullName;
                    // The match is case-insensitive, and the first match in GetFiles order is
                    // taken.
                    if (filepath.EndsWith(".PRJ", StringComparison.OrdinalIgnoreCase))
                    {
                        if (File.Exists(filepath))
                        {
                            vResult = filepath;
                            break;
                        }
                    }
                }
            }
            // Null comes back when the folder is missing or holds no project file, since the empty
            // result fails File.Exists.
            if (File.Exists(vResult))
                return vResult;
            return null;
        }
    }
}
