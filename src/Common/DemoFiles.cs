/*
 * File helpers for the bundled demo sources: a recursive directory tree built into TreeNodes for
 * display, text reading in GB2312, and a recursive copy used for export.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DordaTia.CodeAssistant.Common
{
    /// <summary>
    /// 示例目录：目录树、源文件文本（GB2312）与导出
    /// </summary>
    public static class DemoFiles
    {
        /// <summary>
        /// 目录下的子目录（含其内容）与文件，子目录在前，各按名称排序
        /// </summary>
        public static List<TreeNodes> GetNodes(string folder)
        {
            var nodes = new List<TreeNodes>();
            // A missing folder yields an empty list rather than an exception, so a missing
            // language or demo folder shows an empty tree.
            if (!Directory.Exists(folder))
            {
                return nodes;
            }
            var directories = Directory.GetDirectories(folder);
            var files = Directory.GetFiles(folder);
            // Sorting the full paths of one parent orders them by name, for example Timer before
            // Uart.
            Array.Sort(directories);
            Array.Sort(files);
            foreach (string directory in directories)
            {
                nodes.Add(new TreeNodes { Name = Path.GetFileName(directory), Path = directory, ChildNodes = GetNodes(directory) });
            }
            foreach (string file in files)
            {
                // Files get an empty child list, never null.
                nodes.Add(new TreeNodes { Name = Path.GetFileName(file), Path = file, ChildNodes = new List<TreeNodes>() });
            }
            return nodes;
        }

        public static string ReadText(string file)
        {
            return File.ReadAllText(file, Encoding.GetEncoding("GB2312"));
        }

        public static void CopyFolder(string source, string target)
        {
            // CreateDirectory does nothing if the target exists, and File.Copy with overwrite set
            // to true replaces same-named files, so exporting twice updates the copy rather than
            // failing.
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }
            foreach (string directory in Directory.GetDirectories(source))
            {
                CopyFolder(directory, Path.Combine(target, Path.GetFileName(directory)));
            }
        }
    }
}
