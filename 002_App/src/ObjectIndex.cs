using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using App.Text;
using Models;

namespace App
{
    /// <summary>
    /// Reads a line-offset table, a text data file and a record list, all under BasePath; BasePath
    /// must end so plain concatenation forms the file names.
    /// </summary>
    public class ObjectIndex
    {
        private string dataPath;
        private List<long> multiFileIndices;
        private FileRecord[] objects;

        public string BasePath
        {
            get { return dataPath; }
            set { dataPath = value; }
        }

        public List<long> Offsets
        {
            get { return multiFileIndices; }
            set { multiFileIndices = value; }
        }

        public FileRecord[] Records
        {
            get { return objects; }
            set { objects = value; }
        }

        /// <summary>
        /// The offset file holds an Int32 count followed by that many Int64 byte offsets; the whole
        /// block is read at once, then parsed from memory.
        /// </summary>
        public void LoadOffsets()
        {
            Offsets = new List<long>();
            FileStream fileStream = File.Open(BasePath + StringTable.GetText512(), FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            BinaryReader binaryReader = new BinaryReader(fileStream);
            int num;
            byte[] array;
            try
            {
                num = binaryReader.ReadInt32();
                // A count of 1000 reads 8000 bytes; a very large count overflows num * 8.
                array = new byte[num * 8];
                fileStream.Read(array, 0, num * 8);
            }
            finally
            {
                binaryReader.Close();
                fileStream.Close();
            }
            MemoryStream input = new MemoryStream(array);
            binaryReader = new BinaryReader(input);
            for (int i = 0; i < num; i++)
            {
                Offsets.Add(binaryReader.ReadInt64());
            }
            binaryReader.Close();
            input.Close();
        }

        /// <summary>
        /// Offsets must hold an entry at lastLine + 1, since that entry marks the end of the last
        /// wanted line. Example: offsets 0, 40, 95 with firstLine 0 and lastLine 1 read 95 bytes.
        /// </summary>
        public string[] ReadLines(int firstLine, int lastLine)
        {
            List<string> list = new List<string>();
            long num = Offsets[firstLine];
            // The byte span is cast to int, so a single read must stay under 2 GB.
            int num2 = (int)(Offsets[lastLine + 1] - num);
            byte[] array = new byte[num2];
            FileStream fileStream = File.Open(BasePath + StringTable.GetText511(), FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            fileStream.Seek(num, SeekOrigin.Begin);
            // On a short read the result is an empty array, not a partial one.
            if (fileStream.Read(array, 0, num2) == num2)
            {
                MemoryStream input = new MemoryStream(array);
                // Code page 437 is used to decode the stored text; changing it alters non-ASCII
                // characters.
                StreamReader streamReader = new StreamReader(input, Encoding.GetEncoding(437));
                string item;
                do
                {
                    item = streamReader.ReadLine();
                    if (item != null)
                    {
                        list.Add(item);
                    }
                }
                while (item != null);
                streamReader.Close();
                input.Close();
            }
            fileStream.Close();
            return list.ToArray();
        }

        /// <summary>
        /// Each record needs at least eight fields; a missing field or a non-numeric value throws
        /// and stops the whole load.
        /// </summary>
        public void LoadRecords(ScriptBridge bridge)
        {
            string[] array = bridge.ReadRecordText(BasePath + StringTable.GetText514()).Split(new string[1]
            {
                StringTable.GetText616()
            }, StringSplitOptions.None);
            // Every split piece becomes a record, so a trailing separator yields an empty last
            // piece that fails to parse.
            Records = new FileRecord[array.Length];
            int num = 0;
            string[] array2 = array;
            foreach (string text in array2)
            {
                string[] array3 = text.Split(new string[1]
                {
                    StringTable.GetText617()
                }, StringSplitOptions.None);
                Records[num] = new FileRecord();
                Records[num].Name = array3[0];
                Records[num].Id = int.Parse(array3[1]);
                Records[num].Path = array3[2];
                Records[num].DetailsOffset = long.Parse(array3[3]);
                Records[num].DetailsLength = int.Parse(array3[4]);
                // Any value other than the one marker string counts as modified.
                Records[num].IsModified = ((array3[5] == StringTable.GetText618()) ? false : true);
                Records[num].StartLine = int.Parse(array3[6]);
                Records[num].LineCount = int.Parse(array3[7]);
                num++;
            }
        }
    }
}
