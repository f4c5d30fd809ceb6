/*
 * Keeps submission records and their message payloads as files under the configured submissions
 * path, and the folder helpers create any missing directories on the way. AddSubmission and
 * SetStatus write a record with XmlSerializer. LoadSubmissions reads every record back by scanning
 * for index files in parallel. AddSubmissionData writes payload files next to the record, and
 * GetSubmissionDetails lists them. The parallel loops add to shared lists, so each add is made
 * under the lockObj monitor.
 */
using ePodani.Configuration;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace ePodani.Helpers
{
    /// <summary>
    /// File-based store. Each submission gets a folder
    /// &lt;SubmissionsPath&gt;/JALSARENSubmissionData/&lt;internalID&gt; that holds index.xml (the
    /// serialized record) and one timestamped .txt file per stored message.
    /// </summary>
    public static class Connection
    {
        /// <summary>
        /// Guards List.Add inside the Parallel.ForEach bodies of LoadSubmissions and
        /// GetSubmissionDetails, because List&lt;T&gt; does not allow concurrent writes.
        /// </summary>
        static readonly Object lockObj = new object();
        private const string INDEX_FILE = "index.xml";
        private const string DATA_FILE_EXT = "txt";
        private const string SUBMISSIONS_FOLDER = "JALSARENSubmissionData";


        /// <summary>
        /// Returns the root submissions folder and creates it if it is missing, so even reading
        /// this property can touch the disk.
        /// </summary>
        public static string Data
        {
            get
            {
                return GetSubmissionsFolderPath();
            }
        }

        /// <summary>
        /// The index name maps to a fixed file that later writes replace. Any other dataID gets a
        /// new name stamped with the local time down to milliseconds, in the form
        /// yyyyMMdd-HHmmssfff-&lt;dataID&gt;.txt. A blank dataID drops the suffix. Two calls in the
        /// same millisecond with the same dataID give the same name.
        /// </summary>
        private static string GetSubmissionFilePath(string internalID, string dataID)
        {
            string submFolderPath = GetSubmissionFolderPath(internalID);

            string submFile = "";
            if (dataID == INDEX_FILE)
            {
                submFile = Path.Combine(submFolderPath, dataID);
            }
            else if (!string.IsNullOrWhiteSpace(dataID))
            {
                submFile = Path.Combine(submFolderPath, $"{DateTime.Now:yyyyMMdd-HHmmssfff}-{dataID}.{DATA_FILE_EXT}");
            }
            else
            {
                submFile = Path.Combine(submFolderPath, $"{DateTime.Now:yyyyMMdd-HHmmssfff}.{DATA_FILE_EXT}");
            }
            return submFile;
        }

        /// <summary>
        /// Creates the per-submission folder on demand, so a caller only needs the internal ID
        /// before writing.
        /// </summary>
        private static string GetSubmissionFolderPath(string internalID)
        {
            string submFolderPath = Path.Combine(GetSubmissionsFolderPath(), internalID);

            if (!Directory.Exists(submFolderPath))
            {
                Directory.CreateDirectory(submFolderPath);
            }
            return submFolderPath;
        }

        /// <summary>
        /// Reads the path from configuration on every call and creates the root folder if it is
        /// missing.
        /// </summary>
        private static string GetSubmissionsFolderPath()
        {
            string path = SubmissionDemoConfiguration.Configuration.SubmissionsPath.Path;
            string dbPath = SUBMISSIONS_FOLDER;
            string subDir = Path.Combine(path, dbPath);

            if (!Directory.Exists(subDir))
            {
                Directory.CreateDirectory(subDir);
            }

            return subDir;
        }

        /// <summary>
        /// Returns null for a blank path, a missing file or XML that does not deserialize. The last
        /// case is logged through Trace, and callers treat null as "skip this record".
        /// </summary>
        private static SubmissionRecord GetSubmission(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
            {
                return null;
            }

            if (!File.Exists(filePath))
            {
                return null;
            }

            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(SubmissionRecord));
                try
                {
                    return (SubmissionRecord)xmlSerializer.Deserialize(fs);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine($"Skipping submission file {filePath}, exception: {ex}");
                    return null;
                }
            }
        }

        /// <summary>
        /// With onlyActive, records whose Status is finished are left out; otherwise every readable
        /// record is returned.
        /// </summary>
        public static List<SubmissionRecord> LoadSubmissions(bool onlyActive)
        {
            List<SubmissionRecord> submissions = new List<SubmissionRecord>();

            // Searches all subfolders for files named index.xml. The parallel loop completes in no
            // fixed order, which is why the result is sorted afterwards.
            Parallel.ForEach(Directory.GetFiles(GetSubmissionsFolderPath(), INDEX_FILE, SearchOption.AllDirectories).AsParallel().Select(fi => fi), (file) =>
            {
                SubmissionRecord record = GetSubmission(file);
                // Reads as "not finished, or no filter", because && binds tighter than ||.
                if (record != null && (onlyActive && record.Status != SubmissionStatus.finished || !onlyActive))
                {
                    lock (lockObj)
                    {
                        submissions.Add(record);
                    }
                }
            });

            // Records with equal DateCreated keep the arbitrary order in which the parallel loop
            // added them.
            return submissions.OrderBy(s => s.DateCreated).ToList();
        }

        /// <summary>
        /// Writes or replaces index.xml in the folder named by record.InternalID, which must not be
        /// null because Path.Combine rejects null.
        /// </summary>
        public static void AddSubmission(SubmissionRecord record)
        {
            using (FileStream fs = new FileStream(GetSubmissionFilePath(record.InternalID, INDEX_FILE), FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(SubmissionRecord));
                xmlSerializer.Serialize(fs, record);
            }
        }

        /// <summary>
        /// A null payload is silently ignored. An empty array still creates a zero-length file.
        /// </summary>
        public static void AddSubmissionData(string internalID, byte[] data, string dataID)
        {
            if (data == null)
            {
                return;
            }

            using (FileStream fs = new FileStream(GetSubmissionFilePath(internalID, dataID), FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                fs.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Finds the record by deserializing every index file and matching InternalID. An unknown
        /// ID returns without writing anything.
        /// </summary>
        public static void SetStatus(string internalID, SubmissionStatus status)
        {
            SubmissionRecord sRec = LoadSubmissions(false).Find(s => s.InternalID == internalID);

            if (sRec != null)
            {
                sRec.Status = status;
            }
            else
            {
                return;
            }

            // Rewrites the whole index file from the modified record, which replaces the previous
            // contents.
            using (FileStream fs = new FileStream(GetSubmissionFilePath(sRec.InternalID, INDEX_FILE), FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(SubmissionRecord));
                xmlSerializer.Serialize(fs, sRec);
            }
        }

        /// <summary>
        /// Lists the payload files in the record's folder, oldest write first. The folder must
        /// exist for Directory.GetFiles to succeed; writing data or an index creates it.
        /// </summary>
        public static List<SubmissionDetails> GetSubmissionDetails(SubmissionRecord r)
        {
            List<SubmissionDetails> details = new List<SubmissionDetails>();

            if (r.InternalID != null)
            {
                Parallel.ForEach(Directory.GetFiles(Path.Combine(GetSubmissionsFolderPath(), r.InternalID), "*.*", SearchOption.TopDirectoryOnly).AsParallel().Select(fi => fi), (file) =>
                {
                    // The index file is excluded regardless of letter case, so only payload files
                    // are listed.
                    if (Path.GetFileName(file).ToLower() != INDEX_FILE.ToLower())
                    {
                        lock (lockObj)
                        {
                            details.Add(new SubmissionDetails(file));
                        }
                    }
                });
            }

            return details.OrderBy(dd => dd.ModificationTime).ToList();
        }

        /// <summary>
        /// Returns the file's text, or null for a null detail, a missing file or any read error.
        /// Errors are logged through Trace.
        /// </summary>
        public static string GetSubmissionDetailContent(SubmissionDetails d)
        {
            try
            {
                if (d != null && File.Exists(d.FilePath))
                {
                    // FileShare.ReadWrite lets the read succeed while another stream still has the
                    // file open for writing.
                    using (FileStream fs = new FileStream(d.FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        using (StreamReader sr = new StreamReader(fs))
                        {
                            return sr.ReadToEnd();
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                Trace.Write($"Exception when loading submission detail content: {ex}");
                return null;
            }
        }
    }
}
