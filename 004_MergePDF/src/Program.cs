/*
 * Reads a JSON job file and either lists the form field names of a PDF or fills its AcroForm
 * fields and saves a copy. Main resolves the install folder, sets up a file logger and a
 * process-wide handler for unhandled exceptions, loads the JSON into the shared _data, and
 * dispatches on its "command" value. Every validation failure throws, and the global handler logs
 * it and exits with code 1. Filling copies FieldValues into checkbox or text fields, waits until
 * the output file is free, saves, and can open the result.
 */
using BitFactory.Logging;
using Newtonsoft.Json;
using PdfSharp.Pdf;
using PdfSharp.Pdf.AcroForms;
using PdfSharp.Pdf.IO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace MergePDF
{
    /// <summary>
    /// Shape of the job file: Configuration holds settings such as command, input_pdf, output_pdf
    /// and flags, and FieldValues maps form field names to the values to write.
    /// </summary>
    class JSONData
    {
        public Dictionary<string, Object> Configuration { get; set; }
        public Dictionary<string, String> FieldValues { get; set; }
    }
    class Program
    {
        /// <summary>
        /// Stays false unless the job sets log_debug_messages; it gates every LogDebug call.
        /// </summary>
        private static Boolean _allowDebugLogging = false;

        static Logger _logger;
        static JSONData _data;
        static String _basePath;
        /// <summary>
        /// Folder of the executable, ending in a directory separator, which Main trims before
        /// taking its parent.
        /// </summary>
        static string _exePath = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Logs the process name, message and stack trace at critical level, then exits with code
        /// 1. It relies on _logger, which Main creates before registering this handler.
        /// </summary>
        static void GlobalExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            String processName = Process.GetCurrentProcess().ProcessName;
            _logger.LogCritical("Vážná chyba v programu: " + processName);
            Exception ex = (Exception)e.ExceptionObject;
            _logger.LogCritical(ex.Message);
            StackTrace st = new StackTrace(ex, true);
            String msg = st.ToString();
            _logger.LogCritical(msg);
            Environment.Exit(1);
        }
        
        private static void ReadJSONFile(String filename)
        {
            if (!File.Exists(filename)) throw new FileNotFoundException("JSON soubor nenalezen.");
            string json = File.ReadAllText(filename);
            // Newtonsoft turns JSON true/false inside the object dictionary into Boolean, which
            // the cast in Main needs; a quoted "true" would fail that cast.
            _data = JsonConvert.DeserializeObject<JSONData>(json);
        }
        [STAThread]
        static void Main(string[] args)
        {
            String executableName = Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName);
            // The base path is one level above the executable folder: C:\app\bin\ is trimmed to
            // C:\app\bin, whose parent is C:\app, so the log is written to C:\app\log\Name.log.
            _basePath = Directory.GetParent(_exePath.TrimEnd(Path.DirectorySeparatorChar)).FullName;
            String logExePath = Path.Combine(_basePath,@"log\"+executableName+@".log");
            _logger = new FileLogger(logExePath);
            AppDomain currentDomain = AppDomain.CurrentDomain;
            currentDomain.UnhandledException += new UnhandledExceptionEventHandler(GlobalExceptionHandler);
            _logger.LogInfo("Hello from " + executableName + ".");
            // Not caught here; the global handler logs it and ends the process.
            if (args.Length == 0) throw new ArgumentNullException("Nezadán název vstupního JSON souboru.");
            string inputfile = args[0];
            ReadJSONFile(inputfile);
            object obj;
            if (_data.Configuration.TryGetValue("log_debug_messages", out obj)) _allowDebugLogging = (Boolean)obj;
            _data.Configuration.TryGetValue("command", out obj);
            if (obj == null) throw new ArgumentNullException("'Command' nezadán.");
            // The comparison is case-sensitive, and any other command value does nothing and still
            // exits with 0.
            if (obj.ToString().Equals("fill"))
            {
                FillPdfForm();
            }
            if (obj.ToString().Equals("list"))
            {
                ListPdfFormFields();
            }
            Environment.Exit(0);

        }

        /// <summary>
        /// Uses input_pdf exactly as given, unlike FillPdfForm, which looks it up under the
        /// templates folder. The document is opened but never saved, and each field name is logged
        /// at info level.
        /// </summary>
        static void ListPdfFormFields() {
            object obj;
            _data.Configuration.TryGetValue("input_pdf", out obj);
            if (obj == null) throw new ArgumentNullException("Vstupní PDF soubor nespecifikován.");
            String pdfname = obj.ToString();
            if (!File.Exists(pdfname)) throw new FileNotFoundException("Vstupní PDF soubor nenalezen.");
            PdfDocument pdfdoc = PdfReader.Open(pdfname, PdfDocumentOpenMode.Modify);
            PdfAcroForm pdfForm = pdfdoc.AcroForm;
            if (_allowDebugLogging) _logger.LogDebug("Listing fields for PDF: " + pdfname);
            foreach (var key in pdfForm.Fields.Names)
            {
                _logger.LogInfo("Field: " + key);
            }
        }
        [STAThread]
        static void FillPdfForm()
        {
            object obj;
            _data.Configuration.TryGetValue("input_pdf",out obj);
            if (obj == null) throw new ArgumentNullException("Vstupní PDF soubor nespecifikován.");
            object outFile;
            _data.Configuration.TryGetValue("output_pdf", out outFile);
            if (outFile == null) throw new ArgumentNullException("Výstupní PDF soubor nespecifikován.");
            object showOnComplete;
            _data.Configuration.TryGetValue("show_pdf_on_complete", out showOnComplete);
            if (showOnComplete == null) showOnComplete = false;
            // For example, input_pdf "form.pdf" resolves to C:\app\templates\form.pdf.
            String pdfname = Path.Combine(_basePath, "templates" , obj.ToString());
            PdfDocument pdfdoc = PdfReader.Open(pdfname, PdfDocumentOpenMode.Modify);
            PdfAcroForm pdfForm = pdfdoc.AcroForm;

            // NeedAppearances asks PDF viewers to redraw field appearances, so new values show
            // without generated appearance streams.
            if (pdfForm.Elements.ContainsKey("/NeedAppearances"))
            {
                pdfForm.Elements["/NeedAppearances"] = new PdfBoolean(true);
            }
            else
            {
                pdfForm.Elements.Add("/NeedAppearances", new PdfBoolean(true));
            }

            Dictionary<string, string> data = _data.FieldValues;
            foreach (var pair in data)
            {
                // Keys starting with toggle_ must name checkbox fields: "1" checks the box, and
                // any other value unchecks it. A field of another type makes the cast throw.
                if (pair.Key.StartsWith("toggle_"))
                {
                    var checkBox = (PdfCheckBoxField)pdfForm.Fields[pair.Key];
                    if (checkBox != null)
                    {
                        checkBox.Checked = pair.Value == "1";
                    }
                    else
                    {
                        _logger.LogWarning("Key: " + pair.Key + " does not have corresponding field on the form.");
                    }
                }
                else
                {
                    // All other keys are treated as text fields, and a field of a different type
                    // makes the cast throw.
                    PdfTextField textField = (PdfTextField)pdfForm.Fields[pair.Key];
                    if (textField != null)
                    {
                        if (_allowDebugLogging) _logger.LogDebug("Filling a field: " + pair.Key + " with value: " + pair.Value);
                        textField.Text = pair.Value;
                    }
                    else
                    {
                        _logger.LogWarning("Key: " + pair.Key + " does not have corresponding field on the form.");
                    }                    
                }
              
            }
            String outFileString = outFile.ToString();
            bool isFileLocked = false;
            if (File.Exists(outFileString))
            {
                isFileLocked = IsFileLocked(outFileString);
                // Blocks with a message box until the output can be opened exclusively; the box
                // needs the STA thread that Main declares.
                while (isFileLocked)
                {
                    MessageBox.Show(@"Soubor " + outFileString + @" je otevřen v jiné aplikaci. Prosím zavřete a potvrďte tlačítkem Ok.", "PDFMerge");
                    isFileLocked = IsFileLocked(outFileString);
                }
            }
            
            pdfdoc.Save(outFileString);
            // Convert.ToBoolean on the default false or the JSON value; shell execution opens the
            // saved file in its associated application.
            if (Convert.ToBoolean(showOnComplete))
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = outFileString;
                startInfo.UseShellExecute = true;
                Process.Start(startInfo);
            }
        }

        /// <summary>
        /// A file counts as locked when it cannot be opened with FileShare.None. Any IOException
        /// returns true, and other exceptions propagate to the caller.
        /// </summary>
        protected static Boolean IsFileLocked(String filePath)
        {
            FileInfo file = new FileInfo(filePath);
            try
            {
                using (FileStream stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    stream.Close();
                }
            }
            catch (IOException)
            {             
                return true;
            }
            return false;
        }
    }
}
