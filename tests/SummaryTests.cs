/*
 * Writes a small binary markup index by hand and checks how DiffIndex turns a line plus its
 * entries into HTML. RenderBlock wraps the line in a div and makes a jump into a link, while
 * RenderLine returns only the inner markup with the jump as a span. Lines without entries, and an
 * index file that does not exist, give the text HTML-encoded, with a blank line shown as a
 * non-breaking space.
 */
using System;
using System.IO;
using App;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The markup of the summary page, read from the markup index beside the lines.
    /// </summary>
    public class SummaryTests : TempFolder
    {
        private const string Line = "x := Customer.Name;";

        /// <summary>
        /// An index for lines 0 to 3: line 0 has a plain part, a highlighted name, and a field with
        /// a jump to line 65541 of object 7; lines 1 and 2 have no data; line 3 ends the range.
        /// </summary>
        private string WriteIndex()
        {
            string path = PathOf("markup.bin");
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                // The header is written as zeros and rewritten after the table, once the table's
                // position is known.
                writer.Write(0L);
                writer.Write(0L);
                long first = writer.BaseStream.Position;
                writer.Write((short)0);
                writer.Write(0);
                // Each part is a kind, a start and a length in Line: 0+5 "x := ", 5+8 "Customer",
                // 13+1 ".", 14+4 "Name", 18+1 ";"; the kind-5 part adds 5 and 1, read as 5 + 1 ×
                // 65536 = 65541, then object 7 and 0.
                foreach (short[] part in new[] { new short[] { 1, 0, 5 }, new short[] { 2, 5, 8 }, new short[] { 1, 13, 1 }, new short[] { 5, 14, 4, 5, 1, 7, 0 }, new short[] { 1, 18, 1 } })
                {
                    foreach (short value in part)
                    {
                        writer.Write(value);
                    }
                }

                long last = writer.BaseStream.Position;
                writer.Write((short)0);
                writer.Write(3);
                long table = writer.BaseStream.Position;
                foreach (long position in new[] { first, 0, 0, last })
                {
                    writer.Write(position);
                }

                writer.Seek(0, SeekOrigin.Begin);
                writer.Write(table);
                writer.Write(32L);
            }

            return path;
        }

        [Fact]
        public void ALineWithDataRendersItsSpansAndJumpLink()
        {
            DiffIndex index = new DiffIndex(WriteIndex());
            index.ReadRange(0, 2);

            Assert.Equal("<div id=\"L4\">x := <span class=\"k\">Customer</span>.<a href=\"4W65541W7\">Name</a>;</div>" + Environment.NewLine, index.RenderBlock(Line, 0, 4));
            Assert.Equal("x := <span class=\"k\">Customer</span>.<span class=\"r\">Name</span>;", index.RenderLine(Line, 0));
        }

        [Fact]
        public void LinesWithoutDataRenderPlainAndEncoded()
        {
            DiffIndex index = new DiffIndex(WriteIndex());
            index.ReadRange(0, 2);
            DiffIndex missing = new DiffIndex(PathOf("missing.bin"));
            missing.ReadRange(0, 2);

            Assert.StartsWith("<div id=\"L5\">a &lt; b</div>", index.RenderBlock("a < b", 1, 5));
            Assert.StartsWith("<div id=\"L6\">&nbsp;</div>", index.RenderBlock("  ", 2, 6));
            Assert.StartsWith("<div id=\"L0\">x := Customer.Name;</div>", missing.RenderBlock(Line, 0, 0));
            Assert.Equal("a &amp; b", missing.RenderLine("a & b", 0));
        }
    }
}
