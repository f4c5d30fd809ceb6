/*
 * Runs one submission job from the command line and records its outcome on a database log record.
 * Main sets up a file logger and parses the switches. RunOptionsAndReturnExitCode then lists
 * certificates, re-imports a stored DPN reply, imports a decrypted reply file, or calls
 * ProcessLogItem. ProcessLogItem loads the service URL and three certificates, completes older
 * open transactions for the same VS, sends a filled template, polls for the reply, decrypts and
 * imports it, and completes the transaction. The helpers share the static fields, so
 * ConfigureCertificates must run before InitializeSubmission. Errors land in the record's JeChyba
 * and ChybaPopis, where earlier text is usually kept.
 */
using BitFactory.Logging;
using CommandLine;
using ePodani.Channels;
using ePodani.Configuration;
using ePodani.Data;
using ePodani.Data.Models;
using ePodani.Domain.Models;
using ePodani.Encryption;
using ePodani.Exceptions;
using ePodani.Helpers;
using ePodani.Serialization;
using ePodani.Serialization.DPN;
using ePodani.Settings;
using ePodani.Submissions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace ePodani
{
    using ePodani.Helpers;
    public static class Program
    {
        /// <summary>
        /// The log record of the current run. ProcessLogItem, ProcessInputFile or
        /// ParseDpnOdpXML1Only sets it. The helpers below write their error flag and text into it
        /// and save it themselves, so it must be set before any of them runs.
        /// </summary>
        static IDbLogItem s_dbItem;
        /// <summary>
        /// Filled by ConfigureCertificates from the record: signing from Cert2, cssz from Cert1 and
        /// commercial from Cert3. The signing and cssz certificates go into the submission, and the
        /// commercial one decrypts the reply.
        /// </summary>
        static X509Certificate2 s_signingCertificate;
        static X509Certificate2 s_csszCertificate;
        static X509Certificate2 s_commercialCertificate;

        /// <summary>
        /// Raw values of the record's Cert fields. The commercial one may also name a key file
        /// instead of a serial number; see GetCertificatePublicKeyPortion.
        /// </summary>
        static string s_signingCertificateSN;
        static string s_csszCertificateSN;
        static string s_commercialCertificateSN;
        /// <summary>
        /// Read from the database in ConfigureCertificates and assigned to the channel before
        /// Initialize.
        /// </summary>
        static string s_serviceUrl;
        static CommandLineOptions s_options;
        static BitFactory.Logging.Logger s_logger;

        /// <summary>
        /// Logs the process name and the exception, then exits with code 1. An exception escaping
        /// Main, such as the ones thrown for a missing type or input, therefore ends here instead
        /// of reaching the ExitCode assignment.
        /// </summary>
        static void GlobalExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            var name = Process.GetCurrentProcess().ProcessName;
            s_logger.LogCritical("Vážná chyba v programu: " + name);
            s_logger.LogCritical(e.ExceptionObject.ToString());
            Environment.Exit(1);
        }

        /// <summary>
        /// Imports a reply file that has already been decrypted. Only DPN is handled; the other
        /// types read the file and then do nothing. Without a log id the reply is only imported.
        /// </summary>
        private static void ProcessInputFile()
        {
            // Uses the same cleaned name that RunOptionsAndReturnExitCode checked with
            // File.Exists, so the file found there is the one read here.
            var xmlContent = File.ReadAllText(Utils.StripInvalidCharacters(Options.Filename));

            switch (SubmissionType)
            {
                case Enums.SubmissionType.DPN:
                    var dpnOdpoved = Xml.ParseXmlResponse<DZDPNOdpoved>(xmlContent);
                    // With a log id, the raw reply and the employer VS taken from the parsed reply
                    // are saved on that DPN record first. The import below runs in both cases.
                    if (Options.LogId > 0)
                    {
                        s_dbItem = Database.GetLogItem<DbLogItemDpn>(Options.LogId);
                        s_dbItem.OdpXML1 = xmlContent;
                        s_dbItem.VS = dpnOdpoved.Zamestnavatel.VS.ToString();

                        Database.UpdateLogItem(s_dbItem);
                    }

                    Database.ImportResponseDpn(dpnOdpoved);
                    break;
                case Enums.SubmissionType.NP2025:
                    break;
                case Enums.SubmissionType.Unknown:
                    break;
            }
        }

        /// <summary>
        /// Starts as DPN, but Main resets it to Unknown before parsing. Only -n, -d or the
        /// parse-only path set a real type.
        /// </summary>
        static Enums.SubmissionType s_submissionType = Enums.SubmissionType.DPN;
        public static Enums.SubmissionType SubmissionType => s_submissionType;

        /// <summary>
        /// Checks the switches in a fixed order. Listing certificates and parse-only return before
        /// any type is needed. Otherwise a type and either a file name or a log id above zero are
        /// required. When both a file name and a log id are given, the file path is taken.
        /// </summary>
        static int RunOptionsAndReturnExitCode(CommandLineOptions options)
        {
            s_options = options;

            // Makes the executable's folder the working directory. Relative paths, such as a
            // relative --filename or a key-file path in Cert3, then resolve there rather than in
            // the caller's folder.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

            // Set before any Database call below, since every path reads or writes records.
            Database.ConnectionString = options.ConnectionString;

            if (options.ListCertificates) return Utils.ListCertificates("CZ");

            if (options.ParseXmlOnly) return ParseDpnOdpXML1Only(options);

            // The assignments run in this order, so NP2025 overrides DPN when both switches are
            // set.
            if (options.ProcessDpn) s_submissionType = Enums.SubmissionType.DPN;
            if (options.ProcessNp2025) s_submissionType = Enums.SubmissionType.NP2025;

            // Still Unknown only when neither portal switch was given. The exception leaves Main
            // and is handled by GlobalExceptionHandler, giving exit code 1.
            if (s_submissionType == Enums.SubmissionType.Unknown)
                throw new ArgumentNullException("Nebyl zvolen typ zpracování.");

            if (options.LogId < 1 && string.IsNullOrEmpty(options.Filename))
                throw new ArgumentNullException("Nebyl zvolen vstupní soubor nebo zadán log id.");

            if (!String.IsNullOrEmpty(options.Filename))
            {
                // A missing file is logged and returns 1.
                if (!File.Exists(Utils.StripInvalidCharacters(options.Filename)))
                {
                    Logger.LogError("Nenalezen vstupní soubor " + options.Filename);
                    return 1;
                }
                // The log id is ignored for routing here. ProcessInputFile still uses it to decide
                // whether to update a record.
                ProcessInputFile();
                return 0;
            }
            else if (options.LogId > 0)
            {
                return ProcessLogItem(options.LogId);
            }

            return 1;
        }

        public static CommandLineOptions Options => s_options;
        public static BitFactory.Logging.Logger Logger => s_logger;

        [STAThread]
        public static void Main(string[] args)
        {
            var rootPath = AppDomain.CurrentDomain.BaseDirectory;
            var processName = Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName);

            // The logger is created before the handler is registered, because
            // GlobalExceptionHandler writes through s_logger.
            s_logger = new FileLogger(Path.Combine(rootPath, processName + ".log"));
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(GlobalExceptionHandler);


            // Clears the DPN default so the submission type comes only from the switches.
            s_submissionType = Enums.SubmissionType.Unknown;

            // MapResult returns the int of whichever branch runs: the options handler on success,
            // or HandleCommandLineParseErrors on any parse error.
            var result = CommandLine.Parser.Default.ParseArguments<CommandLineOptions>(args)
              .MapResult(
                (CommandLineOptions opts) => RunOptionsAndReturnExitCode(opts),
                (errs) => HandleCommandLineParseErrors(errs));

            // The result is printed and becomes the process exit code.
            Console.WriteLine(string.Format("Return code= {0}", result));
            Environment.ExitCode = result;
        }

        /// <summary>
        /// Performs the whole exchange for one log record and returns 1 when the record ends
        /// flagged as an error, else 0. Steps: load the record by type, configure certificates and
        /// channel, complete older open transactions, build and send the submission, poll for the
        /// reply, decrypt and import it, then complete the transaction. Each stage saves the
        /// record, so partial progress stays in the database when a later stage fails.
        /// </summary>
        private static int ProcessLogItem(int logId)
        {
            // najdi log item
            switch (SubmissionType)
            {
                // The submission type picks the record class. Any other type throws before the
                // error flag is cleared.
                case Enums.SubmissionType.DPN:
                    s_dbItem = Database.GetLogItem<DbLogItemDpn>(logId);
                    break;
                case Enums.SubmissionType.NP2025:
                    s_dbItem = Database.GetLogItem<DbLogItemNp>(logId);
                    break;
                default:
                    throw new Exception("Unknown submission type.");
            }
            // Clears any error flag and text from an earlier run so that the final return code
            // and the recorded error reflect only this run.
            s_dbItem.JeChyba = false;
            s_dbItem.ChybaPopis = null;

            try
            {
                // Must run first: it fills s_serviceUrl and the certificates used by the channel,
                // the template and the decryption. Any certificate that is missing or out of date
                // ends the process from inside it.
                ConfigureCertificates();

                var channel = new VREPWSChannel();
                channel.URIAnonymous = s_serviceUrl;

                // Only the first configured channel entry is used; its URL was already replaced by
                // s_serviceUrl above.
                var channelSettings = SubmissionDemoConfiguration.Configuration.VREPWSChannels[0];
                channel.Initialize(channelSettings);

                // Before sending, transactions left open by earlier records with the same VS are
                // completed. Each one costs a one-minute wait.
                CloseUnfinishedLogItems(channel);

                // Null means the template was missing or empty, or the type has no configuration.
                // The reason is already stored on the record by then.
                SubmissionBase submission = InitializeSubmission();
                if (submission == null)
                {
                    Logger.LogError("Inicializace podání skončila s chybou.");
                    s_dbItem.DatHotovo = DateTime.Now;
                    Database.UpdateLogItem(s_dbItem);
                    return 1;
                }

                Console.WriteLine("submit");
                // A null response is handled by the else branch at the end, which records that
                // nothing was sent.
                PollResponseEx resp = channel.SendSubmissionEx(submission);

                if (resp != null)
                {
                    // The acknowledgement ids are saved right away. The poll loop reads them back
                    // from the record to build each status request.
                    s_dbItem.PozXML = resp.BodyXML;
                    s_dbItem.VrepID = resp.AckInfo.ID;
                    s_dbItem.CsszID = resp.AckInfo.internalID;
                    Database.UpdateLogItem(s_dbItem);

                    // This value is slept before every poll and once more before completing the
                    // transaction.
                    var pollInterval = resp.PollResponse.PollInterval;

                    try
                    {
                        // The loop polls at most s_maxPollAttempts times and stops early once the
                        // body contains "Message", compared case-insensitively. With 3, the
                        // counter passes 3, 2 and 1. A reply on the second poll ends the loop
                        // after two sleeps; no reply leaves the third poll's result. A limit of 0
                        // leaves poll null, so the next line throws into the generic catch.
                        var numberOfAttempts = s_maxPollAttempts;
                        PollResponseEx poll = null;
                        while (numberOfAttempts-- > 0)
                        {
                            Console.WriteLine(string.Format("poll (interval: {0})", pollInterval));
                            Thread.Sleep(pollInterval);
                            var statusInfo = new SubmissionInfo() { ID = s_dbItem.VrepID, internalID = s_dbItem.CsszID, VS = s_dbItem.VS, ClassName = GetDocumentClassName() };
                            poll = channel.PollForResponseEx(statusInfo);
                            if (poll.BodyXML != null && poll.BodyXML.IndexOf("Message", 0, StringComparison.CurrentCultureIgnoreCase) != -1)
                                break;
                        }
                        // Gateway error text takes precedence over the channel's exception text;
                        // only one of them is stored.
                        if (!string.IsNullOrEmpty(poll.AckInfo.errTxt))
                        {
                            s_dbItem.ChybaPopis = poll.AckInfo.errTxt;
                        }
                        else if (!string.IsNullOrEmpty(poll.Exception))
                        {
                            s_dbItem.ChybaPopis = poll.Exception;
                        }

                        // Checked again after the loop because it can also end by running out of
                        // attempts. The gateway's error text is copied above, so it is kept.
                        if (poll.BodyXML == null || poll.BodyXML.IndexOf("Message", 0, StringComparison.CurrentCultureIgnoreCase) == -1)
                            throw new MissingMessageException();

                        if (!string.IsNullOrEmpty(s_dbItem.ChybaPopis))
                        {
                            // je tam chyba
                            s_dbItem.JeChyba = true;
                        }

                        // The raw tag is kept only when it is a string; otherwise the field
                        // becomes null.
                        s_dbItem.OdpXML0 = poll.Tag as string;
                        s_dbItem.OdpXML = poll.BodyXML;
                        // Decrypt reports failure through this static flag and returns the error
                        // text instead of XML. The flag is therefore reset first, so a value left
                        // over from an earlier call cannot be mistaken for a failure now.
                        Xml.HasError = false;
                        // The reply is decrypted with the commercial certificate, whose public key
                        // was written into the template as %KEY%.
                        string odpXml = Xml.Decrypt(poll.BodyXML, s_commercialCertificate);

                        //Chyba při dešifrování htne všechno
                        if (Xml.HasError)
                        {
                            s_dbItem.JeChyba = true;
                            s_dbItem.ChybaPopis = odpXml;
                        }
                        else
                        {
                            s_dbItem.OdpXML1 = odpXml;
                            // Saved before parsing, so the decrypted XML stays on the record even
                            // if parsing or import throws.
                            Database.UpdateLogItem(s_dbItem);

                            switch (SubmissionType)
                            {
                                case Enums.SubmissionType.DPN:
                                    var dpnOdpoved = Xml.ParseXmlResponse<DZDPNOdpoved>(odpXml);
                                    Database.ImportResponseDpn(dpnOdpoved);
                                    break;
                                case Enums.SubmissionType.NP2025:
                                    var npOdpoved = Xml.ParseXmlResponse<ePodani.Serialization.DznpOdpovedType>(odpXml);
                                    Database.ImportResponseNp(npOdpoved);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    catch (MissingMessageException)
                    {
                        s_dbItem.JeChyba = true;
                        if (string.IsNullOrEmpty(s_dbItem.ChybaPopis))
                        {
                            s_dbItem.ChybaPopis = "Vrep nevrátil žádná data bez uvedení důvodu. Možná překročen limit na množství požadavku za hodinu.";
                        }
                    }
                    catch (Exception errX)
                    {
                        s_dbItem.JeChyba = true;
                        if (string.IsNullOrEmpty(s_dbItem.ChybaPopis))
                        {
                            s_dbItem.ChybaPopis = errX.ToString();
                        }
                    }
                    // The record is saved whether the reply was imported or failed.
                    Database.UpdateLogItem(s_dbItem);

                    // After any acknowledged send, the transaction is completed, even after
                    // errors, using the id from the original acknowledgement. It waits one more
                    // poll interval first.
                    try
                    {
                        Console.WriteLine("dispose");
                        Console.WriteLine(string.Format("poll (interval: {0})", pollInterval));
                        Thread.Sleep(pollInterval);
                        PollResponseEx complete = channel.CompleteTransactionEx(new SubmissionInfo() { VS = s_dbItem.VS, ClassName = submission.ClassName, ID = resp.AckInfo.ID });
                        s_dbItem.ZrusXML0 = complete.Tag as string;
                        s_dbItem.ZrusXML = complete.BodyXML;
                        s_dbItem.ZrusDatum = DateTime.Now;
                    }
                    catch (Exception ex)
                    {
                        s_dbItem.JeChyba = true;
                        if (string.IsNullOrEmpty(s_dbItem.ChybaPopis))
                        {
                            s_dbItem.ChybaPopis = ex.ToString();
                        }
                    }
                    // Marks the record finished and saves it as the last step of the normal path.
                    s_dbItem.DatHotovo = DateTime.Now;
                    Database.UpdateLogItem(s_dbItem);
                }
                else
                {
                    // Without a response there is nothing to poll or complete, so the record is
                    // closed as failed at once.
                    s_dbItem.JeChyba = true;
                    s_dbItem.ChybaPopis = "Podání nebylo odesláno, služba nevrátila odpověď.";
                    s_dbItem.DatHotovo = DateTime.Now;
                    Database.UpdateLogItem(s_dbItem);
                }
            }
            catch (Exception err)
            {
                // nepodarilo se inicalizovat kanal J3 pro nejakou neznamou chybu
                s_dbItem.JeChyba = true;
                if (string.IsNullOrEmpty(s_dbItem.ChybaPopis))
                {
                    s_dbItem.ChybaPopis = err.ToString();
                }
                Database.UpdateLogItem(s_dbItem);
            }

            // JeChyba was cleared at the start, so the exit code reflects only errors from this
            // run.
            return s_dbItem.JeChyba ? 1 : 0;
        }

        /// <summary>
        /// Builds the submission from the filled template and the type's configuration entry. It
        /// returns null after recording the reason when either is missing. The filled template is
        /// stored in PozXML0 before Initialize receives it as bytes, together with the VS pair and
        /// the signing and cssz certificates.
        /// </summary>
        private static SubmissionBase InitializeSubmission()
        {
            var submission = new GovTalkSubmission();

            var template = GetPreparedSubmissionTemplate();
            // Empty covers both a missing template file and an empty public key. In the
            // missing-file case this message replaces the more specific one stored by
            // GetPreparedSubmissionTemplate.
            if (string.IsNullOrEmpty(template))
            {
                s_dbItem.JeChyba = true;
                s_dbItem.ChybaPopis = "Vzorová šablona XML je prázdná.";
                Database.UpdateLogItem(s_dbItem);
                return null;
            }

            // Passed by ref, so Initialize may replace the array.
            var templateBytes = Encoding.UTF8.GetBytes(template);

            var submissionType = SubmissionType;
            // Matches the configured submission elements by MemberName, dzdpn for DPN and dznp for
            // NP2025, and takes the first match.
            var typeConfiguration = SubmissionDemoConfiguration.Configuration.SubmissionTypes.Cast<SubmissionElement>().Where(s =>
                (submissionType == Enums.SubmissionType.DPN && s.MemberName == "dzdpn")
                || (submissionType == Enums.SubmissionType.NP2025 && s.MemberName == "dznp")
        ).FirstOrDefault();
            if (typeConfiguration == null)
            {
                s_dbItem.JeChyba = true;
                s_dbItem.ChybaPopis = "V konfiguraci nenalezen element typu: " + submissionType.ToString();
                Database.UpdateLogItem(s_dbItem);
                return null;
            }

            s_dbItem.PozXML0 = template;
            Database.UpdateLogItem(s_dbItem);

            submission.Initialize(ref templateBytes, new KeyValuePair<string, string>("VS", s_dbItem.VS),
                typeConfiguration, s_signingCertificate, s_csszCertificate);

            return submission;
        }

        /// <summary>
        /// Reads the type's template from the executable folder and fills its placeholders from the
        /// record. It returns an empty string when the file is missing or no public key is found.
        /// Both PozDatumOd and PozDatumDo must have values; a null one throws and ends up in
        /// ProcessLogItem's outer catch.
        /// </summary>
        private static string GetPreparedSubmissionTemplate()
        {
            var templateFilename = GetTemplateFilename();

            var rootPath = AppDomain.CurrentDomain.BaseDirectory;

            var path = Path.Combine(rootPath, templateFilename);

            if (!File.Exists(path))
            {
                s_dbItem.JeChyba = true;
                s_dbItem.ChybaPopis = "Nenalezena šablona " + path;
                Database.UpdateLogItem(s_dbItem);
                return string.Empty;
            }

            var template = File.ReadAllText(path);

            // Uses the commercial certificate's serial number, or a key-file path stored in its
            // place.
            string publicKey = GetCertificatePublicKeyPortion(s_dbItem, s_commercialCertificateSN);

            if (!String.IsNullOrEmpty(publicKey))
            {
                // Dates are written as four-digit year, two-digit month and two-digit day joined
                // by hyphens. The key is inserted as text without further encoding.
                return template
                    .Replace("%VS%", s_dbItem.VS)
                    .Replace("%FROM%", s_dbItem.PozDatumOd.Value.ToString("yyyy-MM-dd"))
                    .Replace("%TO%", s_dbItem.PozDatumDo.Value.ToString("yyyy-MM-dd"))
                    .Replace("%KEY%", publicKey);
            }

            return string.Empty;
        }

        /// <summary>
        /// Completes the open transactions of older records that share this record's VS. It stores
        /// each completion reply and time, and sleeps one minute after each, so three records delay
        /// the run by three minutes. A failing completion throws out to ProcessLogItem's outer
        /// catch.
        /// </summary>
        private static void CloseUnfinishedLogItems(VREPWSChannel channel)
        {
            var unfinishedLogItems = Database.GetUnfinishedLogItems(s_dbItem.VS);

            if (unfinishedLogItems != null && unfinishedLogItems.Count > 0)
            {
                Console.WriteLine("Closing unfinished response");
                foreach (var log in unfinishedLogItems)
                {
                    var complete = channel.CompleteTransactionEx(new SubmissionInfo() { ID = log.VrepID, VS = log.VS, ClassName = GetDocumentClassName() });
                    log.ZrusXML0 = complete.Tag as string;
                    log.ZrusXML = complete.BodyXML;
                    log.ZrusDatum = DateTime.Now;
                    Database.UpdateLogItem(log);
                    Thread.Sleep(TimeSpan.FromMinutes(1));
                }
            }
        }

        /// <summary>
        /// Upper bound on polls per submission in ProcessLogItem.
        /// </summary>
        private static int s_maxPollAttempts = 3;
        /// <summary>
        /// Prepares the run. It resets and saves the record state and removes temporary records. It
        /// then forces TLS 1.2, reads the service URL and loads the three certificates named on the
        /// record, each checked by CheckCertValidityOrDie, which exits the process on failure.
        /// Finally it registers the XML signature description that matches the signing certificate.
        /// It returns 1 only when no service URL is found.
        /// </summary>
        static int ConfigureCertificates()
        {
            s_dbItem.Stav = 0;
            Database.UpdateLogItem(s_dbItem);
            // smaz stare nedokoncene pozadavky
            Database.DeleteTemporaryLogItems();

            // This replaces the process-wide protocol list, so every later connection in the
            // process uses TLS 1.2 only.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // Zjisti URL sluzby
            s_serviceUrl = Database.GetVrepUrl();

            // Only when a debugger is attached and the type is NP2025, the configured channel URL
            // replaces the database one.
            if (Debugger.IsAttached && s_submissionType == Enums.SubmissionType.NP2025)
                s_serviceUrl = SubmissionDemoConfiguration.Configuration.VREPWSChannels[0].URI.Anonymous;

            if (string.IsNullOrEmpty(s_serviceUrl))
            {
                s_dbItem.JeChyba = true;
                s_dbItem.ChybaPopis = "Nenastavena adresa VREPu!";
                s_dbItem.DatHotovo = DateTime.Now;
                Database.UpdateLogItem(s_dbItem);
                return 1;
            }

            // Zjisti sadu certifikatu z logitemu
            s_csszCertificateSN = s_dbItem.Cert1;
            s_signingCertificateSN = s_dbItem.Cert2;
            s_commercialCertificateSN = s_dbItem.Cert3;

            // nahrat ceka certifikat
            s_signingCertificate = Utils.GetCertificate(s_signingCertificateSN);
            CheckCertValidityOrDie(s_signingCertificate, s_signingCertificateSN, s_dbItem);

            // nahrat certifikat cssz
            s_csszCertificate = Utils.GetCertificate(s_csszCertificateSN);
            CheckCertValidityOrDie(s_csszCertificate, s_csszCertificateSN, s_dbItem);

            // nahrat komercni certifikat
            s_commercialCertificate = Utils.GetCertificate(s_commercialCertificateSN);
            CheckCertValidityOrDie(s_commercialCertificate, s_commercialCertificateSN, s_dbItem);

            // Pokud je certifikat podepsan SHA512, je treba doplnit tuto sifrovaci sadu.        
            if (s_signingCertificate.SignatureAlgorithm.FriendlyName == "sha512RSA")
            {
                CryptoConfig.AddAlgorithm(typeof(RSAPKCS1SHA512SignatureDescription),
                "https://www.w3.org/TR/2002/REC-xmldsig-core-20020212/xmldsig-core-schema.xsd#rsa-sha512");
            }
            else
            {
                CryptoConfig.AddAlgorithm(typeof(System.Deployment.Internal.CodeSigning.RSAPKCS1SHA256SignatureDescription),
                            "https://www.w3.org/TR/2002/REC-xmldsig-core-20020212/xmldsig-core-schema.xsd#rsa-sha256");
            }
            return 0;
        }

        /// <summary>
        /// Returns the public key text for the template. If the value contains a dot and names an
        /// existing file, for example "key.txt", the file's text is used as it is. Otherwise the
        /// value is treated as a serial number: the certificate is taken from the store, checked,
        /// and exported as DER encoded in Base64.
        /// </summary>
        private static string GetCertificatePublicKeyPortion(IDbLogItem dbItem, string serialNumber)
        {
            string publicKey = string.Empty;
            if (serialNumber.Contains('.') && File.Exists(serialNumber))
            {
                publicKey = File.ReadAllText(serialNumber);
            }
            else
            {
                var commercialCertificate = Utils.GetCertificateFromStore(serialNumber);
                // Exits the process when the certificate is missing or out of its validity dates,
                // so the export below runs only on a found certificate.
                CheckCertValidityOrDie(commercialCertificate, serialNumber, dbItem);

                publicKey = Convert.ToBase64String(commercialCertificate.Export(X509ContentType.Cert));
            }

            return publicKey;
        }

        /// <summary>
        /// Maps the submission type to a template path relative to the executable folder. Other
        /// types get an empty name.
        /// </summary>
        private static string GetTemplateFilename()
        {
            var filename = string.Empty;

            switch (s_submissionType)
            {
                case Enums.SubmissionType.DPN:
                    filename = "Data\\Templates\\dzdpn.request.xml";
                    break;
                case Enums.SubmissionType.NP2025:
                    filename = "Data\\Templates\\dznp2025.request.xml";
                    break;
            }

            return filename;
        }

        /// <summary>
        /// Ends the process with code 1 after saving the record when the certificate is null or
        /// outside its dates. A certificate whose NotBefore or NotAfter is the minimum date skips
        /// every check. The start is compared by day, so the certificate counts as valid from
        /// midnight of its first day, while the end is compared exactly. Because the test reads
        /// log.JeChyba, an error flag already set earlier in this run also causes the exit. An
        /// exception inside the check is only traced, and the run continues.
        /// </summary>
        private static void CheckCertValidityOrDie(X509Certificate2 certificate, string serialNumber, IDbLogItem log)
        {
            try
            {
                // Certifikát je výjimka, otestujeme to však korektně
                if (certificate != null)
                {
                    if (certificate.NotBefore == DateTime.MinValue || certificate.NotAfter == DateTime.MinValue)
                    {
                        return;
                    }
                }

                if (certificate == null)
                {
                    log.JeChyba = true;
                    log.ChybaPopis = "Certifikát " + serialNumber + " nenalezen";
                }
                else if ((certificate.NotBefore.Date > DateTime.Now) || (DateTime.Now > certificate.NotAfter))
                {
                    log.JeChyba = true;
                    log.ChybaPopis = "Certifikát " + certificate.SerialNumber + " není platný";
                }

                if (log.JeChyba)
                {
                    log.DatHotovo = DateTime.Now;
                    Database.UpdateLogItem(log);
                    // The exit skips the rest of the caller, so the record is saved just before
                    // it.
                    Environment.Exit(1);
                }
            }
            catch (Exception e)
            {
                Trace.TraceError("CheckCertValidityOrDie() Error: " + e?.ToString());
            }
        }

        /// <summary>
        /// Class name sent with poll and completion requests for the current submission type.
        /// </summary>
        private static string GetDocumentClassName()
        {
            switch (s_submissionType)
            {
                case Enums.SubmissionType.DPN:
                    return "CSSZ_DZDPN";
                case Enums.SubmissionType.NP2025:
                    return "CSSZ_NP";
                default:
                    return "UNKNOWN";
            }
        }


        /// <summary>
        /// Re-imports the OdpXML1 already stored on a DPN record without contacting the service.
        /// DatHotovo is set only if it is empty; the record is saved in every case.
        /// </summary>
        private static int ParseDpnOdpXML1Only(CommandLineOptions options)
        {
            s_submissionType = Enums.SubmissionType.DPN;
            Database.ConnectionString = options.ConnectionString;
            s_dbItem = Database.GetLogItem<DbLogItemDpn>(options.LogId);

            Database.DeleteTemporaryLogItems();

            // parse existing XML1

            try
            {
                Database.ImportResponseDpn(Xml.ParseXmlResponse<DZDPNOdpoved>(s_dbItem.OdpXML1));
                s_dbItem.JeChyba = false;
            }
            catch (Exception e)
            {
                s_dbItem.JeChyba = true;
                s_dbItem.ChybaPopis = e.ToString();
            }

            if (!s_dbItem.DatHotovo.HasValue)
            {
                s_dbItem.DatHotovo = DateTime.Now;
            }
            Database.UpdateLogItem(s_dbItem);

            return s_dbItem.JeChyba ? 1 : 0;
        }

        /// <summary>
        /// Polls the service once for an existing DPN record, then decrypts and imports the reply.
        /// It decrypts with the Cert2 signing certificate and always registers the SHA-256
        /// signature description. It neither retries nor completes the transaction. The class name
        /// follows s_submissionType, which this method does not set. Failures outside the inner try
        /// are only logged, and the record is not saved.
        /// </summary>
        private static void GetOdpOnly(int logId, string dbString)
        {
            Database.ConnectionString = dbString;
            var logItem = Database.GetLogItem<DbLogItemDpn>(logId);


            try
            {
                // Je treba doplnit tuto sifrovaci sadu.        
                CryptoConfig.AddAlgorithm(typeof(System.Deployment.Internal.CodeSigning.RSAPKCS1SHA256SignatureDescription),
                                "https://www.w3.org/TR/2002/REC-xmldsig-core-20020212/xmldsig-core-schema.xsd#rsa-sha256");

                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                X509Certificate2 signingCert = Utils.GetCertificate(logItem.Cert2);
                string vrepUrl = Database.GetVrepUrl();

                var channel = new ePodani.Channels.VREPWSChannel()
                { URIAnonymous = vrepUrl };

                var configuration = ePodani.Configuration.SubmissionDemoConfiguration.Configuration;
                var channelConfig = configuration.VREPWSChannels[0];
                channel.Initialize(channelConfig);

                Console.WriteLine("poll");
                var status = new SubmissionInfo() { ID = logItem.VrepID, internalID = logItem.CsszID, VS = logItem.VS, ClassName = GetDocumentClassName() };
                var poll = channel.PollForResponseEx(status);

                if (!string.IsNullOrEmpty(poll.AckInfo.errTxt))
                {
                    logItem.ChybaPopis = poll.AckInfo.errTxt;
                }
                else if (!string.IsNullOrEmpty(poll.Exception))
                {
                    logItem.ChybaPopis = poll.Exception;
                }

                if (!string.IsNullOrEmpty(logItem.ChybaPopis))
                {
                    // je tam chyba
                    logItem.JeChyba = true;
                }

                logItem.OdpXML0 = poll.Tag as string;
                logItem.OdpXML = poll.BodyXML;

                try
                {
                    // The same "Message" test as in ProcessLogItem. Without it, decryption is
                    // skipped and the record is flagged.
                    if (poll.BodyXML == null || poll.BodyXML.IndexOf("Message", 0, StringComparison.CurrentCultureIgnoreCase) == -1)
                        throw new MissingMessageException();

                    var odpXml = Xml.Decrypt(poll.BodyXML, signingCert);
                    logItem.OdpXML1 = odpXml;
                    Database.UpdateLogItem(logItem);
                    var dpnOdpoved = Xml.ParseXmlResponse<DZDPNOdpoved>(odpXml);
                    Database.ImportResponseDpn(dpnOdpoved);
                }
                catch (MissingMessageException)
                {
                    logItem.JeChyba = true;
                    if (string.IsNullOrEmpty(logItem.ChybaPopis))
                    {
                        logItem.ChybaPopis = "Vrep nevrátil žádná data bez uvedení důvodu. Možná překročen limit na množství požadavku za hodinu.";
                    }
                }
                catch (Exception errX)
                {
                    logItem.JeChyba = true;
                    if (string.IsNullOrEmpty(logItem.ChybaPopis))
                    {
                        logItem.ChybaPopis = errX.ToString();
                    }
                }
                Database.UpdateLogItem(logItem);
            }
            catch (Exception err)
            {
                // nepodarilo se inicalizovat kanal J3 pro nejakou neznamou chybu
                Logger.LogError(err.ToString());
            }
        }

        /// <summary>
        /// Parser.Default writes its own help or error text to the console. This branch also runs
        /// for --help and --version, logs a critical message and returns 1.
        /// </summary>
        private static int HandleCommandLineParseErrors(System.Collections.Generic.IEnumerable<CommandLine.Error> errors)
        {
            Logger.LogCritical("Program byl volán s nesprávnými parametry. Pro více informací volejte s parametrem --help");
            return 1;
        }
    }
}
