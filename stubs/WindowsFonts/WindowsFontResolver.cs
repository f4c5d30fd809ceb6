// Stand-in for the Windows font folder that PDFsharp's Core build reads on Windows only: on this
// machine it serves the metric-compatible Liberation fonts (Debian's fonts-liberation) under the
// Windows family names. Compiled into MergePDF.exe and registered when the module loads.
using System;
using System.IO;
using PdfSharp.Fonts;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace WindowsFonts
{
    internal class WindowsFontResolver : IFontResolver
    {
        const string Folder = "/usr/share/fonts/truetype/liberation/";

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                GlobalFontSettings.FontResolver = new WindowsFontResolver();
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            var lower = familyName.ToLowerInvariant();
            var face = lower.StartsWith("courier") ? "LiberationMono" : lower.StartsWith("times") ? "LiberationSerif" : "LiberationSans";
            return new FontResolverInfo(face + "-Regular", bold, italic);
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(Folder + faceName + ".ttf");
        }
    }
}
