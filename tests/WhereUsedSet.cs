/*
 * Writes a test set of records in the data folder's layout, using file names from StringTable. The
 * lines of all records go into one text file in code page 437 with CRLF endings, their byte
 * offsets into a binary file, each record's details as scrambled JSON into one details file, and
 * one row per record into the records file. Each row points into the other files by offset, length
 * and first line, so all four must come from the same Items.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using App;
using App.Text;
using Models;

namespace Tests
{
    /// <summary>
    /// Writes a where-used set in the formats of the data folder: the text of the records, its
    /// line offsets, the scrambled details and the records file.
    /// </summary>
    public class WhereUsedSet
    {
        public class Item
        {
            public string Name;
            public int Id;
            public string Path;
            public bool Modified;
            public string[] Lines;
            /// <summary>
            /// Each item gets its own empty Project, so callers fill Details after Add returns and
            /// before Write.
            /// </summary>
            public Project Details = new Project();
        }

        public readonly List<Item> Items = new List<Item>();

        public Item Add(string name, int id, string path, params string[] lines)
        {
            Item item = new Item { Name = name, Id = id, Path = path, Lines = lines };
            Items.Add(item);
            return item;
        }

        public void Write(string folder)
        {
            Directory.CreateDirectory(folder);
            MemoryStream text = new MemoryStream();
            MemoryStream details = new MemoryStream();
            List<long> offsets = new List<long>();
            List<string> records = new List<string>();
            foreach (Item item in Items)
            {
                MemoryStream json = new MemoryStream();
                new DataContractJsonSerializer(typeof(Project)).WriteObject(json, item.Details);
                byte[] scrambled = Hashing.ScrambleBytes(json.ToArray());
                // A record covers the lines StartLine to StartLine + LineCount, both included.
                records.Add(string.Join(StringTable.GetText617(), item.Name, item.Id, item.Path, details.Length, scrambled.Length,
                    item.Modified ? "1" : StringTable.GetText618(), offsets.Count, item.Lines.Length - 1));
                // The row was built with details.Length before this append, which is the record's
                // start offset, 0 for the first record.
                details.Write(scrambled, 0, scrambled.Length);
                foreach (string line in item.Lines)
                {
                    // Each offset is the text length before its line, so the TreeTests record
                    // "table 18", "  field", "end" gets 0, 10 and 19.
                    offsets.Add(text.Length);
                    byte[] bytes = Encoding.GetEncoding(437).GetBytes(line + "\r\n");
                    text.Write(bytes, 0, bytes.Length);
                }
            }

            // The closing offset, 24 in that example, ends the last line, so there is one more
            // offset than there are lines.
            offsets.Add(text.Length);
            File.WriteAllBytes(System.IO.Path.Combine(folder, StringTable.GetText511()), text.ToArray());
            using (BinaryWriter writer = new BinaryWriter(File.Create(System.IO.Path.Combine(folder, StringTable.GetText512()))))
            {
                writer.Write(offsets.Count);
                offsets.ForEach(writer.Write);
            }

            File.WriteAllBytes(System.IO.Path.Combine(folder, StringTable.GetText513()), details.ToArray());
            // The text is 1501, then each row after a separator, and one more separator at the
            // end.
            File.WriteAllText(System.IO.Path.Combine(folder, StringTable.GetText514()),
                "1501" + StringTable.GetText616() + string.Join(StringTable.GetText616(), records) + StringTable.GetText616());
        }
    }
}
