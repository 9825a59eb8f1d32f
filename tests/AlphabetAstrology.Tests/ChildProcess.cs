using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace AlphabetAstrology.Tests
{
    /// <summary>
    /// One of the built programs (the phone stand-in or the feedback server) run as its own process,
    /// with its own HOME, and without network when asked: commands go to its input, and its output
    /// is read up to a line that holds a given text, or to its end.
    /// </summary>
    sealed class ChildProcess : IDisposable
    {
        readonly Process process;

        public ChildProcess(string program, string arguments = "", string home = null, bool offline = false)
        {
            Home = home ?? Directory.CreateTempSubdirectory().FullName;
            string command = $"\"{Path.Combine(AppContext.BaseDirectory, program)}\" {arguments}";
            var start = offline
                ? new ProcessStartInfo("unshare", "-rn dotnet " + command)
                : new ProcessStartInfo("dotnet", command);
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            start.Environment["HOME"] = Home;
            start.Environment.Remove("XDG_DATA_HOME");
            process = Process.Start(start);
        }

        /// <summary>The phone stand-in, once it shows the home page.</summary>
        public static ChildProcess Phone(string home = null, bool offline = false)
        {
            var phone = new ChildProcess("PhoneHost.dll", "", home, offline);
            phone.ReadUntil("[Elrevan]");
            return phone;
        }

        public string Home { get; }

        public int Id => process.Id;

        public string Do(string command, string until)
        {
            process.StandardInput.WriteLine(command);
            return ReadUntil(until);
        }

        public string ReadUntil(string text)
        {
            var output = new StringBuilder();
            while (true)
            {
                var line = process.StandardOutput.ReadLineAsync();
                if (!line.Wait(TimeSpan.FromSeconds(60)))
                    throw new TimeoutException($"no \"{text}\" after:\n{output}");
                if (line.Result == null)
                    return output.ToString();
                output.Append(line.Result).Append('\n');
                if (line.Result.Contains(text))
                    return output.ToString();
            }
        }

        public bool HasEnded() => process.WaitForExit(10000);

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
            process.Dispose();
        }
    }
}
