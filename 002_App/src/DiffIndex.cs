/*
 * Loads a binary index of per-line markup data and renders source lines as HTML-encoded text with
 * segments wrapped in markup. The file starts with the offset and length of a table of Int64
 * positions, one per line, where 0 means the line has no entry. LoadIndex reads that table, and
 * ReadRange reads the records for a span of lines into positionInfo through readPosInfo.
 * RenderBlock and RenderLine then format a line from those records, or fall back to the plain
 * encoded line when the line was never loaded. ReadRange must run for a line before rendering it,
 * or the line renders without markup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using App.Text;

namespace App
{
    public class DiffIndex
    {
        /// <summary>
        /// Byte position of each line's record in the file; 0 marks a line without a record.
        /// </summary>
        private long[] positions;
        private string fullFilePath;
        /// <summary>
        /// For each line, a flat list of records loaded by ReadRange. Entries stay until LoadIndex
        /// runs again.
        /// </summary>
        private List<int>[] positionInfo;

        /// <summary>
        /// Overlays two 16-bit halves on one Int32. On little-endian Windows, LowWord 1 and
        /// HighWord 2 give Packed 0x00020001, which is 131073.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct PackedValue
        {
            [FieldOffset(0)]public int Packed;

            [FieldOffset(0)]public short LowWord;

            [FieldOffset(2)]public short HighWord;
        }
        private PackedValue myIntShortConverter;

        /// <summary>
        /// If the file is missing, every field stays null, ReadRange returns at once, and both
        /// render methods output plain encoded text.
        /// </summary>
        public DiffIndex(string filePath)
        {
            positions = null;
            fullFilePath = null;
            positionInfo = null;
            if (File.Exists(filePath))
            {
                LoadIndex(filePath);
            }
        }

        /// <summary>
        /// The header is two Int64 values, the table offset and then its length in bytes. The table
        /// is read whole, and the file is closed before it is parsed.
        /// </summary>
        public void LoadIndex(string filePath)
        {
            fullFilePath = filePath;
            FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            BinaryReader binaryReader = new BinaryReader(fileStream);
            long tableOffset = 0L;
            long tableLength = 0L;
            byte[] table;
            try
            {
                tableOffset = binaryReader.ReadInt64();
                tableLength = binaryReader.ReadInt64();
                table = new byte[tableLength];
                fileStream.Seek(tableOffset, SeekOrigin.Begin);
                fileStream.Read(table, 0, (int)tableLength);
            }
            finally
            {
                binaryReader.Close();
                fileStream.Close();
            }
            MemoryStream input = new MemoryStream(table);
            binaryReader = new BinaryReader(input);
            // Each entry is 8 bytes, so a 400-byte table gives 50 lines.
            int count = (int)(tableLength / 8);
            positions = new long[count];
            for (int i = 0; i < count; i++)
            {
                positions[i] = binaryReader.ReadInt64();
            }
            binaryReader.Close();
            input.Close();
            // Replaced on every load, which discards all records read for the previous file.
            positionInfo = new List<int>[count];
        }

        /// <summary>
        /// Reads the records of lines firstLine through lastLine in one file read, using positions
        /// to find the byte span.
        /// </summary>
        public void ReadRange(int firstLine, int lastLine)
        {
            if (fullFilePath == null)
            {
                return;
            }
            int start = firstLine;
            // Leading lines without records are skipped. If every line in the range has position
            // 0, there is nothing to read.
            while (start <= lastLine && positions[start] == 0L)
            {
                start++;
            }
            if (start > lastLine)
            {
                return;
            }
            // The search starts just past the range and finds the next line that has a record; its
            // position marks where the read stops.
            int end = lastLine + 1;
            while (positions[end] == 0L)
            {
                end++;
            }
            if (start > end)
            {
                throw new Exception(StringTable.GetText632());
            }
            // The extra 6 bytes include the next line's Int16 tag and Int32 line number.
            // readPosInfo reads that header, sees a line past lastLine, and stops. For example,
            // start at 100 and end at 160 gives 66 bytes.
            long length = positions[end] - positions[start] + 6;
            byte[] bytes = new byte[length];
            FileStream fileStream = new FileStream(fullFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            fileStream.Seek(positions[start], SeekOrigin.Begin);
            fileStream.Read(bytes, 0, (int)length);
            fileStream.Close();
            MemoryStream input = new MemoryStream(bytes);
            BinaryReader binaryReader = new BinaryReader(input);
            readPosInfo(binaryReader, firstLine, lastLine);
            binaryReader.Close();
            input.Close();
        }

        /// <summary>
        /// Parses a stream of records, each starting with an Int16 tag. Tag 0 starts a new line
        /// with an Int32 line number. Tags 1 to 4 add the triple [tag, start, length] from two
        /// Int16 values. Tag 5 adds that triple plus two Int32 values, giving five entries.
        /// </summary>
        private void readPosInfo(BinaryReader binaryReader, int firstLine, int lastLine)
        {
            // Entries read before the first tag 0 go into this list, which is never stored, so
            // they are dropped.
            List<int> list = new List<int>();
            int line = -1;
            while (true)
            {
                int tag = binaryReader.ReadInt16();
                switch (tag)
                {
                    case 0:
                        line = binaryReader.ReadInt32();
                        if (line < firstLine)
                        {
                            throw new Exception(StringTable.GetText633());
                        }
                        // This is the normal exit: the header of the line after the range was
                        // included by the extra 6 bytes in ReadRange.
                        if (line > lastLine)
                        {
                            return;
                        }
                        list = new List<int>();
                        positionInfo[line] = list;
                        break;
                    // Start and length are character positions in the line's source text, used
                    // later with Substring.
                    case 1:
                        list.Add(1);
                        list.Add(binaryReader.ReadInt16());
                        list.Add(binaryReader.ReadInt16());
                        break;
                    case 2:
                        list.Add(2);
                        list.Add(binaryReader.ReadInt16());
                        list.Add(binaryReader.ReadInt16());
                        break;
                    case 3:
                        list.Add(3);
                        list.Add(binaryReader.ReadInt16());
                        list.Add(binaryReader.ReadInt16());
                        break;
                    case 4:
                        list.Add(4);
                        list.Add(binaryReader.ReadInt16());
                        list.Add(binaryReader.ReadInt16());
                        break;
                    case 5:
                        list.Add(5);
                        list.Add(binaryReader.ReadInt16());
                        list.Add(binaryReader.ReadInt16());
                        // Each value is stored as two Int16 halves, low half first, and
                        // PackedValue joins them into one int.
                        myIntShortConverter.LowWord = binaryReader.ReadInt16();
                        myIntShortConverter.HighWord = binaryReader.ReadInt16();
                        list.Add(myIntShortConverter.Packed);
                        myIntShortConverter.LowWord = binaryReader.ReadInt16();
                        myIntShortConverter.HighWord = binaryReader.ReadInt16();
                        list.Add(myIntShortConverter.Packed);
                        break;
                }
            }
        }

        /// <summary>
        /// Joins the three numbers with 'W' separators; for example, (3, 12, 40) gives "3W12W40".
        /// </summary>
        private string createJumpLink(int fileBeginning, int sourceNumber, int xReference)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(fileBeginning);
            stringBuilder.Append('W');
            stringBuilder.Append(sourceNumber);
            stringBuilder.Append('W');
            stringBuilder.Append(xReference);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Wraps the line in fixed StringTable text that includes fileBeginning. Segments are
        /// formatted by tag, and Substring throws if a stored start or length falls outside
        /// oldSource.
        /// </summary>
        public string RenderBlock(string oldSource, int line, int fileBeginning)
        {
            StringBuilder stringBuilder = new StringBuilder();
            if (positionInfo == null || positionInfo[line] == null)
            {
                // Blank or null source is replaced by fixed text rather than encoded.
                string text = string.IsNullOrWhiteSpace(oldSource) ? StringTable.GetText193() : WebUtility.HtmlEncode(oldSource);
                stringBuilder.Append(StringTable.GetText634());
                stringBuilder.Append(fileBeginning);
                stringBuilder.Append(StringTable.GetText635());
                stringBuilder.Append(text);
                stringBuilder.AppendLine(StringTable.GetText95());
                return stringBuilder.ToString();
            }
            List<int> list = positionInfo[line];
            stringBuilder.Append(StringTable.GetText634());
            stringBuilder.Append(fileBeginning);
            stringBuilder.Append(StringTable.GetText635());
            for (int i = 0; i < list.Count; i += 3)
            {
                int tag = list[i];
                switch (tag)
                {
                    case 1:
                        {
                            int start = list[i + 1];
                            int length = list[i + 2];
                            stringBuilder.Append(WebUtility.HtmlEncode(oldSource.Substring(start, length)));
                            break;
                        }
                    case 2:
                        {
                            int start = list[i + 1];
                            int length = list[i + 2];
                            stringBuilder.Append(StringTable.GetText636());
                            stringBuilder.Append(WebUtility.HtmlEncode(oldSource.Substring(start, length)));
                            stringBuilder.Append(StringTable.GetText637());
                            break;
                        }
                    case 3:
                        {
                            int start = list[i + 1];
                            int length = list[i + 2];
                            stringBuilder.Append(StringTable.GetText638());
                            stringBuilder.Append(WebUtility.HtmlEncode(oldSource.Substring(start, length)));
                            stringBuilder.Append(StringTable.GetText637());
                            break;
                        }
                    case 4:
                        {
                            int start = list[i + 1];
                            int length = list[i + 2];
                            stringBuilder.Append(StringTable.GetText639());
                            stringBuilder.Append(WebUtility.HtmlEncode(oldSource.Substring(start, length)));
                            stringBuilder.Append(StringTable.GetText637());
                            break;
                        }
                    case 5:
                        {
                            int start = list[i + 1];
                            int length = list[i + 2];
                            int xReference = list[i + 3];
                            int sourceNumber = list[i + 4];
                            stringBuilder.Append(StringTable.GetText640());
                            // The link holds fileBeginning, then list[i + 3], then list[i + 4], in
                            // that order.
                            stringBuilder.Append(createJumpLink(fileBeginning, xReference, sourceNumber));
                            stringBuilder.Append(StringTable.GetText635());
                            stringBuilder.Append(WebUtility.HtmlEncode(oldSource.Substring(start, length)));
                            stringBuilder.Append(StringTable.GetText641());
                            // Tag 5 entries have two extra values. Adding 2 here plus the loop's 3
                            // moves i to the next tag; for example, a tag 5 at i = 3 is followed
                            // by a tag at i = 8.
                            i += 2;
                            break;
                        }
                }
            }
            stringBuilder.AppendLine(StringTable.GetText95());
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Formats the same segments as RenderBlock, but without the outer wrapper and with no jump
        /// link for tag 5 segments.
        /// </summary>
        public string RenderLine(string oldSource, int line)
        {
            if (positionInfo == null || positionInfo[line] == null)
            {
                if (!string.IsNullOrWhiteSpace(oldSource))
                {
                    return WebUtility.HtmlEncode(oldSource);
                }
                return StringTable.GetText193();
            }
            List<int> list = positionInfo[line];
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < list.Count; i += 3)
            {
                int tag = list[i];
                switch (tag)
                {
                    case 1:
                        {
                            int start = list[i + 1];
                            int length = list[i + 2];
                            stringBuilder.Append(WebUtility.HtmlEncode(oldSource.Substring(start, length)));
                            break;
                        }
                    case 2:
                        {
                            int start = list[i + 1];
                            int length = list[i + 2];
                            stringBuilder.Append(StringTable.GetText636());
                            stringBuilder.Append(WebUtility.HtmlEncode(oldSource.Substring(start, length)));
                            stringBuilder.Append(StringTable.GetText637());
                            break;
                        }
                    case 3:
                        {
                            int start = list[i + 1];
                            int length = list[i + 2];
                            stringBuilder.Append(StringTable.GetText638());
                            stringBuilder.Append(WebUtility.HtmlEncode(oldSource.Substring(start, length)));
                            stringBuilder.Append(StringTable.GetText637());
                            break;
                        }
                    case 4:
                        {
                            int start = list[i + 1];
                            int length = list[i + 2];
                            stringBuilder.Append(StringTable.GetText639());
                            stringBuilder.Append(WebUtility.HtmlEncode(oldSource.Substring(start, length)));
                            stringBuilder.Append(StringTable.GetText637());
                            break;
                        }
                    case 5:
                        {
                            int start = list[i + 1];
                            int length = list[i + 2];
                            stringBuilder.Append(StringTable.GetText642());
                            stringBuilder.Append(WebUtility.HtmlEncode(oldSource.Substring(start, length)));
                            stringBuilder.Append(StringTable.GetText637());
                            // Skips the two extra values of tag 5, as in RenderBlock.
                            i += 2;
                            break;
                        }
                }
            }
            return stringBuilder.ToString();
        }
    }
}
