/*
 * Runs ePodani.exe's offline jobs (certificate listing, re-parsing a stored reply, importing a
 * reply file, argument checks) and holds the helpers the Dpn and cycle tests share. DpnReply
 * builds a reply document from the gateway's sample data, and InsertDpnLog adds a log row and
 * returns its id. DpnLog and DpnTmp read back what the program wrote, and AssertFiveNotifications
 * checks the imported notifications field by field. Each test gives ePodani its own temporary
 * folder and database.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Dapper;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>ePodani.exe's jobs that need no gateway, against the SQL Server stand-in.</summary>
    public class EPodaniTests
    {
        /// <summary>
        /// Shared with EPodaniCycleTests and the Dpn tests' helpers, which start the same
        /// executable.
        /// </summary>
        internal static readonly string Exe = Path.Combine(Programs.Output("003_ePodani"), "ePodani.exe");
        /// <summary>
        /// Employer VS written on the log rows; DpnReply selects notifications by it.
        /// </summary>
        internal const string VS = "1234567890";

        /// <summary>A DZDPN reply holding the stand-in's sample notifications of VS in March 2025.</summary>
        internal static string DpnReply()
        {
            XNamespace ns = "http://schemas.cssz.cz/nem/DZDPN20-V2";
            // Reads the same data file the gateway process serves.
            var data = XDocument.Load(Path.Combine(Programs.Root, "stubs", "Vrep", "data.xml"));
            // Keeps the Dpn elements whose VS attribute matches and whose Datum attribute text
            // starts with the period's year-month prefix.
            var march = data.Root.Elements("Dpn").Where(e => (string)e.Attribute("VS") == VS && ((string)e.Attribute("Datum")).StartsWith("2025-03"));
            // Each kept Dpn element gives its first child element to Notifikace, and First throws
            // if a Dpn element has none. Those children still belong to the loaded document, so
            // LINQ to XML adds copies.
            return new XElement(ns + "DZDPNOdpoved", new XAttribute("verze", "2.0"),
                new XElement(ns + "Zamestnavatel", new XElement(ns + "VS", VS)),
                new XElement(ns + "Notifikace", march.Select(e => e.Elements().First()))).ToString();
        }

        /// <summary>
        /// Inserts with dpnJeChyba 0 and returns the identity from OUTPUT inserted.dpnId. odpXml1
        /// stays null unless a test gives a reply for the parse job; cert1 to cert3 are stored as
        /// given.
        /// </summary>
        internal static int InsertDpnLog(SqlServer sql, string vs, string cert1, string cert2, string cert3, DateTime from, DateTime to, string odpXml1 = null)
        {
            using (var connection = sql.Open())
                return connection.QuerySingle<int>(
                    "INSERT INTO sszDPNLog (dpnDatum, dpnJeChyba, dpnVS, dpnCert1, dpnCert2, dpnCert3, dpnPozDatumOd, dpnPozDatumDo, dpnOdpXML1) OUTPUT inserted.dpnId " +
                    "VALUES (@now, 0, @vs, @cert1, @cert2, @cert3, @from, @to, @odpXml1)", new { now = DateTime.Now, vs, cert1, cert2, cert3, from, to, odpXml1 });
        }

        /// <summary>
        /// QuerySingle throws unless exactly one row matches, so a wrong id fails the test here.
        /// </summary>
        internal static dynamic DpnLog(SqlServer sql, int id)
        {
            using (var connection = sql.Open())
                return connection.QuerySingle("SELECT * FROM sszDPNLog WHERE dpnId = @id", new { id });
        }

        /// <summary>
        /// Ordered by dpnId, which keeps the notifications in import order for the checks below.
        /// </summary>
        internal static dynamic[] DpnTmp(SqlServer sql)
        {
            using (var connection = sql.Open())
                return connection.Query("SELECT * FROM sszDPNTmp ORDER BY dpnId").ToArray();
        }

        /// <summary>The five kinds of notification imported with the fields the import joins.</summary>
        internal static void AssertFiveNotifications(SqlServer sql)
        {
            var rows = DpnTmp(sql);
            // Joining the type letters of all rows checks count and order at once: a missing,
            // extra or reordered row changes the string.
            Assert.Equal("SCENG", string.Concat(rows.Select(r => (string)r.dpnTyp)));
            var vznik = rows[0];
            Assert.Equal("Jan", vznik.dpnZamJmeno);
            Assert.Equal("Novák", vznik.dpnZamPrijmeni);
            Assert.Equal("DPN-1001", vznik.dpnCisloRozhodnuti);
            Assert.True(vznik.dpnPracUraz);
            Assert.Equal("1", vznik.dpnDruhCinn);
            Assert.Contains("Domovská", vznik.dpnZamAdresa);
            // The stored address must hold a semicolon between its parts.
            Assert.Contains(";", vznik.dpnZamAdresa);
            // Null vychazky values become empty strings, so First picks the first row that has
            // one; First throws if no row does.
            Assert.Contains("08:00-10:00,14:00-16:00", rows.Select(r => (string)r.dpnVychazky ?? "").First(v => v != ""));
        }

        [Fact]
        public void ListsCertificatesIssuedByCZ()
        {
            var folder = Programs.TempFolder();
            Gateway.MakeCertificate(folder, "list", "Seznam");
            Gateway.CertMgr(folder, "-add", "-c", "My", "list.crt");

            // -l lists the store's certificates; with HOME set to the test folder only the one
            // added above shows, as count:1 confirms.
            var list = Programs.StartInfo("mono", folder, Exe, "-l");
            list.EnvironmentVariables["HOME"] = folder;
            var result = Programs.Run(list);
            Assert.Equal(0, result.ExitCode);
            var serial = new System.Security.Cryptography.X509Certificates.X509Certificate2(Path.Combine(folder, "list.crt")).SerialNumber;
            Assert.Contains(serial, result.Output);
            Assert.Contains("CN=Seznam, O=Test CZ, C=CZ", result.Output);
            Assert.Contains("count:1", result.Output);
        }

        [Fact]
        public void ParseOnlyImportsStoredReplyAndRecordsUnreadableOne()
        {
            var folder = Programs.TempFolder();
            using (var sql = new SqlServer(folder))
            {
                // The parse job (-p) reads the reply from dpnOdpXML1, so no gateway or certificate
                // files are made.
                var good = InsertDpnLog(sql, VS, "a", "b", "c", new DateTime(2025, 3, 1), new DateTime(2025, 3, 31), DpnReply());
                var result = Programs.Mono(Exe, folder, "-p", "-i", good.ToString(), "-c", sql.ConnectionString);
                Assert.True(result.Output.Contains("Return code= 0"), result.Output);
                AssertFiveNotifications(sql);
                Assert.NotNull(DpnLog(sql, good).dpnDatHotovo);

                // For a reply that is not XML, the run's exception is checked on the row rather
                // than through the exit code.
                var bad = InsertDpnLog(sql, VS, "a", "b", "c", new DateTime(2025, 3, 1), new DateTime(2025, 3, 31), "this is not XML");
                Programs.Mono(Exe, folder, "-p", "-i", bad.ToString(), "-c", sql.ConnectionString);
                var log = DpnLog(sql, bad);
                Assert.True(log.dpnJeChyba);
                Assert.Contains("Exception", (string)log.dpnChybaPopis);
            }
        }

        [Fact]
        public void ImportsDecryptedReplyFile()
        {
            var folder = Programs.TempFolder();
            using (var sql = new SqlServer(folder))
            {
                var reply = Path.Combine(folder, "reply.xml");
                File.WriteAllText(reply, DpnReply());
                // The row's VS differs from the reply's, yet all five notifications are still
                // expected to be imported.
                var id = InsertDpnLog(sql, "1", "a", "b", "c", new DateTime(2025, 3, 1), new DateTime(2025, 3, 31));
                // -f hands ePodani an already decrypted reply, which is expected in dpnOdpXML1
                // unchanged.
                var result = Programs.Mono(Exe, folder, "-n", "-i", id.ToString(), "-f", reply, "-c", sql.ConnectionString);
                Assert.True(result.Output.Contains("Return code= 0"), result.Output);
                Assert.Equal(DpnReply(), (string)DpnLog(sql, id).dpnOdpXML1);
                AssertFiveNotifications(sql);

                // Without a log id the file is only imported; a missing file is an error.
                using (var connection = sql.Open()) connection.Execute("DELETE FROM sszDPNTmp");
                result = Programs.Mono(Exe, folder, "-n", "-f", reply, "-c", sql.ConnectionString);
                Assert.True(result.ExitCode == 0 && result.Output.Contains("Return code= 0"), result.Output);
                AssertFiveNotifications(sql);
                // With .none appended the path names no file, and the run exits with 1.
                Assert.Equal(1, Programs.Mono(Exe, folder, "-n", "-i", id.ToString(), "-f", reply + ".none", "-c", sql.ConnectionString).ExitCode);
            }
        }

        [Fact]
        public void MissingSubmissionTypeOrInputIsAnError()
        {
            var folder = Programs.TempFolder();
            var noType = Programs.Mono(Exe, folder, "-i", "5", "-c", "x");
            Assert.Equal(1, noType.ExitCode);
            var noInput = Programs.Mono(Exe, folder, "-n", "-c", "x");
            Assert.Equal(1, noInput.ExitCode);
            // Both failures are written to ePodani.log beside the executable in the shared output
            // folder, not in the test folder.
            var log = File.ReadAllText(Path.Combine(Programs.Output("003_ePodani"), "ePodani.log"));
            Assert.Contains("Nebyl zvolen typ zpracování.", log);
            Assert.Contains("Nebyl zvolen vstupní soubor nebo zadán log id.", log);
        }
    }
}
