/*
 * Reads three files that share BasePath and differ by a StringTable suffix: a table of line
 * offsets, a text file, and a record list read through ScriptBridge. LoadOffsets must run before
 * ReadLines, which uses the offsets to read a span of lines in one read. LoadRecords is
 * independent of the other two and fills Records with FileRecord entries that point into the text
 * by StartLine and LineCount.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using App.Text;
using Models;

namespace App
{
    public class ObjectIndex
    {
        private string basePath;
        /// <summary>
        /// Byte offset at which each line starts in the text file. ReadLines needs one entry past
        /// the last line it reads.
        /// </summary>
        private List<long> offsets;
        private FileRecord[] records;

        public string BasePath
        {
            get { return basePath; }
            set { basePath = value; }
        }

        public List<long> Offsets
        {
            get { return offsets; }
            set { offsets = value; }
        }

        public FileRecord[] Records
        {
            get { return records; }
            set { records = value; }
        }

        public void LoadOffsets()
        {
            Offsets = new List<long>();
            FileStream fileStream = File.Open(BasePath + StringTable.GetText512(), FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            BinaryReader binaryReader = new BinaryReader(fileStream);
            int count;
            byte[] bytes;
            try
            {
                // An Int32 count comes first, followed by count Int64 offsets.
                count = binaryReader.ReadInt32();
                // A count of 1000 reads 8000 bytes; a very large count overflows count * 8.
                bytes = new byte[count * 8];
                fileStream.Read(bytes, 0, count * 8);
            }
            finally
            {
                binaryReader.Close();
                fileStream.Close();
            }
            MemoryStream input = new MemoryStream(bytes);
            binaryReader = new BinaryReader(input);
            for (int i = 0; i < count; i++)
            {
                Offsets.Add(binaryReader.ReadInt64());
            }
            binaryReader.Close();
            input.Close();
        }

        public string[] ReadLines(int firstLine, int lastLine)
        {
            List<string> list = new List<string>();
            long start = Offsets[firstLine];
            int length = (int)(Offsets[lastLine + 1] - start);
            byte[] bytes = new byte[length];
            FileStream fileStream = File.Open(BasePath + StringTable.GetText511(), FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            fileStream.Seek(start, SeekOrigin.Begin);
            // If fewer bytes are read than asked for, no text is parsed and an empty array is
            // returned.
            if (fileStream.Read(bytes, 0, length) == length)
            {
                MemoryStream input = new MemoryStream(bytes);
                // The bytes are decoded as code page 437.
                StreamReader streamReader = new StreamReader(input, Encoding.GetEncoding(437));
                string line;
                do
                {
                    // ReadLine splits on CR, LF or CRLF, and a final line with no terminator is
                    // still returned.
                    line = streamReader.ReadLine();
                    if (line != null)
                    {
                        list.Add(line);
                    }
                }
                while (line != null);
                streamReader.Close();
                input.Close();
            }
            fileStream.Close();
            return list.ToArray();
        }

        public void LoadRecords(ScriptBridge bridge)
        {
            // StringSplitOptions.None keeps empty entries. A trailing separator therefore gives an
            // empty last line, and reading fields[1] from it throws IndexOutOfRangeException.
            string[] lines = bridge.ReadRecordText(BasePath + StringTable.GetText514()).Split(new string[1]
            {
                StringTable.GetText616()
            }, StringSplitOptions.None);
            Records = new FileRecord[lines.Length];
            int index = 0;
            foreach (string line in lines)
            {
                string[] fields = line.Split(new string[1]
                {
                    StringTable.GetText617()
                }, StringSplitOptions.None);
                // Fields are read in a fixed order: name, id, path, details offset, details
                // length, modified flag, start line, line count. int.Parse and long.Parse throw on
                // text that is not a number.
                Records[index] = new FileRecord();
                Records[index].Name = fields[0];
                Records[index].Id = int.Parse(fields[1]);
                Records[index].Path = fields[2];
                Records[index].DetailsOffset = long.Parse(fields[3]);
                Records[index].DetailsLength = int.Parse(fields[4]);
                // Any value other than this one string marks the record as modified.
                Records[index].IsModified = fields[5] != StringTable.GetText618();
                Records[index].StartLine = int.Parse(fields[6]);
                Records[index].LineCount = int.Parse(fields[7]);
                index++;
            }
        }
    }
}
