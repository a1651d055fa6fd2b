/*
 * Supplies touch-chip and demo listings, either from the web API or offline from an XML file
 * embedded in a module assembly beside the application. The constructor picks the Chinese or
 * English XML resource and demo folder once from App.ObjZhSc, so a later language change does not
 * affect an existing instance. The online methods build GET requests for the shared
 * HttpRestClient. The offline ones parse the embedded XML into the same DTO types, and GetContent
 * reads a demo source file from the language's demo folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using DordaTia.CodeAssistant.Common;
using DordaTia.CodeAssistant.Shared;
using DordaTia.CodeAssistant.Shared.Models.TouchDemo;
using RestSharp;

namespace DordaTia.CodeAssistant.Service
{
    public class TouchDemoService
    {
        private readonly HttpRestClient client;
        private readonly string serviceName;
        private string demoPrecedPath;
        private string demoConfigPath;

        public TouchDemoService(HttpRestClient client, string serviceName)
        {
            this.client = client;
            this.serviceName = serviceName;
            if (App.ObjZhSc)
            {
                this.demoConfigPath = "asserts/touchexamplesdatas.xml";
                this.demoPrecedPath = "Common\\Sources\\Demos\\zh-sc\\Touch\\";
            }
            else
            {
                this.demoConfigPath = "asserts/touchexamplesdatasen.xml";
                this.demoPrecedPath = "Common\\Sources\\Demos\\en-us\\Touch\\";
            }
        }

        /// <summary>
        /// 获取所有单片机Touch支持类型
        /// </summary>
        public async Task<ApiResponse<List<TouchTypeModelDto>>> GetAllTouchChipAsync()
        {
            var request = new BaseRequest
            {
                Method = Method.GET,
                Route = $"api/{serviceName}/GetAllTouchChip"
            };
            return await this.client.ExecuteAsync<List<TouchTypeModelDto>>(request);
        }
        /// <summary>
        /// 根据芯片名称获取demo信息
        /// </summary>
        /// <param name="chip">芯片名称</param>
        public async Task<ApiResponse<List<TouchChipItemDto>>> GetTouchDemoItemAsync(string chip)
        {
            var request = new BaseRequest
            {
                Method = Method.GET,
                Route = $"api/{serviceName}/GetTouchDemoItem?chip={chip}"
            };
            return await this.client.ExecuteAsync<List<TouchChipItemDto>>(request);
        }

        /// <summary>
        /// 离线获取所有单片机Touch支持类型
        /// </summary>
        public List<TouchTypeModelDto> GetAllTouchChipOffline()
        {
            var vResultList = new List<TouchTypeModelDto>();
            // The module assembly is loaded from the base directory on every offline call. The
            // ".g" name is the WPF resource container inside it, keyed by each resource's relative
            // path.
            var assembly = Assembly.LoadFile(System.AppDomain.CurrentDomain.BaseDirectory + "DordaTia.CodeAssistant.Module.dll");
            var resManager = new ResourceManager(assembly.GetName().Name + ".g", assembly);
            // GetObject returns null for an unknown key, and XmlReader.Create then throws.
            using var stream = (Stream)resManager.GetObject(demoConfigPath);
            var doc = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();
            // Dropping comments keeps them out of ChildNodes, where the cast to XmlElement below
            // would fail on them.
            settings.IgnoreComments = true;//忽略文档里面的注释
            using XmlReader reader = XmlReader.Create(stream, settings);
            doc.Load(reader);
            // The root element must be Body, with each child describing one chip through its
            // attributes. GetAttribute gives an empty string for any attribute that is missing.
            foreach (var node in doc.SelectSingleNode("Body").ChildNodes)
            {
                var xe = (XmlElement)node;
                vResultList.Add(new TouchTypeModelDto
                {
                    Name = xe.GetAttribute("Name"),
                    FPPA = xe.GetAttribute("FPPA"),
                    Key = xe.GetAttribute("Key"),
                    IO = xe.GetAttribute("IO"),
                    ROM = xe.GetAttribute("ROM"),
                    RAM = xe.GetAttribute("RAM"),
                    PWM = xe.GetAttribute("PWM"),
                    Special = xe.GetAttribute("Special"),
                    Other = xe.GetAttribute("Other")
                });
            }
            return vResultList;
        }
        /// <summary>
        /// 离线根据芯片名称获取demo信息
        /// </summary>
        /// <param name="chip">芯片名称</param>
        public List<TouchChipItemDto> GetTouchDemoItemOffline(string chip)
        {
            var vResultList = new List<TouchChipItemDto>();
            var assembly = Assembly.LoadFile(System.AppDomain.CurrentDomain.BaseDirectory + "DordaTia.CodeAssistant.Module.dll");
            var resManager = new ResourceManager(assembly.GetName().Name + ".g", assembly);
            using var stream = (Stream)resManager.GetObject(demoConfigPath);
            var doc = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;//忽略文档里面的注释
            using XmlReader reader = XmlReader.Create(stream, settings);
            doc.Load(reader);
            foreach (var node in doc.SelectSingleNode("Body").ChildNodes)
            {
                var xe = (XmlElement)node;
                // Name matching is exact and case-sensitive, so an unknown chip yields an empty
                // list.
                if (xe.GetAttribute("Name") == chip)
                {
                    foreach (var child in xe.ChildNodes)
                    {
                        var xc = (XmlElement)child;
                        var vData = new TouchChipItemDto();
                        vData.ChipName = chip;
                        vData.Title = xc.GetAttribute("Name");
                        // A non-empty Defined attribute marks the demo with the highlight colour;
                        // otherwise it is grey.
                        if (!string.IsNullOrEmpty(xc.GetAttribute("Defined")))
                        {
                            vData.Defined = "#F92240";
                        }
                        else
                        {
                            vData.Defined = "#666666";
                        }
                        // If a demo has several child nodes, the last one's text becomes LoadPath;
                        // with none, LoadPath keeps its default.
                        foreach (XmlNode pathNode in xc.ChildNodes)
                        {
                            vData.LoadPath = pathNode.InnerText;
                        }
                        vResultList.Add(vData);
                    }
                }
            }
            return vResultList;
        }
        /// <summary>
        /// 根据目录路径获取源文件
        /// </summary>
        /// <param name="path">目录路径</param>
        /// <param name="codefile">源文件后缀</param>
        private string GetContent(string path, string codefile)
        {
            string vResult = "";
            // The relative path is appended to the base directory and the language demo folder
            // chosen in the constructor.
            string vPath = System.AppDomain.CurrentDomain.BaseDirectory + demoPrecedPath + path;
            if (Directory.Exists(vPath))
            {
                DirectoryInfo Folder = new DirectoryInfo(vPath);
                foreach (FileInfo file in Folder.GetFiles())
                {
                    string filepath = file.FullName;
                    // Every file whose name ends with codefile is read, so the last match in
                    // GetFiles order is returned. Each file is decoded as GB2312.
                    if (filepath.EndsWith(codefile))
                    {
                        if (File.Exists(filepath))
                        {
                            vResult = File.ReadAllText(filepath, System.Text.Encoding.GetEncoding("GB2312"));
                        }
                    }
                }
            }
            // The result is an empty string when the folder is missing or nothing matches.
            return vResult;
        }
    }
}
