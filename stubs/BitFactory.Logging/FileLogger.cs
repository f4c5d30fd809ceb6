// Stand-in for BitFactory.Logging's FileLogger (the library is not served by any registry):
// appends one timestamped, levelled line a message to the file it is given.
using System;
using System.IO;

namespace BitFactory.Logging
{
    public class FileLogger : Logger
    {
        private readonly string _path;

        public FileLogger(string path)
        {
            _path = path;
        }

        protected override void Log(string level, string message)
        {
            var folder = Path.GetDirectoryName(Path.GetFullPath(_path));
            Directory.CreateDirectory(folder);
            File.AppendAllText(_path, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {message}{Environment.NewLine}");
        }
    }
}
