using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChronusENG.Tests
{
    /// <summary>
    /// The stand-in CENTUM VP of the tests: its program folder is the tests' folder (which holds the
    /// CAMS OLE stand-in), and each test registers projects of its own in fresh folders.
    /// </summary>
    internal static class TestEnv
    {
        /// <summary>
        /// BaseDirectory usually ends in a separator. It is trimmed so the registry value and the
        /// log path hold none.
        /// </summary>
        public static readonly string ProgramFolder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');

        static TestEnv()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WELBETOR\CS3K\COMMON"))
            {
                key.SetValue("PROGRAMFOLDER", ProgramFolder);
            }
        }

        /// <summary>
        /// Registers a new project in a new empty folder; gives its name.
        /// </summary>
        public static string NewProject(out string folder)
        {
            // Gives a unique name such as "PJT1A2B3C4D", so each test's registry entry and folder
            // are its own.
            string name = "PJT" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            folder = Path.Combine(Path.GetTempPath(), "chronus-tests", name);
            Directory.CreateDirectory(folder);
            // The proxies find a project's folder through this name's Path value.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WELBETOR\CS3K\ENG\Project List\" + name))
            {
                key.SetValue("Path", folder);
            }

            return name;
        }

        /// <summary>
        /// Writes the lines to a file, making its folder; gives the path.
        /// </summary>
        public static string Write(string path, params string[] lines)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // An existing file is overwritten, not appended to.
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>
        /// Gets what the proxies have logged so far.
        /// </summary>
        public static string Log()
        {
            string path = Path.Combine(ProgramFolder, "client.log");
            // Before anything is logged this gives "", so a Contains check fails instead of
            // throwing.
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }
    }

    /// <summary>
    /// Runs the service host program and opens channels to its services over net.tcp.
    /// </summary>
    public sealed class HostFixture : IDisposable
    {
        public readonly Process Host;

        public readonly Dictionary<string, string> Addresses = new Dictionary<string, string>();

        public HostFixture()
        {
            // Touching ProgramFolder runs the static constructor, so PROGRAMFOLDER is set before
            // the host starts.
            Assert.NotNull(TestEnv.ProgramFolder);
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(TestEnv.ProgramFolder, "ENG.Client.ServiceHost.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            // Under Mono this lets the host resolve paths written with backslashes or in another
            // case.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            this.Host = Process.Start(start);
            // The host prints one address per service, so the fixture reads until it has one per
            // ServiceBehavior type.
            int services = typeof(Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.NativeMethods).Assembly.GetTypes().Count(t => t.IsDefined(typeof(ServiceBehaviorAttribute), false));
            while (this.Addresses.Count < services)
            {
                // Null means the host closed its output early; the assert stops the loop from
                // spinning.
                string line = this.Host.StandardOutput.ReadLine();
                Assert.NotNull(line);
                // The key is the last path segment, such as "ChxBKCKeyCode". A repeated line
                // overwrites its entry instead of adding to the count.
                this.Addresses[line.Substring(line.LastIndexOf('/') + 1)] = line;
            }
        }

        public T Channel<T>(string service)
        {
            return new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), this.Addresses[service]).CreateChannel();
        }

        public T DuplexChannel<T>(string service, object callback)
        {
            return new DuplexChannelFactory<T>(callback, new NetTcpBinding(SecurityMode.None), this.Addresses[service]).CreateChannel();
        }

        public void Dispose()
        {
            if (!this.Host.HasExited)
            {
                this.Host.Kill();
            }
        }
    }
}
