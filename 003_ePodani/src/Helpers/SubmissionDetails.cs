/*
 * Describes one stored payload file: its name without extension and its file-system timestamps. If
 * the file is missing, these properties keep their defaults, such as DateTime.MinValue and a null
 * Name.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace ePodani.Helpers
{
    public class SubmissionDetails
    {
        public SubmissionDetails()
        {

        }

        public SubmissionDetails(string file)
        {
            FilePath = file;
            Init(FilePath);
        }

        public string Name { get; private set; }
        public DateTime CreationTime { get; private set; }
        public DateTime ModificationTime { get; private set; }

        /// <summary>
        /// Hidden from property grids; the path is still used by Connection to read the content.
        /// </summary>
        [Browsable(false)]
        public string FilePath { get; }

        private void Init(string file)
        {
            if (File.Exists(file))
            {
                FileInfo fi = new FileInfo(file);
                CreationTime = fi.CreationTime;
                ModificationTime = fi.LastWriteTime;
                Name = Path.GetFileNameWithoutExtension(fi.Name);
            }
        }
    }
}
