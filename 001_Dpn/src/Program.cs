/*
 * Runs one request job described by a database log row: the two-argument path of Main(string[])
 * loads the row, completes any earlier unfinished transactions for the same VS, loads and checks
 * certificates, fills an XML template, sends it through a VREPWSChannel, polls for the answer,
 * decrypts and imports it, and finally completes the transaction. The log row is the shared state,
 * saved after most steps so its progress and raw XML stay visible even when a later step fails.
 * Each failure point sets the error flag, and later catch blocks keep an error text that is
 * already set rather than replacing it. With no arguments the program lists certificates instead,
 * and with a third argument "parse" it re-imports an already decrypted answer without any network
 * call. The static _logger must be created in Main(string[]) before any other method runs, since
 * they and Utils.ShowCertificates write to it.
 */
using BitFactory.Logging;
using ePodani.Channels;
using ePodani.Configuration;
using ePodani.Exceptions;
using ePodani.Settings;
using ePodani.Submissions;
using System;
using System.Collections.Generic;
using System.Deployment.Internal.CodeSigning;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace Dpn
{
    public static class Program
    {
        /// <summary>
        /// Set once at the start of Main(string[]); until then it is null and any logging call
        /// would throw.
        /// </summary>
        private static Logger _logger;
        public static Logger Logger => _logger;

        /// <summary>
        /// Number of polls made after a submit; each poll first sleeps for the interval returned by
        /// the gateway.
        /// </summary>
        private static int POLL_ATTEMPTS = 3;
        /// <summary>
        /// Class name put into every SubmissionInfo built here, except the final completion in
        /// Main(int,string), which takes submission.ClassName instead.
        /// </summary>
        private static string CLASSNAME = "CSSZ_DZDPN";

        //overení certifikátu, zda je platný
        private static void CheckCertValidityOrDie(X509Certificate2 cert, string sn, TableLogItem log)
        {
            // Any exception raised inside, including one from the database update, is only traced
            // and the caller carries on.
            try
            {
                if(cert != null)
                {
                    // If either validity date equals DateTime.MinValue the method returns at once,
                    // so such a certificate passes with no date check.
                    if (cert.NotBefore == DateTime.MinValue || cert.NotAfter == DateTime.MinValue)
                    {
                        return;
                    }
                }

                // A missing certificate is reported with the identifier that was looked up, an
                // out-of-range one with its own serial number; NotBefore is compared by date only,
                // so a certificate valid from 15:00 today already counts as valid at 09:00.
                if (cert == null)
                {
                    log.dpnJeChyba = true;
                    log.dpnChybaPopis = $"Certifikát {sn} nenalezen";
                }
                else if (cert.NotBefore.Date > DateTime.Now || DateTime.Now > cert.NotAfter)
                {
                    log.dpnJeChyba = true;
                    log.dpnChybaPopis = $"Certifikát {cert.SerialNumber} není platný";
                }

                // On failure the finish time is saved and the process ends with exit code 0; no
                // exception is thrown, so the caller's catch blocks never run and no later step of
                // the job happens.
                if (log.dpnJeChyba)
                {
                    log.dpnDatHotovo = DateTime.Now;
                    Database.UpdateLogItem(log);
                    Environment.Exit(0);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError("CheckCertValidityOrDie() Error: " + ex);
            }
        }


        //main
        private static void Main(int logId, string dbString)
        {
            //načtení dat
            Database.ConnectionString = dbString;
            // The row is loaded before the try block, so a failure here is not written to any row
            // and goes up to the unhandled-exception handler.
            var log = Database.GetLogItem(logId);
            try
            {
                log.dpnStav = 0;      //rozpracováno
                // An error flag and text left by an earlier run are cleared, so they reflect only
                // this run.
                log.dpnJeChyba = false;
                log.dpnChybaPopis = null;
                Database.UpdateLogItem(log);
                // DeleteItems runs before any import, the same order ParseOdpXML1Only uses before
                // Database.Import.
                Database.DeleteItems();


                //odpoled se nejdříve musí označit certifikáty podporující RSA2048 algoritmus
                System.Security.Cryptography.CryptoConfig.AddAlgorithm(typeof(RSAPKCS1SHA256SignatureDescription),
                      "https://www.w3.org/TR/2002/REC-xmldsig-core-20020212/xmldsig-core-schema.xsd#rsa-sha256");


                // The RSA-SHA256 signature description is registered under the XML signature
                // algorithm identifier so CryptoConfig lookups by that identifier find it; TLS 1.2
                // is then set process-wide for every later HTTPS call.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                var url = Database.GetVrepUrl();
                // Without a gateway address the job ends here with an error, before any channel or
                // certificate work.
                if (string.IsNullOrEmpty(url))
                {
                    log.dpnJeChyba = true;
                    log.dpnChybaPopis = "Nenastavena adresa VREPu!";
                    log.dpnDatHotovo = DateTime.Now;
                    Database.UpdateLogItem(log);
                    return;
                }

                // cert1 and cert2 are resolved through Utils.GetCertificate, while cert3 is
                // handled separately below and ends up as the %KEY% text.
                var cert1 = log.dpnCert1;     //certifikát VREP subjektu
                var cert2 = log.dpnCert2;
                var cert3 = log.dpnCert3;

                //načtení nastavení z configurace
                var channel = new VREPWSChannel();
                channel.URIAnonymous = url;
                
                // Only the first configured channel entry is used.
                channel.Initialize(SubmissionDemoConfiguration.Configuration.VREPWSChannels[0]);

                //test not finished item and close it
                var unfinishedItems = Database.GetUnfinishedLogItems(log.dpnVS);
                // Earlier transactions with the same VS that were never finished are completed
                // first, with a one-minute pause after each; their cancel XML and time are written
                // to the old rows, not to the current one.
                if(unfinishedItems != null && unfinishedItems.Count != 0)
                {
                    _logger.LogInfo("Closing unfinished items");
                    Console.WriteLine("Closing unfinished items");
                    foreach(var item in unfinishedItems)
                    {
                        var result = channel.CompleteTransactionEx(
                        new SubmissionInfo()
                        {
                            ID = item.dpnVrepID,
                            VS = item.dpnVS,
                            ClassName = Program.CLASSNAME
                        });
                        // Tag is kept only when it is a string, otherwise null is stored.
                        item.dpnZrusXML0 = result.Tag as string;
                        item.dpnZrusXML = result.BodyXML;
                        item.dpnZrusDatum = DateTime.Now;
                        Database.UpdateLogItem(item);
                        Thread.Sleep(TimeSpan.FromMinutes(1));
                    }
                }

                //určení certifikačních autorit pro čtení dat
                X509Certificate2 signingCertificate = Utils.GetCertificate(cert2);
                // The certificates are checked only after the old transactions are closed, so a
                // missing or expired certificate still lets that cleanup happen first; cert2 signs
                // the request and later decrypts the answer.
                CheckCertValidityOrDie(signingCertificate, cert2, log);

                //určení certifikačních autorit pro čtení dat
                X509Certificate2 csszCertificate = Utils.GetCertificate(cert1);
                CheckCertValidityOrDie(csszCertificate, cert1, log);

                //vyplnění submission objektu daty
                var submission = new GovTalkSubmission();
                // The template is read from Data\Templates under the program's base directory; a
                // missing file ends the job with an error.
                var pathUri = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Data\Templates\dzdpn.request.xml");
                if (!System.IO.File.Exists(pathUri))
                {
                    log.dpnJeChyba = true;
                    log.dpnChybaPopis = $"Nenalezena šablona {pathUri}";
                    log.dpnDatHotovo = DateTime.Now;
                    Database.UpdateLogItem(log);
                    return;
                }
                var body = System.IO.File.ReadAllText(pathUri);
                string key = "";
                // A cert3 that contains a dot and names an existing file is read as text and used
                // unchanged as the key; otherwise it is a serial number searched in the stores,
                // and the key becomes the Base64 of the certificate's DER export.
                if (cert3.Contains('.') && System.IO.File.Exists(cert3))
                {
                    key = System.IO.File.ReadAllText(cert3);
                }
                else
                {
                    var commercialCertificate = Utils.GetCertificateFromStore(cert3);
                    CheckCertValidityOrDie(commercialCertificate, cert3, log);
                    key = Convert.ToBase64String(commercialCertificate.Export(System.Security.Cryptography.X509Certificates.X509ContentType.Cert));
                }
                
                //do šablony se vloží VS, datum a klíč
                body = body.Replace("%VS%", log.dpnVS)
                    .Replace("%FROM%", log.dpnPozDatumOd.Value.ToString("yyyy-MM-dd"))
                    .Replace("%TO%", log.dpnPozDatumDo.Value.ToString("yyyy-MM-dd"))
                    .Replace("%KEY%", key);

                // dpnPozDatumOd and dpnPozDatumDo are read with .Value, so a job missing either
                // date throws in the replacement above and is recorded by the outer catch; the
                // filled text is sent as UTF-8 bytes.
                var data = Encoding.UTF8.GetBytes(body);


                //načtení nastavení pro podávání dzdpn od konfigurace
                SubmissionElement dzdpn = null;
                // The loop does not stop at a match, so the last entry named dzdpn wins; if none
                // matches, null is passed to Initialize.
                foreach (SubmissionElement item in SubmissionDemoConfiguration.Configuration.SubmissionTypes)
                {
                    if (item.MemberName == "dzdpn")
                    {
                        dzdpn = item;
                    }
                }

                // The filled request is saved before sending, so it is kept even when the
                // submission fails.
                log.dpnPozXML0 = body;
                Database.UpdateLogItem(log);

                //inicializace podání
                submission.Initialize(ref data,
                    new KeyValuePair<string, string>("VS", log.dpnVS),
                    dzdpn,
                    signingCertificate,
                    csszCertificate);

                _logger.LogInfo("submit");
                Console.WriteLine("submit");

                //odeslání dotazu dle VS
                var response = channel.SendSubmissionEx(submission);
                // A null response means nothing was sent and is handled in the else branch;
                // otherwise the gateway IDs are saved at once because the polls and the completion
                // call need them.
                if (response != null)
                {
                    log.dpnPozXML = response.BodyXML;
                    log.dpnVrepID = response.AckInfo.ID;
                    log.dpnCsszID = response.AckInfo.internalID;
                    Database.UpdateLogItem(log);

                    // The same interval is used as the wait before each poll and before the
                    // completion call.
                    var interval = response.PollResponse.PollInterval;
                    try
                    {
                        var attempts = POLL_ATTEMPTS;
                        PollResponseEx poll = null;
                        // attempts-- > 0 tests before decrementing, so with POLL_ATTEMPTS = 3 the
                        // body runs with 3, 2 and 1, three polls at most, and it stops early once
                        // the body contains Message (compared ignoring case).
                        while(attempts-- > 0)
                        {
                            _logger.LogInfo($"poll (interval: {interval})");
                            Console.WriteLine($"poll (interval: {interval})");
                            Thread.Sleep(interval);

                            var info = new SubmissionInfo();
                            info.ID = log.dpnVrepID;
                            info.internalID = log.dpnCsszID;
                            info.VS = log.dpnVS;
                            info.ClassName = CLASSNAME;
                       
                            poll = channel.PollForResponseEx(info);
                            if (poll.BodyXML != null && poll.BodyXML.IndexOf("Message", 0, StringComparison.CurrentCultureIgnoreCase) != -1)
                                break;
                        }

                        // Only the last poll is read; the acknowledgement's error text takes
                        // priority over the exception text, and poll is not null here because
                        // POLL_ATTEMPTS is positive.
                        if (!string.IsNullOrEmpty(poll.AckInfo.errTxt)) 
                        {
                            log.dpnChybaPopis = poll.AckInfo.errTxt;
                        }
                        
                        else if(!string.IsNullOrEmpty(poll.Exception))
                        {
                            log.dpnChybaPopis = poll.Exception;
                        }

                        //není dostupná odpověď, vrací se jenom příznak pollResponse
                        if (poll.BodyXML == null || poll.BodyXML.IndexOf("Message", 0, StringComparison.CurrentCultureIgnoreCase) == -1)
                            throw new MissingMessageException();

                        // An error text coming with a body that does contain Message flags the job
                        // but does not stop the decode and import below.
                        if (!string.IsNullOrEmpty(log.dpnChybaPopis))
                        {
                            log.dpnJeChyba = true;
                        }

                        // The raw response, its body and the decrypted text are stored in turn,
                        // and the row is saved before parsing, so the decrypted text survives a
                        // parse or import failure and can be re-imported later with the parse
                        // mode.
                        log.dpnOdpXML0 = poll.Tag as string;
                        log.dpnOdpXML = poll.BodyXML;

                        // Decoded with signingCertificate (cert2), which must hold the private key
                        // that can open the CMS envelope.
                        var decoded = Xml.Decode(poll.BodyXML, signingCertificate);
                        log.dpnOdpXML1 = decoded;
                        
                        Database.UpdateLogItem(log);

                        var parsedXml = Xml.Parse(decoded);
                        Database.Import(parsedXml);
                    }
                    catch (MissingMessageException ex)
                    {
                        // The default text is used only when no gateway error text was recorded.
                        log.dpnJeChyba = true;
                        if (string.IsNullOrEmpty(log.dpnChybaPopis))
                        {
                            log.dpnChybaPopis =
                                "Vrep nevrátil žádná data bez uvedení důvodu. Možná překročen limit na množství požadavku za hodinu.";
                        }
                    }
                    catch (Exception ex)
                    {
                        log.dpnJeChyba = true;
                        if (string.IsNullOrEmpty(log.dpnChybaPopis))
                        {
                            log.dpnChybaPopis = ex.ToString();
                        }
                    }

                    // The outcome is saved before the completion call, which first waits one more
                    // interval.
                    Database.UpdateLogItem(log);
                    //uzavření spojení dle VS
                    try
                    {
                        _logger.LogInfo("dispose");
                        Console.WriteLine("dispose");
                        Thread.Sleep(interval);

                        // The transaction is completed even when polling or import failed,
                        // whenever a response was received; a failure here flags the job but keeps
                        // any earlier error text.
                        var complete = channel.CompleteTransactionEx(
                            new SubmissionInfo()
                            {
                                VS = log.dpnVS,
                                ClassName = submission.ClassName,
                                ID = response.AckInfo.ID
                            });

                        log.dpnZrusXML0 = complete.Tag as string;
                        log.dpnZrusXML = complete.BodyXML;
                        log.dpnZrusDatum = DateTime.Now;
                    }
                    catch(Exception ex)
                    {
                        log.dpnJeChyba = true;
                        if (string.IsNullOrEmpty(log.dpnChybaPopis))
                        {
                            log.dpnChybaPopis = ex.ToString();
                        }
                    }

                    log.dpnDatHotovo = DateTime.Now;
                    Database.UpdateLogItem(log);
                }
                else
                {
                    // No response means nothing was sent, so the job is marked failed with its
                    // finish time and no completion call follows.
                    log.dpnJeChyba = true;
                    log.dpnChybaPopis = "Podání nebylo odesláno, služba nevrátila odpověď.";
                    log.dpnDatHotovo = DateTime.Now;
                    Database.UpdateLogItem(log);
                }
            }
            catch (Exception ex)
            {
                // Anything not caught earlier marks the job as failed; this path does not set the
                // finish time.
                log.dpnJeChyba = true;
                if (string.IsNullOrEmpty(log.dpnChybaPopis))
                {
                    log.dpnChybaPopis = ex.ToString();
                }
                Database.UpdateLogItem(log);
            }
        }

        /// <summary>
        /// Logs the process name and the exception, then ends the process with exit code 1.
        /// </summary>
        private static void GlobalExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            var name = Process.GetCurrentProcess().ProcessName;
            _logger.LogCritical("Vážná chyba v programu: " + name);
            _logger.LogCritical(e.ExceptionObject.ToString());
            Environment.Exit(1);
        }

        /// <summary>
        /// Chooses the mode by argument count: none lists certificates whose issuer contains CZ,
        /// two run a job from logId and connection string, and three with parse as the third (any
        /// case) re-import stored data. A logId that is not a number makes int.Parse throw into the
        /// global handler.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            var path = AppDomain.CurrentDomain.BaseDirectory;
            // The log file is named after the executable and placed in its base directory.
            var name = System.IO.Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName);
            _logger = new FileLogger(System.IO.Path.Combine(path, name + ".log"));
            AppDomain.CurrentDomain.UnhandledException += new
                UnhandledExceptionEventHandler(GlobalExceptionHandler);

            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);   //kvuli VREP.WS.AccessProtocol.xml
            if (args.Length == 0)
            {
                Utils.ShowCertificates("CZ");
                return;
            }
            if(args.Length == 2)
            {
                Main(int.Parse(args[0]), args[1]);
                return;
            }
            if(args.Length == 3 && args[2].ToLower() == "parse")
            {
                ParseOdpXML1Only(int.Parse(args[0]), args[1]);
                return;
            }

            _logger.LogInfo("Bad argument count");
            Console.WriteLine("Bad argument count");
        }

        /// <summary>
        /// Imports the stored decrypted response again without contacting the gateway; the finish
        /// time is set only if the job had none, and the log is saved in every case.
        /// </summary>
        private static void ParseOdpXML1Only(int logId, string dbString)
        {
            Database.ConnectionString = dbString;
            var log = Database.GetLogItem(logId);
            // If parsing or import then fails, the error flag and the full exception text are
            // stored instead.
            Database.DeleteItems();
            try
            {
                Database.Import(Xml.Parse(log.dpnOdpXML1));
                log.dpnJeChyba = false;
            }
            catch(Exception ex)
            {
                log.dpnJeChyba = true;
                log.dpnChybaPopis = ex.ToString();
            }
            if(!log.dpnDatHotovo.HasValue)
            {
                log.dpnDatHotovo = DateTime.Now;
            }
            Database.UpdateLogItem(log);
        }

        /// <summary>
        /// Repeats only the poll, decode and import steps of Main(int,string) for a row that
        /// already holds its gateway IDs, with a single poll and no wait or completion call; the
        /// outer catch discards any exception, including one from the final save.
        /// </summary>
        private static void GetOdpOnly(int logId, string dbString)
        {
            Database.ConnectionString = dbString;
            var log = Database.GetLogItem(logId);
            try
            {
                System.Security.Cryptography.CryptoConfig.AddAlgorithm(typeof(RSAPKCS1SHA256SignatureDescription),
                      "https://www.w3.org/TR/2002/REC-xmldsig-core-20020212/xmldsig-core-schema.xsd#rsa-sha256");
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                var signingCertificate = Utils.GetCertificate(log.dpnCert2);
                var url = Database.GetVrepUrl();

                //načtení nastavení z configurace
                var channel = new VREPWSChannel() { URIAnonymous = url };
                channel.Initialize(SubmissionDemoConfiguration.Configuration.VREPWSChannels[0]);

                _logger.LogInfo("poll");
                Console.WriteLine("poll");

                var info = new SubmissionInfo();
                info.ID = log.dpnVrepID;
                info.internalID = log.dpnCsszID;
                info.VS = log.dpnVS;
                info.ClassName = CLASSNAME;

                var pollResponse = channel.PollForResponseEx(info);
                if (!string.IsNullOrEmpty(pollResponse.AckInfo.errTxt))
                {
                    log.dpnChybaPopis = pollResponse.AckInfo.errTxt;
                }
                else if (!string.IsNullOrEmpty(pollResponse.Exception))
                {
                    log.dpnChybaPopis = pollResponse.Exception;
                }

                if (!string.IsNullOrEmpty(log.dpnChybaPopis))
                {
                    log.dpnJeChyba = true;
                }
                log.dpnOdpXML0 = pollResponse.Tag as string;
                log.dpnOdpXML = pollResponse.BodyXML;

                try
                {
                    // Here the error flag may already be set by the poll before this test, and the
                    // row is saved both after decoding and at the end.
                    if (pollResponse.BodyXML == null || pollResponse.BodyXML.IndexOf("Message", 0, StringComparison.CurrentCultureIgnoreCase) == -1)
                        throw new MissingMessageException();

                    var decoded = Xml.Decode(pollResponse.BodyXML, signingCertificate);
                    log.dpnOdpXML1 = decoded;
                    Database.UpdateLogItem(log);

                    var parsedXml = Xml.Parse(decoded);
                    Database.Import(parsedXml);
                }
                catch (MissingMessageException ex)
                {
                    log.dpnJeChyba = true;
                    if (string.IsNullOrEmpty(log.dpnChybaPopis))
                    {
                        log.dpnChybaPopis =
                            "Vrep nevrátil žádná data bez uvedení důvodu. Možná překročen limit na množství požadavku za hodinu.";
                    }
                }
                catch (Exception ex)
                {
                    log.dpnJeChyba = true;
                    if (string.IsNullOrEmpty(log.dpnChybaPopis))
                    {
                        log.dpnChybaPopis = ex.ToString();
                    }
                }

                Database.UpdateLogItem(log);
            }
            catch (Exception) { }
        }
    }
}
