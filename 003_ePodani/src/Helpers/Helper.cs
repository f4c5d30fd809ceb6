/*
 * Maps an incoming submission to a configured SubmissionElement, either by a type marker in its
 * file name or by the root element and namespace of its XML content. Both methods walk the
 * configured SubmissionTypes in order, return the first match and return null when nothing
 * matches.
 */
using ePodani.Configuration;
using System;
using System.IO;
using System.Xml;

namespace ePodani.Helpers
{
    public class Helper
    {
        public static SubmissionElement ResolveSubmissionByFilename(string filePath)
        {
            string fileName = Path.GetFileName(filePath);

            foreach (SubmissionElement si in SubmissionDemoConfiguration.Configuration.SubmissionTypes)
            {
                // A case-insensitive substring test on "<eType>.": an eType of ABC matches both
                // "abc.xml" and "x_ABC.xml". Because the first configured type wins, overlapping
                // eTypes depend on configuration order.
                if (fileName.ToLower().Contains($"{si.eType}.".ToLower()))
                {
                    return si;
                }
            }

            return null;
        }

        public static SubmissionElement ResolveSubmissionByContent(string content)
        {
            System.Diagnostics.Trace.WriteLine("Probing");
            string documentElementName = "";
            string namespaceURI = "";
            XmlDocument xDoc = new XmlDocument();
            try
            {
                // XML that fails to parse leaves documentElementName empty, so the method falls
                // through to null.
                xDoc.LoadXml(content);
                documentElementName = xDoc.DocumentElement.LocalName;
                namespaceURI = xDoc.DocumentElement.NamespaceURI;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine($"Exception while probing: {ex}");
            }
            if (!string.IsNullOrEmpty(documentElementName))
            {
                System.Diagnostics.Trace.WriteLine($"Probing classname for {documentElementName}#{namespaceURI}");
                foreach (SubmissionElement si in SubmissionDemoConfiguration.Configuration.SubmissionTypes)
                {
                    // Both the local name and the namespace must match exactly, case included. A
                    // root element with no namespace matches only an empty XMLNamespace.
                    if (si.XMLRoolElement == documentElementName && si.XMLNamespace == namespaceURI)
                    {
                        return si;
                    }
                }
            }
            return null;
        }
    }
}
