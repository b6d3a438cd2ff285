/*
 * Writes lines to a text file only when constructed as active. Each call opens and closes the
 * file, creating it on the first write, so each line is on disk once the call returns.
 */
using System.IO;

namespace App
{
    public class LogWriter
    {
        private string debugFile;
        private bool debugActive;

        public LogWriter(string fileName, bool active)
        {
            debugFile = fileName;
            debugActive = active;
        }

        public void WriteLogLine(string content)
        {
            if(debugActive)
            {
                if (!File.Exists(debugFile))
                {
                    using (StreamWriter sw = File.CreateText(debugFile))
                    {
                        sw.WriteLine(content);
                    }
                }
                else
                {
                    using (StreamWriter sw = File.AppendText(debugFile))
                    {
                        sw.WriteLine(content);
                    }
                }
            }
        }
    }
}
