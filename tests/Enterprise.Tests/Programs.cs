/*
 * Locates the solution root and build outputs, and starts programs as processes with quoted
 * arguments and redirected streams. Run and Mono read a program to its end and return its exit
 * code and output; StartServer and the SMTP helper keep a process alive until Stop ends it.
 * FreePort, WaitForPort and TempFolder give each test its own port and folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Enterprise.Tests
{
    /// <summary>
    /// Finds the built programs and stand-ins and runs them as their users do, as processes.
    /// </summary>
    public static class Programs
    {
        public static readonly string Root = FindRoot();
        /// <summary>
        /// Derived from the test binaries' own path. With a base directory ending in
        /// bin/Debug/net48/, the trimmed path's last part is net48, and its parent's name, Debug,
        /// is the value used.
        /// </summary>
        static readonly string Configuration = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\')).Parent.Name;

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Enterprise.sln"))) dir = dir.Parent;
            return dir.FullName;
        }

        /// <summary>
        /// For project "002_ObteNo" in a Debug build this gives Root/002_ObteNo/bin/Debug/net48.
        /// </summary>
        public static string Output(string project, string framework = "net48") =>
            Path.Combine(Root, project, "bin", Configuration, framework);

        public static string TempFolder()
        {
            // A new GUID for each call keeps tests' folders apart; nothing here deletes them.
            var path = Path.Combine(Path.GetTempPath(), "enterprise-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        public static int FreePort()
        {
            // Port 0 lets the OS pick a free port, and the listener is stopped before returning so
            // the caller can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static ProcessStartInfo StartInfo(string file, string workingFolder, params string[] args)
        {
            // Each argument is quoted, so spaces inside it do not split it into several arguments.
            var info = new ProcessStartInfo(file, string.Join(" ", Array.ConvertAll(args, Quote)))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                RedirectStandardInput = true,
                WorkingDirectory = workingFolder,
            };
            // This variable is set for every process started from this info, not only for mono.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return info;
        }

        /// <summary>
        /// Backslashes are doubled and quotes escaped before the whole is wrapped, so a"b becomes
        /// "a\"b".
        /// </summary>
        static string Quote(string arg) => "\"" + arg.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

        /// <summary>Runs `mono exe args` to its end; returns the exit code and what it printed.</summary>
        public static (int ExitCode, string Output) Mono(string exe, string workingFolder, params string[] args) =>
            Run(StartInfo("mono", workingFolder, Prepend(exe, args)));

        public static (int ExitCode, string Output) Run(ProcessStartInfo info, int timeoutSeconds = 300)
        {
            using (var process = Process.Start(info))
            {
                // Closing stdin gives the child end-of-file at once instead of leaving it waiting
                // for input.
                process.StandardInput.Close();
                // Stderr is read asynchronously while stdout is read to its end, so a child that
                // fills the stderr pipe cannot stall while stdout goes unread.
                var stderr = process.StandardError.ReadToEndAsync();
                var stdout = process.StandardOutput.ReadToEnd();
                // The timeout is in milliseconds, so the default 300 seconds becomes 300000.
                if (!process.WaitForExit(timeoutSeconds * 1000))
                {
                    process.Kill();
                    throw new TimeoutException(info.FileName + " " + info.Arguments);
                }
                // Output is all of stdout followed by all of stderr, not interleaved in time.
                return (process.ExitCode, stdout + stderr.Result);
            }
        }

        public static string[] Prepend(string first, string[] rest)
        {
            var all = new string[rest.Length + 1];
            all[0] = first;
            rest.CopyTo(all, 1);
            return all;
        }

        /// <summary>Starts a server process and waits until it prints a line holding `ready`.</summary>
        public static Process StartServer(ProcessStartInfo info, string ready)
        {
            var process = Process.Start(info);
            process.StandardInput.Close();
            var started = new ManualResetEventSlim();
            // The ready text may arrive on either stream, and the event is set as soon as either
            // one contains it.
            process.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.Contains(ready)) started.Set(); };
            process.ErrorDataReceived += (s, e) => { if (e.Data != null && e.Data.Contains(ready)) started.Set(); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // On timeout the process is stopped before throwing, so it is not left running.
            if (!started.Wait(TimeSpan.FromSeconds(60)))
            {
                Stop(process);
                throw new TimeoutException("Not started: " + info.FileName + " " + info.Arguments);
            }
            return process;
        }

        public static void Stop(Process process)
        {
            // Kills only a process that is still running, then waits up to 5 seconds.
            // InvalidOperationException is ignored, and the process is disposed either way.
            try { if (!process.HasExited) process.Kill(); process.WaitForExit(5000); } catch (InvalidOperationException) { }
            process.Dispose();
        }

        public static bool WaitForPort(int port, int seconds = 30)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < until)
            {
                // A successful connect shows the server is listening. Each refusal waits 200 ms
                // before retrying, and false is returned once the deadline passes.
                try { using (new TcpClient("127.0.0.1", port)) return true; }
                catch (SocketException) { Thread.Sleep(200); }
            }
            return false;
        }
    }
}
