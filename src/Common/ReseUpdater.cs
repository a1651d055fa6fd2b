/*
 * Queries an XML update manifest at a given URL and can download and run an update package. Each
 * Get method downloads and parses the manifest again, looks through the children of the root item
 * element, and returns a fallback on any failure. DownLoadFile uses GetLink to find a zip archive
 * and saves it to the desktop while a modal progress dialog runs. It then extracts the archive
 * there and starts the executable named like the archive.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Windows;
using System.Xml;
using DordaTia.CodeAssistant.Views;

namespace DordaTia.CodeAssistant.Common
{
    static class ReseUpdater
    {
        public static bool GetResult(string updateUrl)
        {
            try
            {
                using WebClient webClient = new WebClient();
                using Stream myStream = webClient.OpenRead(updateUrl);
                XmlDocument xmlDoc = new XmlDocument();
                // Keeps the loader from fetching external DTDs or entities that the manifest
                // refers to.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(myStream);
                // If the root element is not named item this is null, the loop throws, and the
                // catch returns false.
                XmlNode root = xmlDoc.SelectSingleNode("item");
                bool result = false;
                foreach (XmlNode node in root)
                {
                    // Lowercasing accepts True or TRUE. Any child with this name and text sets the
                    // result; if there is none, or the text is anything else, the result stays
                    // false.
                    if (node.Name == "popupway" && node.InnerText.ToLower() == "true")
                    {
                        result = true;
                    }
                }
                return result;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool GetForce(string updateUrl)
        {
            try
            {
                using WebClient webClient = new WebClient();
                using Stream myStream = webClient.OpenRead(updateUrl);
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(myStream);
                XmlNode root = xmlDoc.SelectSingleNode("item");
                bool result = false;
                foreach (XmlNode node in root)
                {
                    // Same scan as GetResult, but for the popupforce element.
                    if (node.Name == "popupforce" && node.InnerText.ToLower() == "true")
                    {
                        result = true;
                    }
                }
                return result;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string GetPopUpLink(string updateUrl)
        {
            try
            {
                using WebClient webClient = new WebClient();
                using Stream myStream = webClient.OpenRead(updateUrl);
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(myStream);
                XmlNode root = xmlDoc.SelectSingleNode("item");
                string result = "";
                foreach (XmlNode node in root)
                {
                    // The last non-empty popuplink child wins. An empty string comes back when
                    // there is none, and null when fetching or parsing fails.
                    if (node.Name == "popuplink" && !string.IsNullOrEmpty(node.InnerText))
                    {
                        result = node.InnerText;
                    }
                }
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string GetLink(string updateUrl)
        {
            try
            {
                using WebClient webClient = new WebClient();
                using Stream myStream = webClient.OpenRead(updateUrl);
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(myStream);
                XmlNode root = xmlDoc.SelectSingleNode("item");
                string result = "";
                foreach (XmlNode node in root)
                {
                    // Same convention as GetPopUpLink: the last non-empty value wins, empty when
                    // absent, null on failure.
                    if (node.Name == "reserverlink" && !string.IsNullOrEmpty(node.InnerText))
                    {
                        result = node.InnerText;
                    }
                }
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static void DownLoadFile(string updateUrl)
        {
            try
            {
                // A null or empty link makes the Uri constructor below throw, and the outer catch
                // reports that in a message box.
                var url = GetLink(updateUrl);
                string fileName = Path.GetFileName(url);
                string filePath = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                var downloadFrm = new DownLoadFrm();
                downloadFrm.FileName = fileName;
                using (var client = new WebClient())
                {
                    client.DownloadProgressChanged += (s, e) =>
                    {
                        // Sizes are shown in kilobytes by integer division, e.g. 1,536,000 of
                        // 3,072,000 bytes shows "1500K / 3000K".
                        downloadFrm.Size = string.Format("{0}K / {1}K", e.BytesReceived / 1024, e.TotalBytesToReceive / 1024);
                        downloadFrm.Progress = e.ProgressPercentage;
                    };
                    // WebClient raises its async events through the synchronization context
                    // captured when the download starts, so when the caller is on the UI thread
                    // these handlers can set dialog properties directly.
                    client.DownloadFileCompleted += (s, e) =>
                    {
                        if (e.Error == null)
                        {
                            if (App.ObjZhSc)
                            {
                                downloadFrm.Size = "下载完成！";
                            }
                            else
                            {
                                downloadFrm.Size = "The download is complete!";
                            }
                            string p = filePath + "\\" + fileName;
                            if (File.Exists(p))//判断文件是否下载
                            {
                                // The executable is expected beside the archive with the same base
                                // name, e.g. update.zip yields update.exe. Any old copy is deleted
                                // first because extraction does not overwrite existing files.
                                string updatepath = Path.ChangeExtension(p, "exe");
                                if (File.Exists(updatepath))
                                {
                                    File.Delete(updatepath);
                                }
                                ZipFile.ExtractToDirectory(p, filePath);
                                // The process starts only if the archive actually contained that
                                // file.
                                if (File.Exists(updatepath))
                                {
                                    using (Process myp = new Process())
                                    {
                                        myp.StartInfo.FileName = updatepath;
                                        myp.StartInfo.UseShellExecute = true;
                                        myp.Start();
                                    }
                                }
                            }
                            return;
                        }
                        else
                        {
                            if (App.ObjZhSc)
                            {
                                downloadFrm.Size = "出现错误！";
                            }
                            else
                            {
                                downloadFrm.Size = "Error !";
                            }
                            return;
                        }
                    };
                    string fileDom = filePath + "\\" + fileName;
                    // ShowDialog below blocks while the download runs in the background and the
                    // handlers update the dialog.
                    client.DownloadFileAsync(new Uri(url), fileDom);
                    // A false dialog result cancels a download that is still in progress;
                    // otherwise the download is left to complete.
                    if (!downloadFrm.ShowDialog().Value)
                    {
                        client.CancelAsync();
                    }
                }
            }
            catch (Exception e)
            {
                // App.ObjZhSc selects Chinese or English text for the error box.
                if (App.ObjZhSc)
                {
                    UMessageBox.Show("提示：", e.Message);
                }
                else
                {
                    UMessageBox.Show("Message:", e.Message);
                }
            }
        }
    }
}
