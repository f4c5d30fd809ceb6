/*
 * Runs Dpn.exe under mono as a child process for each job, then checks its console output and the
 * sszDPNLog and sszDPNTmp rows it leaves. Run puts the executable ahead of the job's arguments and
 * points HOME at the test's folder, so the program reads the certificate store the test filled
 * with certmgr. The list test needs only that store. The cycle test first stores the gateway URL
 * as _Params 14001 and writes the Base64 certificate file. The parse test feeds a stored reply,
 * and the error test checks that each failure lands on its own log row.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Dapper;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Dpn.exe's jobs against the SQL Server and gateway stand-ins. Dpn decrypts the reply with
    /// dpnCert2, and dpnCert3 names a file holding the Base64 certificate put into the request.
    /// </summary>
    public class DpnTests
    {
        static readonly string Exe = Path.Combine(Programs.Output("001_Dpn"), "Dpn.exe");

        static (int ExitCode, string Output) Run(string folder, params string[] args)
        {
            var info = Programs.StartInfo("mono", folder, Programs.Prepend(Exe, args));
            // Mono keeps the CurrentUser certificate store under HOME, so each test sees only the
            // certificates it added to its own folder.
            info.EnvironmentVariables["HOME"] = folder;
            return Programs.Run(info);
        }

        [Fact]
        public void ListsCertificatesIssuedByCZ()
        {
            var folder = Programs.TempFolder();
            Gateway.MakeCertificate(folder, "list", "Seznam");
            Gateway.CertMgr(folder, "-add", "-c", "My", "list.crt");

            var result = Run(folder);
            // The listing joins serial and subject with a semicolon; count:1 shows that the added
            // certificate is the only one listed.
            Assert.Contains(new X509Certificate2(Path.Combine(folder, "list.crt")).SerialNumber + ";CN=Seznam, O=Test CZ, C=CZ", result.Output);
            Assert.Contains("count:1", result.Output);
        }

        [Fact]
        public void CycleImportsNotificationsOfThePeriod()
        {
            var folder = Programs.TempFolder();
            using (var sql = new SqlServer(folder))
            using (var gateway = new Gateway(folder, Path.Combine(Programs.Root, "stubs", "Vrep", "data.xml")))
            {
                using (var connection = sql.Open())
                    connection.Execute("INSERT INTO _Params (paramCode, paramValText) VALUES (14001, @url)", new { url = gateway.Url });
                var key = Path.Combine(folder, "sign.b64");
                File.WriteAllText(key, Convert.ToBase64String(new X509Certificate2(Path.Combine(folder, "sign.crt")).RawData));
                var id = EPodaniTests.InsertDpnLog(sql, EPodaniTests.VS, gateway.Cssz, gateway.Signing, key, new DateTime(2025, 3, 1), new DateTime(2025, 3, 31));

                var result = Run(folder, id.ToString(), sql.ConnectionString);
                Assert.Equal(0, result.ExitCode);
                var log = EPodaniTests.DpnLog(sql, id);
                Assert.False(log.dpnJeChyba, (string)log.dpnChybaPopis);
                // Dapper's dynamic rows implement IDictionary<string, object>, so the columns can
                // be looked up by name in a loop.
                foreach (var column in new[] { "dpnPozXML0", "dpnPozXML", "dpnVrepID", "dpnCsszID", "dpnOdpXML0", "dpnOdpXML", "dpnOdpXML1", "dpnZrusXML", "dpnZrusDatum", "dpnDatHotovo" })
                    Assert.NotNull(((System.Collections.Generic.IDictionary<string, object>)log)[column]);
                EPodaniTests.AssertFiveNotifications(sql);
            }
        }

        [Fact]
        public void ParseImportsStoredReplyAgain()
        {
            var folder = Programs.TempFolder();
            using (var sql = new SqlServer(folder))
            {
                // The parse job imports the reply already stored in dpnOdpXML1, so no certificate
                // files or gateway are set up for this row.
                var id = EPodaniTests.InsertDpnLog(sql, EPodaniTests.VS, "a", "b", "c", new DateTime(2025, 3, 1), new DateTime(2025, 3, 31), EPodaniTests.DpnReply());
                Assert.Equal(0, Run(folder, id.ToString(), sql.ConnectionString, "parse").ExitCode);
                EPodaniTests.AssertFiveNotifications(sql);
                Assert.NotNull(EPodaniTests.DpnLog(sql, id).dpnDatHotovo);
            }
        }

        [Fact]
        public void ErrorsAreRecordedOnTheLogRow()
        {
            var folder = Programs.TempFolder();
            using (var sql = new SqlServer(folder))
            {
                var noUrl = EPodaniTests.InsertDpnLog(sql, EPodaniTests.VS, "a", "b", "c", new DateTime(2025, 3, 1), new DateTime(2025, 3, 31));
                Run(folder, noUrl.ToString(), sql.ConnectionString);
                Assert.Equal("Nenastavena adresa VREPu!", (string)EPodaniTests.DpnLog(sql, noUrl).dpnChybaPopis);

                using (var connection = sql.Open())
                    connection.Execute("INSERT INTO _Params (paramCode, paramValText) VALUES (14001, 'http://127.0.0.1:1/')");
                // dpnCert2 takes the form path;password, as Gateway.Signing does; this path names
                // no file.
                var missing = Path.Combine(folder, "none.pfx") + ";heslo";
                var noCertificate = EPodaniTests.InsertDpnLog(sql, EPodaniTests.VS, "a", missing, "c", new DateTime(2025, 3, 1), new DateTime(2025, 3, 31));
                Run(folder, noCertificate.ToString(), sql.ConnectionString);
                var log = EPodaniTests.DpnLog(sql, noCertificate);
                Assert.Equal("Certifikát " + missing + " nenalezen", (string)log.dpnChybaPopis);
                Assert.NotNull(log.dpnDatHotovo);

                // An 'import' job given these arguments answers with the argument-count message;
                // log id 1 need not exist.
                Assert.Contains("Bad argument count", Run(folder, "1", sql.ConnectionString, "import").Output);
            }
        }
    }
}
