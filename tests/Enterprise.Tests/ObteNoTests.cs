/*
 * Runs ObteNo.exe under mono as a separate process in its "xtest" mode and checks the exit code
 * and printed text in three cases: against a local aiosmtpd server, against a port nobody listens
 * on, and with too few arguments. Each test gets a fresh temp folder, and the path of the smtp.ini
 * that WriteIni puts there is passed as the second argument, before "login" and "pwd". StartSmtp
 * must return before the program runs, because it blocks until the server's port accepts
 * connections.
 */
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>ObteNo.exe's connection test against Debian's python3-aiosmtpd.</summary>
    public class ObteNoTests
    {
        internal static readonly string Exe = Path.Combine(Programs.Output("002_ObteNo"), "ObteNo.exe");

        /// <summary>
        /// Writes smtp.ini with CRLF line ends and replaces any file of that name, so a second call
        /// in the same folder changes the settings the next run reads.
        /// </summary>
        internal static string WriteIni(string folder, int port, bool authenticate)
        {
            var path = Path.Combine(folder, "smtp.ini");
            File.WriteAllText(path, "[SMTP]\r\nHost=127.0.0.1\r\nPort=" + port + "\r\nAuthenticate=" + (authenticate ? "1" : "0")
                + "\r\nTLS=0\r\nUsername=mailer\r\nPassword=secret\r\n[PERMIS]\r\nFromName=Permis\r\nFromMail=permis@example.cz\r\n");
            return path;
        }

        /// <summary>Starts aiosmtpd, which prints every message it receives into `received`.</summary>
        internal static Process StartSmtp(string folder, int port, StringBuilder received = null)
        {
            // Python's -u keeps output unbuffered, so each received message reaches
            // OutputDataReceived as soon as it is printed.
            var info = Programs.StartInfo("/usr/bin/python3", folder, "-u", "-m", "aiosmtpd", "-n", "-l", "127.0.0.1:" + port);
            var process = Process.Start(info);
            process.StandardInput.Close();
            // Handlers run on pool threads, so appends are serialized by locking on process; when
            // received is null nothing is kept. The empty error handler still lets stderr be
            // drained.
            process.OutputDataReceived += (s, e) => { lock (process) received?.AppendLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            Assert.True(Programs.WaitForPort(port), "aiosmtpd did not start");
            return process;
        }

        [Fact]
        public void TestConnectionSucceedsAgainstRunningServer()
        {
            var folder = Programs.TempFolder();
            var port = Programs.FreePort();
            var smtp = StartSmtp(folder, port);
            try
            {
                // Authenticate=0 against the running server is expected to exit with 0.
                var result = Programs.Mono(Exe, folder, "xtest", WriteIni(folder, port, false), "login", "pwd");
                Assert.Equal(0, result.ExitCode);

                // Authenticate=1 against a server that offers no AUTH fails.
                result = Programs.Mono(Exe, folder, "xtest", WriteIni(folder, port, true), "login", "pwd");
                Assert.Equal(1, result.ExitCode);
                Assert.Contains("Authenticate:True", result.Output);
            }
            finally { Programs.Stop(smtp); }
        }

        [Fact]
        public void TestConnectionToClosedPortPrintsIniWithPasswordLength()
        {
            var folder = Programs.TempFolder();
            // FreePort releases its port before returning, so the connection is expected to fail.
            // The password "secret" has six characters, and the output must show only that length.
            var result = Programs.Mono(Exe, folder, "xtest", WriteIni(folder, Programs.FreePort(), false), "login", "pwd");
            Assert.Equal(1, result.ExitCode);
            Assert.Contains("Host:127.0.0.1", result.Output);
            Assert.Contains("Password: length=6", result.Output);
            Assert.DoesNotContain("secret", result.Output);
        }

        [Fact]
        public void BadArgumentCount()
        {
            // Gives one argument after the mode instead of the three used in the other tests.
            var result = Programs.Mono(Exe, Programs.TempFolder(), "xtest", "only-ini");
            Assert.Equal(1, result.ExitCode);
            Assert.Contains("Bad argument count", result.Output);
        }
    }
}
