/*
 * Drives ePodani.exe's DPN (-n) and NP (-d) cycles against a gateway process and a SQL Server
 * database, with one fixture per test. xUnit builds a new instance for each test. Its constructor
 * makes the database and the gateway, puts the commercial certificate and its private key into the
 * Mono store under the test folder, and keeps the certificate's serial for the log rows' third
 * certificate. Run passes the job type, -i with the log id and -c with the connection string, with
 * HOME set to the same folder. Tests store the gateway URL when they need it, insert log rows, and
 * read back what the run wrote; Dispose stops the gateway and then the database.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Dapper;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// ePodani.exe's DPN (-n) and NP2025 (-d) cycles against the SQL Server and gateway stand-ins.
    /// The reply is decrypted with the commercial certificate, which ePodani takes from Mono's
    /// CurrentUser store (with its key) under the test's own HOME.
    /// </summary>
    public sealed class EPodaniCycleTests : IDisposable
    {
        /// <summary>
        /// Holds the database, the gateway's certificate files and the Mono store that HOME points
        /// at.
        /// </summary>
        readonly string _folder = Programs.TempFolder();
        readonly SqlServer _sql;
        readonly Gateway _gateway;
        readonly string _commercialSerial;

        public EPodaniCycleTests()
        {
            _sql = new SqlServer(_folder);
            _gateway = new Gateway(_folder, Path.Combine(Programs.Root, "stubs", "Vrep", "data.xml"));
            // Commercial has the form path;password; the part before the semicolon is the PFX
            // path, and MakeCertificate wrote the matching .crt beside it.
            var pfx = _gateway.Commercial.Split(';')[0];
            // The certificate goes in first, and -importKey then adds its private key from the
            // PFX; without that key the reply cannot be decrypted, as the noKey case shows.
            Gateway.CertMgr(_folder, "-add", "-c", "My", Path.ChangeExtension(pfx, ".crt"));
            Gateway.CertMgr(_folder, "-importKey", "-c", "-p", Gateway.Password, "My", pfx);
            // Log rows name the commercial certificate by this serial number in dpnCert3 or
            // npCert3.
            _commercialSerial = new X509Certificate2(pfx, Gateway.Password).SerialNumber;
        }

        public void Dispose()
        {
            // The gateway process is stopped first, then the database.
            _gateway.Dispose();
            _sql.Dispose();
        }

        void SetVrepUrl()
        {
            // ErrorsAreRecordedOnTheLogRow calls this only after its no-URL case, which needs the
            // 14001 row to be absent.
            using (var connection = _sql.Open())
                connection.Execute("INSERT INTO _Params (paramCode, paramValText) VALUES (14001, @url)", new { url = _gateway.Url });
        }

        (int ExitCode, string Output) Run(string type, int id)
        {
            var info = Programs.StartInfo("mono", _folder, EPodaniTests.Exe, type, "-i", id.ToString(), "-c", _sql.ConnectionString);
            info.EnvironmentVariables["HOME"] = _folder;
            return Programs.Run(info);
        }

        /// <summary>
        /// signing defaults to the gateway's signing PFX; a test passes another path;password pair
        /// to make the certificate lookup fail.
        /// </summary>
        int InsertDpn(DateTime from, DateTime to, string signing = null) =>
            EPodaniTests.InsertDpnLog(_sql, EPodaniTests.VS, _gateway.Cssz, signing ?? _gateway.Signing, _commercialSerial, from, to);

        [Fact]
        public void DpnCycleCompletesEarlierTransactionAndImportsNotificationsOfThePeriod()
        {
            SetVrepUrl();
            // This earlier row carries a gateway transaction id; the run on the later row is
            // expected to complete it, which sets its dpnZrusDatum.
            var earlier = InsertDpn(new DateTime(2025, 2, 1), new DateTime(2025, 2, 28));
            using (var connection = _sql.Open())
                connection.Execute("UPDATE sszDPNLog SET dpnVrepID = 'earlier-transaction' WHERE dpnId = @earlier", new { earlier });
            var id = InsertDpn(new DateTime(2025, 3, 1), new DateTime(2025, 3, 31));
            // An error left by an earlier run of the same row does not mark this run.
            using (var connection = _sql.Open())
                connection.Execute("UPDATE sszDPNLog SET dpnJeChyba = 1, dpnChybaPopis = 'earlier error' WHERE dpnId = @id", new { id });

            var result = Run("-n", id);
            // Both the exit code and the 'Return code= 0' line must hold; the output serves as the
            // failure message.
            Assert.True(result.ExitCode == 0 && result.Output.Contains("Return code= 0"), result.Output);

            Assert.NotNull(EPodaniTests.DpnLog(_sql, earlier).dpnZrusDatum);
            var log = EPodaniTests.DpnLog(_sql, id);
            Assert.False(log.dpnJeChyba, (string)log.dpnChybaPopis);
            foreach (var column in new[] { "dpnPozXML0", "dpnPozXML", "dpnVrepID", "dpnCsszID", "dpnOdpXML0", "dpnOdpXML", "dpnOdpXML1", "dpnZrusXML", "dpnZrusDatum", "dpnDatHotovo" })
                Assert.NotNull(((System.Collections.Generic.IDictionary<string, object>)log)[column]);
            // The first request XML must carry the employer's VS.
            Assert.Contains("<VS>" + EPodaniTests.VS + "</VS>", (string)log.dpnPozXML0);
            Assert.Contains("DZDPNOdpoved", (string)log.dpnOdpXML1);
            // The May notification and the other VS's are left out.
            EPodaniTests.AssertFiveNotifications(_sql);
        }

        [Fact]
        public void NpCycleImportsEachKindOfNotification()
        {
            SetVrepUrl();
            int id;
            using (var connection = _sql.Open())
                id = connection.QuerySingle<int>("INSERT INTO sszNPLog (npDatum, npJeChyba, npVS, npCert1, npCert2, npCert3, npPozDatumOd, npPozDatumDo) OUTPUT inserted.npId " +
                    "VALUES (@now, 0, @vs, @cssz, @signing, @commercial, '2025-03-01', '2025-03-31')",
                    new { now = DateTime.Now, vs = EPodaniTests.VS, cssz = _gateway.Cssz, signing = _gateway.Signing, commercial = _commercialSerial });

            var result = Run("-d", id);
            // Only the printed return code is checked here, not the process exit code.
            Assert.True(result.Output.Contains("Return code= 0"), result.Output);
            using (var connection = _sql.Open())
            {
                var log = connection.QuerySingle("SELECT * FROM sszNPLog WHERE npId = @id", new { id });
                Assert.False(log.npJeChyba, (string)log.npChybaPopis);
                Assert.NotNull(log.npZrusDatum);
                // Ordered by npId so the row order is stable; nine is the count the gateway data
                // yields for this row's request.
                var rows = connection.Query("SELECT * FROM sszNPTmp ORDER BY npId").ToArray();
                Assert.Equal(9, rows.Length);
                Assert.All(rows, row => Assert.False(string.IsNullOrEmpty((string)row.npTyp)));
                Assert.Contains(rows, row => row.npDatumPorodu != null);
                Assert.Contains(rows, row => row.npHospitalizaceDatumOd != null);
                // The insured woman's birth date, the insured person's birth number, the PtNp kind
                // and an orientation number with a letter each land in their own column.
                Assert.Equal(new DateTime(1990, 5, 6), rows.Single(row => row.npPopis == "PodaniPdp").npPojistenyDatumNarozeni);
                // Single throws unless exactly one row has this decision number, so a duplicate
                // import also fails the test.
                var holNp = rows.Single(row => row.npCisloRozhodnuti == "HOLNP-1");
                Assert.Equal("9055061234", holNp.npPojistenyRodneCislo);
                Assert.Null(holNp.npOsetrOsobaRodneCislo);
                var ptNp = rows.Single(row => row.npCisloRozhodnuti == "PTNP-1");
                Assert.Equal("PodaniPtNp", ptNp.npPopis);
                Assert.Equal("3a", ptNp.npAdresaIcpeCisloOrientacni);
            }
        }

        [Fact]
        public void ErrorsAreRecordedOnTheLogRow()
        {
            // No _Params 14001 row.
            var noUrl = InsertDpn(new DateTime(2025, 3, 1), new DateTime(2025, 3, 31));
            // Only the message on the row is checked for this case, not the exit code.
            Run("-n", noUrl);
            Assert.Equal("Nenastavena adresa VREPu!", (string)EPodaniTests.DpnLog(_sql, noUrl).dpnChybaPopis);

            SetVrepUrl();
            // A certificate file that does not exist.
            var missing = Path.Combine(_folder, "none.pfx") + ";" + Gateway.Password;
            var noCertificate = InsertDpn(new DateTime(2025, 3, 1), new DateTime(2025, 3, 31), missing);
            // The certificate error ends with exit code 1 and still stamps dpnDatHotovo.
            Assert.Equal(1, Run("-n", noCertificate).ExitCode);
            var log = EPodaniTests.DpnLog(_sql, noCertificate);
            Assert.Equal("Certifikát " + missing + " nenalezen", (string)log.dpnChybaPopis);
            Assert.NotNull(log.dpnDatHotovo);

            // A period whose start lies after its end: the gateway's errMsg, the transaction completed.
            var reversed = InsertDpn(new DateTime(2025, 3, 31), new DateTime(2025, 3, 1));
            Assert.Equal(1, Run("-n", reversed).ExitCode);
            log = EPodaniTests.DpnLog(_sql, reversed);
            Assert.True(log.dpnJeChyba);
            Assert.Equal("Začátek období leží po jeho konci.", (string)log.dpnChybaPopis);
            Assert.NotNull(log.dpnZrusDatum);

            // A commercial certificate in the store without its key: the reply cannot be opened.
            Gateway.MakeCertificate(_folder, "nokey", "Bez klice");
            Gateway.CertMgr(_folder, "-add", "-c", "My", "nokey.crt");
            var noKey = EPodaniTests.InsertDpnLog(_sql, EPodaniTests.VS, _gateway.Cssz, _gateway.Signing,
                new X509Certificate2(Path.Combine(_folder, "nokey.crt")).SerialNumber, new DateTime(2025, 3, 1), new DateTime(2025, 3, 31));
            Assert.Equal(1, Run("-n", noKey).ExitCode);
            log = EPodaniTests.DpnLog(_sql, noKey);
            // Decrypting the reply without the key throws CryptographicException, whose name lands
            // in the description; no decrypted reply is stored.
            Assert.Contains("CryptographicException", (string)log.dpnChybaPopis);
            Assert.Null(log.dpnOdpXML1);
        }
    }
}
