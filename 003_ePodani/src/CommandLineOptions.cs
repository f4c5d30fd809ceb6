/*
 * Declares the command-line switches that Program.Main parses. Every switch is optional here;
 * Program decides which combinations it accepts and which ones win.
 */
using CommandLine;
using System.Diagnostics;

namespace ePodani
{
    public class CommandLineOptions
    {
        [Option('i', "logid", Required = false, HelpText = "Id of Log table record.")]
        public int LogId { get; set; }

        [Option('c', "connection", Required = false, HelpText = "MS SQL connection string.")]
        public string ConnectionString { get; set; }

        [Option('p', "parse", Required = false, HelpText = "Only parse XML.")]
        public bool ParseXmlOnly { get; set; }

        [Option('l', "list", Required = false, HelpText = "List current certificates.")]
        public bool ListCertificates { get; set; }

        /// <summary>
        /// Both portal switches share one set name, so the parser lets them be given together.
        /// Program checks -d after -n, so NP2025 wins when both are present.
        /// </summary>
        [Option('n', "dpn", Required = false, HelpText = "Process DPN.", SetName = "portal")]
        public bool ProcessDpn { get; set; }

        [Option('d', "np2025", Required = false, HelpText = "Process NP2025.", SetName = "portal")]
        public bool ProcessNp2025 { get; set; }

        [Option('f', "filename", Required = false, HelpText = "Input file for direct processing.")]
        public string Filename { get; set; }
    }
}
