using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Certificates made with openssl (issuer "CZ"; PFX with the legacy PBE Mono reads), the
    /// gateway stand-in (stubs/Vrep) holding the ČSSZ key, and a log row's certificate names.
    /// </summary>
    public sealed class Gateway : IDisposable
    {
        public const string Password = "heslo";
        readonly Process _process;
        public readonly string Url;
        /// <summary>The ČSSZ certificate (public part only), the signing and the commercial PFX.</summary>
        public readonly string Cssz, Signing, Commercial;

        public Gateway(string folder, string dataFile)
        {
            var csszPfx = MakeCertificate(folder, "cssz", "CSSZ");
            Cssz = Path.Combine(folder, "cssz.crt") + ";";
            Signing = MakeCertificate(folder, "sign", "Podepisujici") + ";" + Password;
            Commercial = MakeCertificate(folder, "comm", "Komercni") + ";" + Password;
            var port = Programs.FreePort();
            var exe = Path.Combine(Programs.Output("stubs/Vrep"), "Vrep.exe");
            _process = Programs.StartServer(Programs.StartInfo("mono", folder, exe, port.ToString(), csszPfx, Password, dataFile), "listening on");
            Url = "http://127.0.0.1:" + port + "/";
        }

        /// <summary>Makes name.crt and name.pfx in folder; returns the PFX path.</summary>
        public static string MakeCertificate(string folder, string name, string commonName)
        {
            OpenSsl(folder, "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-sha256", "-days", "30", "-keyout", name + ".key", "-out", name + ".crt",
                "-subj", "/C=CZ/O=Test CZ/CN=" + commonName);
            OpenSsl(folder, "pkcs12", "-export", "-certpbe", "PBE-SHA1-3DES", "-keypbe", "PBE-SHA1-3DES", "-macalg", "sha1",
                "-in", name + ".crt", "-inkey", name + ".key", "-out", name + ".pfx", "-passout", "pass:" + Password);
            return Path.Combine(folder, name + ".pfx");
        }

        /// <summary>Runs Mono's certmgr on the CurrentUser store under HOME=folder.</summary>
        public static void CertMgr(string folder, params string[] args)
        {
            var certmgr = Programs.StartInfo("certmgr", folder, args);
            certmgr.EnvironmentVariables["HOME"] = folder;
            Assert.Equal(0, Programs.Run(certmgr).ExitCode);
        }

        static void OpenSsl(string folder, params string[] args)
        {
            var result = Programs.Run(Programs.StartInfo("openssl", folder, args));
            Assert.True(result.ExitCode == 0, result.Output);
        }

        public void Dispose() => Programs.Stop(_process);
    }
}
