namespace CS_Installation
{
    using System;
    using System.IO;

    /// <summary>
    /// The installation log: plain lines with their time. The lines are written as given, so the
    /// localization is not read here.
    /// </summary>
    public class LogWriter
    {
        private readonly string path;
        private readonly bool append;
        private readonly bool autoFlush;
        private StreamWriter writer;

        public LogWriter(string path, CSLocalization localization, bool append, bool autoFlush)
        {
            this.path = path;
            this.append = append;
            this.autoFlush = autoFlush;
        }

        /// <summary>
        /// Opens the log, after the lines of earlier starts when append is set.
        /// </summary>
        public void OpenLog()
        {
            writer = new StreamWriter(path, append);
            writer.AutoFlush = autoFlush;
        }

        public void WriteLineLog(string line)
        {
            writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1}", DateTime.Now, line);
        }

        public void CloseLog()
        {
            writer.Close();
        }
    }
}
