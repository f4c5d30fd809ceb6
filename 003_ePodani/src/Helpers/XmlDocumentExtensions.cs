/*
 * XmlDocument extensions for loading a template from the configured templates folder,
 * pretty-printing XML text and making XML unique. FormattedXml and Randomize replace the
 * document's current content with the string they are given.
 */
using ePodani.Configuration;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;

namespace ePodani.Helpers
{
    public static class XmlDocumentExtensions
    {
        internal static XmlDocument LoadFromTemplate(this XmlDocument x, string templateName)
        {
            string tmplPth = Path.Combine(SubmissionDemoConfiguration.Configuration.TemplatesPath.Path, templateName);
            Trace.WriteLine($"Loading template {tmplPth}");
            // Returns the same instance so the call can be chained after new XmlDocument().
            x.Load(tmplPth);
            return x;
        }

        internal static string FormattedXml(this XmlDocument doc, string xml)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings()
            {
                Indent = true,
                IndentChars = "    ",
                NewLineChars = Environment.NewLine,
                NewLineHandling = NewLineHandling.Replace,
                OmitXmlDeclaration = true
            };

            try
            {
                doc.LoadXml(xml);

                using (XmlWriter writer = XmlWriter.Create(sb, settings))
                {
                    // Drops the first child only when it is a processing instruction, such as a
                    // stylesheet PI. The XML declaration is not an XmlProcessingInstruction;
                    // OmitXmlDeclaration keeps it out of the output.
                    if (doc.ChildNodes[0] is XmlProcessingInstruction)
                    {
                        doc.RemoveChild(doc.ChildNodes[0]);
                    }
                    doc.Save(writer);
                    return sb.ToString();
                }
            }
            catch (Exception ex)
            {
                Trace.Write($"Error when trying to format xml: {ex}");
                // Any parse or write failure gives an empty string, not null.
                return "";
            }
        }

        internal static string Randomize(this XmlDocument doc, string content)
        {
            try
            {
                // Keeps the original whitespace, so the output differs from the input only by the
                // added comment. The setting stays on the document afterwards.
                doc.PreserveWhitespace = true;
                doc.LoadXml(content);
                // A new 32-hex-digit GUID comment becomes the root's first child, so the same
                // content produces different XML on every call. Unparsable content is returned
                // unchanged.
                doc.DocumentElement.PrependChild(doc.CreateComment(Guid.NewGuid().ToString("N")));
                return doc.OuterXml;
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"Exception while loading xml: {ex}");
            }
            return content;
        }
    }
}
