/*
 * Supplies product data in two ways. Online, it builds GET routes from "api/" plus the service
 * name and hands them to the injected client. Offline, it reads an XML list embedded as a resource
 * in an assembly loaded from the application folder. Both offline methods repeat the same load
 * steps and read the same Body element, but they fill different fields: the list sets only Name
 * and Image, while the single lookup sets Title, Date and three text sections. Nothing is cached,
 * so each offline call reloads and reparses the resource.
 */
using DordaTia.CodeAssistant.Shared;
using DordaTia.CodeAssistant.Shared.Models.Products;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading.Tasks;
using System.Xml;

namespace DordaTia.CodeAssistant.Service
{
    /// <summary>
    /// 商业服务端之间的相互请求
    /// </summary>
    public class ShowProductsService
    {
        /// <summary>
        /// Both fields are set once in the constructor and read by the online methods to send
        /// requests and build routes; the offline methods use neither.
        /// </summary>
        HttpRestClient client;
        string serviceName;
        public ShowProductsService(HttpRestClient client, string serviceName) 
        { 
            this.client = client;
            this.serviceName = serviceName;
        }
        /// <summary>
        /// 获取所有的产品
        /// </summary>
        public async Task<ApiResponse<List<ProductsItemDto>>> GetAllProductsAsync()
        {
            var request = new BaseRequest();
            request.Method = RestSharp.Method.GET;
            // With serviceName "Products" the route becomes "api/Products/GetAllProducts".
            request.Route = "api/" + serviceName + "/GetAllProducts";

            return await client.ExecuteAsync<List<ProductsItemDto>>(request);
        }
        /// <summary>
        /// 获取单个产品的详细信息
        /// </summary>
        public async Task<ApiResponse<ProductsItemDto>> GetSingleProductsAsync(int index)
        {
            var request = new BaseRequest();
            request.Method = RestSharp.Method.GET;
            // For serviceName "Products" and index 3 this yields
            // "api/Products/GetSingleProducts?index=3".
            request.Route = string.Format("api/{0}/GetSingleProducts?index={1}", serviceName, index);

            return await client.ExecuteAsync<ProductsItemDto>(request);
        }
        /// <summary>
        /// 离线获取所有的产品
        /// </summary>
        public List<ProductsItemDto> GetAllProductsOffline()
        {
            List<ProductsItemDto> productsItem = new List<ProductsItemDto>();

            // The assembly is found by file name in the application base directory; if that file
            // is absent, loading throws and the method fails.
            Assembly offLineAssembly = Assembly.LoadFile(System.AppDomain.CurrentDomain.BaseDirectory
                              + "DordaTia.CodeAssistant.OffLine.dll");
            //获取文件资源
            using Stream ms = (Stream)new ResourceManager(offLineAssembly.GetName().Name + ".g", offLineAssembly).GetObject("asserts/productsitemsdatas.xml");
            XmlDocument doc = new XmlDocument();
            // Comments must be skipped because every child of Body is cast to XmlElement below,
            // and a comment node would fail that cast.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;//忽略文档里面的注释
            // The reader and the resource stream are closed when the method ends, also on an
            // exception in Load or in the loop.
            using XmlReader reader = XmlReader.Create(ms, settings);
            doc.Load(reader);//加载Xml文档

            //遍历XmlDocument
            foreach (XmlNode node in doc.SelectSingleNode("Body").ChildNodes)
            {
                // Missing attributes come back from GetAttribute as empty strings, not null.
                XmlElement element = (XmlElement)node;
                productsItem.Add(new ProductsItemDto()
                {
                    Name = element.GetAttribute("Name"),
                    Image = element.GetAttribute("Image"),
                });
            }
            reader.Close();

            // The list keeps document order; an empty Body gives an empty list, while a document
            // with no top-level Body element throws before this point.
            return productsItem;
        }
        /// <summary>
        /// 离线获取单个产品的详细信息
        /// </summary>
        public ProductsItemDto GetSingleProductsOffline(int index)
        {
            // Returned as is when no element matches, so callers get a DTO with unset fields
            // rather than null.
            ProductsItemDto productsItem = new ProductsItemDto();

            Assembly offLineAssembly = Assembly.LoadFile(System.AppDomain.CurrentDomain.BaseDirectory
                              + "DordaTia.CodeAssistant.OffLine.dll");
            //获取文件资源
            using Stream ms = (Stream)new ResourceManager(offLineAssembly.GetName().Name + ".g", offLineAssembly).GetObject("asserts/productsitemsdatas.xml");
            XmlDocument doc = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;//忽略文档里面的注释
            using XmlReader reader = XmlReader.Create(ms, settings);
            doc.Load(reader);//加载Xml文档

            //遍历XmlDocument
            foreach (XmlNode node in doc.SelectSingleNode("Body").ChildNodes)
            {
                XmlElement element = (XmlElement)node;
                // The match is a string comparison against the decimal text of index, so an
                // attribute of "03" does not match 3; the break means only the first matching
                // element is read.
                if (element.GetAttribute("Index") == index.ToString())
                {
                    productsItem.Title = element.GetAttribute("Title");
                    productsItem.Date = element.GetAttribute("Date");
                    //遍历子节点
                    XmlNodeList nodeListValue = element.ChildNodes;
                    // The first three child nodes are read in fixed order as Summary, SysFeature
                    // and CpuFeature; with fewer children Item returns null and the read throws.
                    // Substring(1) drops the first character and TrimEnd strips trailing
                    // whitespace, e.g. "\n  Fast boot\n" becomes "  Fast boot"; an empty text
                    // throws.
                    productsItem.Summary = nodeListValue.Item(0).InnerText.Substring(1).TrimEnd();
                    productsItem.SysFeature = nodeListValue.Item(1).InnerText.Substring(1).TrimEnd();
                    productsItem.CpuFeature = nodeListValue.Item(2).InnerText.Substring(1).TrimEnd();
                    break;
                }
            }
            reader.Close();

            return productsItem;
        }
    }
}
