/*
 * Holds the SMTP settings and sender details read from an INI file. Load fills them, and ToString
 * prints them for error reports, with the password shown only as its length.
 */
using System;

namespace ObteNo
{
    public class PermisIniFile
    {
        public string Host { get; private set; }
        public int Port { get; private set; }
        public bool Authenticate { get; private set; }
        public bool TLS { get; private set; }
        public string Username { get; private set; }
        public string Password { get; private set; }
        public string FromName { get; private set; }
        public string FromMail { get; private set; }

        public PermisIniFile()
        {
        }

        public void Load(string iniPath)
        {
            IniFile ini = new IniFile(iniPath);
            Host = ini.Read("Host", "SMTP");
            var sPort = ini.Read("Port", "SMTP");
            // A blank or missing port leaves Port at 0. A non-numeric value such as "25a" makes
            // int.Parse throw, and the exception passes to the caller.
            if (!string.IsNullOrWhiteSpace(sPort))
            {
                Port = int.Parse(sPort.Trim());
            }
            // These flags are true only for the exact text "1". Any other text, such as "true",
            // gives false.
            Authenticate = ini.Read("Authenticate", "SMTP") == "1";
            TLS = ini.Read("TLS", "SMTP") == "1";
            Username = ini.Read("Username", "SMTP");
            Password = ini.Read("Password", "SMTP");
            FromName = ini.Read("FromName", "PERMIS");
            FromMail = ini.Read("FromMail", "PERMIS");
        }

        public override string ToString()
        {
            return $"Host:{Host}\r\nPort:{Port}\r\nAuthenticate:{Authenticate}\r\nTLS:{TLS}\r\nUsername:{Username}\r\nPassword: length={(Password??"").Length}\r\nFromName:{FromName}\r\nFromMail:{FromMail}\r\n";
        }
    }
}
