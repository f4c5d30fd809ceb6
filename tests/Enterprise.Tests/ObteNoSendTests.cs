/*
 * Checks ObteNo.exe's xsend job, which sends one eiEmails row by id and writes the outcome back to
 * that row. Insert adds a row with fixed sender fields and returns its emId. Read maps the send
 * date, error flag and description to Email. The test reads the captured SMTP text after the
 * program exits. The SMTP receiver runs for the whole test and is stopped in finally, even when an
 * assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Dapper;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>ObteNo.exe's send job: eiEmails rows in the SQL Server stand-in, mail through aiosmtpd.</summary>
    public class ObteNoSendTests
    {
        /// <summary>
        /// Dapper fills these properties by column name; they are nullable because Insert sets
        /// neither the send date nor the error columns.
        /// </summary>
        class Email
        {
            public DateTime? emSendDate { get; set; }
            public bool? emIsError { get; set; }
            public string emErrorDesc { get; set; }
        }

        /// <summary>
        /// files takes paths separated by semicolons, or null for no attachments.
        /// </summary>
        static int Insert(SqlServer sql, string to, string subject, string text, string files)
        {
            using (var connection = sql.Open())
                return connection.QuerySingle<int>(
                    "INSERT INTO eiEmails (emCreateDate, emEmailFrom, emEmailFromName, emEmailTo, emEmailSubject, emEmailText, emEmailFiles) OUTPUT inserted.emId " +
                    "VALUES (@now, 'mzdy@example.cz', 'Mzdová účtárna', @to, @subject, @text, @files)",
                    new { now = DateTime.Now, to, subject, text, files });
        }

        static Email Read(SqlServer sql, int id)
        {
            using (var connection = sql.Open())
                return connection.QuerySingle<Email>("SELECT emSendDate, emIsError, emErrorDesc FROM eiEmails WHERE emId = @id", new { id });
        }

        [Fact]
        public void SendsRowsWithAndWithoutAttachmentsAndRecordsFailures()
        {
            var folder = Programs.TempFolder();
            var port = Programs.FreePort();
            var received = new StringBuilder();
            var smtp = ObteNoTests.StartSmtp(folder, port, received);
            using (var sql = new SqlServer(folder))
            {
                try
                {
                    var ini = ObteNoTests.WriteIni(folder, port, false);
                    var first = Path.Combine(folder, "vyplata.pdf");
                    var second = Path.Combine(folder, "prehled.txt");
                    File.WriteAllText(first, "PDF-CONTENT-1");
                    File.WriteAllText(second, "TEXT-CONTENT-2");
                    // Two attachment paths, ending with a semicolon.
                    var withFiles = Insert(sql, "jan@example.cz", "Výplatní páska", "Dobrý den,\r\nv příloze.", first + ";" + second + ";");
                    var plain = Insert(sql, "eva@example.cz", "Bez příloh", "Jen text", null);
                    // Names a file that does not exist, so this row's send is expected to fail.
                    var missing = Insert(sql, "petr@example.cz", "Chybí", "x", Path.Combine(folder, "none.pdf"));

                    foreach (var id in new[] { withFiles, plain })
                    {
                        // Arguments: xsend, the ini file, login, password, the row id and the
                        // connection string.
                        var result = Programs.Mono(ObteNoTests.Exe, folder, "xsend", ini, "login", "pwd", id.ToString(), sql.ConnectionString);
                        Assert.True(result.ExitCode == 0, result.Output);
                        var row = Read(sql, id);
                        Assert.False(row.emIsError);
                        // The send date must be recent, within five minutes of now.
                        Assert.True((DateTime.Now - row.emSendDate.Value).TotalMinutes < 5);
                    }
                    // Gives the SMTP receiver time to finish taking in the last message before its
                    // text is read.
                    Thread.Sleep(500);
                    string mail;
                    // The captured text is copied under a lock on the receiver object.
                    lock (smtp) mail = received.ToString();
                    Assert.Contains("To: jan@example.cz", mail);
                    Assert.Contains("To: eva@example.cz", mail);
                    Assert.Contains("filename=vyplata.pdf", mail);
                    Assert.Contains("filename=prehled.txt", mail);
                    // Attachments arrive Base64-encoded, so the file content is searched for in
                    // that form.
                    Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("PDF-CONTENT-1")), mail);

                    var failed = Programs.Mono(ObteNoTests.Exe, folder, "xsend", ini, "login", "pwd", missing.ToString(), sql.ConnectionString);
                    Assert.Equal(1, failed.ExitCode);
                    var error = Read(sql, missing);
                    Assert.True(error.emIsError);
                    Assert.Null(error.emSendDate);
                    Assert.Contains("none.pdf", error.emErrorDesc);
                    // The description repeats the call's arguments with the password shown only by
                    // its length: pwd gives length=3.
                    Assert.Contains("Args: MainSendmail(<" + ini + ">, <login>, <length=3>, <" + missing + ">", error.emErrorDesc);
                    Assert.Contains("IniFile:\r\nHost:127.0.0.1", error.emErrorDesc);
                    // Neither the ini file's password nor a Password= entry may appear in the
                    // description.
                    Assert.DoesNotContain("secret", error.emErrorDesc);
                    Assert.DoesNotContain("Password=", error.emErrorDesc);
                }
                finally { Programs.Stop(smtp); }
            }
        }

        [Fact]
        public void UnknownIdIsReported()
        {
            var folder = Programs.TempFolder();
            using (var sql = new SqlServer(folder))
            {
                // A new database has no row 999, so the job reports it and exits with 1.
                var result = Programs.Mono(ObteNoTests.Exe, folder, "xsend", ObteNoTests.WriteIni(folder, 25, false), "login", "pwd", "999", sql.ConnectionString);
                Assert.Equal(1, result.ExitCode);
                Assert.Contains("Email not found: 999", result.Output);
            }
        }
    }
}
