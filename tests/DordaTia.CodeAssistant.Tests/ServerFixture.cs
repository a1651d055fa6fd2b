using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using DordaTia.CodeAssistant.Tests;
using Xunit;

[assembly: AssemblyFixture(typeof(ServerFixture))]

namespace DordaTia.CodeAssistant.Tests
{
    /// <summary>
    /// Starts the stand-in content server (stubs/server, built with the solution) on the address in
    /// App.config before the tests and stops it after them.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
#if DEBUG
        private const string Configuration = "Debug";
#else
        private const string Configuration = "Release";
#endif
        private readonly Process server;

        public ServerFixture()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "DordaTia.CodeAssistant.sln")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            string url = ConfigurationManager.AppSettings["ServiceUrl"];
            string dll = Path.Combine(root, "stubs", "server", "bin", Configuration, "net10.0", "DordaTia.CodeAssistant.Server.dll");
            server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" --urls " + url.TrimEnd('/'))
            {
                UseShellExecute = false,
                WorkingDirectory = Path.GetDirectoryName(dll)
            });
            for (int i = 0; i < 150; i++)
            {
                try
                {
                    using (new WebClient().OpenRead(url + "Techs/GetAllType"))
                        return;
                }
                catch (WebException)
                {
                    Thread.Sleep(200);
                }
            }
            throw new InvalidOperationException("The stand-in server did not start at " + url);
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
        }
    }
}
