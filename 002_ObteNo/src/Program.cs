/*
 * Provides command-line and COM-visible entry points that either test an SMTP connection or send
 * one stored email. In send mode, the row is loaded by id and built into a MailKit message with an
 * HTML body and file attachments. The message is sent with the INI settings, and the row is then
 * updated with the send time or with an error report. The login and password come from arguments,
 * not from the INI file. Every entry point returns 0 on success and 1 on failure.
 */
using MailKit.Net.Smtp;
using MimeKit;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace ObteNo
{
    [ComVisible(true)]
    public class Program
    {
        private static int RESULT_OK = 0;
        private static int RESULT_ERROR = 1;

        public static int MainSendmail(string iniPath, string smtpLogin, string smtpPwd, int id, string dbString)
        {
            // Sets the shared connection string that the Database methods read, so this must come
            // before GetItem.
            Database.ConnectionString = dbString;

            TableEmailsItem email = Database.GetItem(id);
            // A missing row or a failed query returns here, before the try block, so nothing is
            // written back.
            if (email == null)
            {
                Console.WriteLine("Email not found: " + id);
                return RESULT_ERROR;
            }

            PermisIniFile iniFile = new PermisIniFile();
            try
            {
                iniFile.Load(iniPath);

                MimeMessage message = new MimeMessage();
                if (!String.IsNullOrEmpty(email.emEmailFromName))
                    message.From.Add(new MailboxAddress(email.emEmailFromName, email.emEmailFrom));
                else
                    message.From.Add(new MailboxAddress("", email.emEmailFrom));
                message.To.Add(new MailboxAddress("", email.emEmailTo));
                message.Subject = email.emEmailSubject;
                email.emEmailText = email.emEmailText ?? "";
                // Only CRLF pairs become <br>. For example, "Hi\r\nBye" becomes
                // "<p>Hi<br>Bye</p>".
                var textPart = new TextPart("html") { Text = "<p>" + email.emEmailText.Replace("\r\n", "<br>") + "</p>" };

                Multipart bodyPart = new Multipart("mixed");
                bodyPart.Add(textPart);

                if (!string.IsNullOrEmpty(email.emEmailFiles))
                {
                    // The list is semicolon-separated, so "a.pdf;c:\b.txt;" trims to two paths.
                    // Each file is read fully into memory and attached under its bare file name. A
                    // missing file throws, and the error branch handles it.
                    var files = email.emEmailFiles.TrimEnd(';').Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < files.Length; i++)
                    {
                        var fileName = files[i];
                        var attachment = new MimePart("application", "octet-stream")
                        {
                            Content = new MimeContent(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(fileName)), ContentEncoding.Default),
                            ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
                            ContentTransferEncoding = ContentEncoding.Base64,
                            FileName = System.IO.Path.GetFileName(fileName)
                        };
                        bodyPart.Add(attachment);
                    }
                }

                message.Body = bodyPart;

                using (var client = new SmtpClient())
                {
                    // TLS=1 starts TLS at connect time. Otherwise MailKit's Auto chooses the
                    // security level from the port and what the server offers.
                    client.Connect(iniFile.Host, iniFile.Port, iniFile.TLS ? MailKit.Security.SecureSocketOptions.SslOnConnect : MailKit.Security.SecureSocketOptions.Auto);
                    // Removing XOAUTH2 from the server's advertised mechanisms stops Authenticate
                    // from choosing it with a plain password.
                    client.AuthenticationMechanisms.Remove("XOAUTH2");

                    if (iniFile.Authenticate)
                    {
                        client.Authenticate(smtpLogin, smtpPwd);
                    }

                    client.Send(message);
                    client.Disconnect(true);
                }

                email.emSendDate = DateTime.Now;
                email.emIsError = false;
                Database.UpdateItem(email);

                return RESULT_OK;
            }
            catch (Exception ex)
            {
                string sErreur = string.Empty;
                // With a chain of two or more exceptions, every message and stack trace is joined.
                // A lone exception gives only its own.
                var exceptions = ex.FlattenHierarchy().ToList();
                if (exceptions.Count() > 1)
                {
                    foreach (Exception inner in exceptions)
                    {
                        sErreur += inner.Message + "\r\n" + inner.StackTrace + " ";
                    }
                }
                else
                {
                    sErreur = ex.Message + "\r\n" + ex.StackTrace;
                }

                email.emIsError = true;
                email.emErrorDesc = sErreur;
                // Secrets appear only as lengths, so a password "abc" shows as <length=3>.
                email.emErrorDesc += 
                    $"\r\n\r\nArgs: MainSendmail(<{iniPath}>, <{smtpLogin}>, <length={(smtpPwd ?? "").Length}>, <{id}>, <length={(dbString ?? "").Length}> )";
                email.emErrorDesc += "\r\n\r\nIniFile:\r\n";
                if (iniFile != null)
                {
                    email.emErrorDesc += iniFile;
                }

                Console.WriteLine(ex.Message);
                Database.UpdateItem(email);

                return RESULT_ERROR;
            }
        }

        /// <summary>
        /// Connects, and authenticates if the INI file asks for it, without sending anything. The
        /// database is never touched.
        /// </summary>
        public static int MainTestConnection(string iniPath, string smtpLogin, string smtpPwd)
        {
            PermisIniFile iniFile = new PermisIniFile();
            try
            {
                iniFile.Load(iniPath);
                using (var client = new SmtpClient())
                {
                    client.Connect(iniFile.Host, iniFile.Port, iniFile.TLS ? MailKit.Security.SecureSocketOptions.SslOnConnect : MailKit.Security.SecureSocketOptions.Auto);
                    if (iniFile.Authenticate)
                    {
                        client.Authenticate(smtpLogin, smtpPwd);
                    }
                    client.Disconnect(true);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                if (iniFile!=null)
                {
                    Console.WriteLine("\r\nIniFile:\r\n" + iniFile);
                }
                return RESULT_ERROR;
            }

            return RESULT_OK;
        }

        static int Main(string[] args)
        {
            try
            {
                // The mode is chosen case-insensitively from the end of the first argument.
                // "-Test" plus three arguments runs a test, and "send" plus five runs a send.
                if (args.Length == 4 && args[0].ToLowerInvariant().EndsWith("test"))
                {
                    return MainTestConnection(args[1], args[2], args[3]);
                }
                else if (args.Length == 6 && args[0].ToLowerInvariant().EndsWith("send"))
                {
                    // A non-numeric id makes Int32.Parse throw. The outer catch prints the error,
                    // and the method returns 1.
                    return MainSendmail(args[1], args[2], args[3], Int32.Parse(args[4]), args[5]);
                }
                else
                {
                    Console.WriteLine("Bad argument count");
                    // A first argument starting with "x" waits for a key press before exiting.
                    if (args.Length > 0 && args[0].ToLowerInvariant().StartsWith("x"))
                    {
                        Console.ReadKey();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            return RESULT_ERROR;
        }
    }
}
