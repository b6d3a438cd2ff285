/*
 * Checks ZipExtractor from the updater assembly, reached through the extern alias updater, which
 * writes the single entry of a zip to DestinationPath. One zip is written by ZipFile straight to
 * disk, another through a stream that cannot seek, and blank paths or a source that is not a zip
 * must throw and leave no output file.
 */
extern alias updater;

using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Xunit;
using ZipExtractor = updater::App.ZipExtractor;

namespace Tests
{
    public class UpdaterTests : TempFolder
    {
        [Fact]
        public void ExtractWritesTheOnlyEntryOfAZip()
        {
            // ZipArchive deflates entries by default, so Extract has to decompress the entry, not
            // copy its bytes.
            byte[] content = Encoding.UTF8.GetBytes(string.Join("\n", Enumerable.Range(0, 2000).Select(i => "line " + i)));
            string zip = PathOf("package.zip");
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            using (Stream entry = archive.CreateEntry("setup.exe").Open())
            {
                entry.Write(content, 0, content.Length);
            }

            ZipExtractor extractor = new ZipExtractor { SourcePath = zip, DestinationPath = PathOf("setup.exe") };
            extractor.Extract();

            Assert.Equal(content, File.ReadAllBytes(PathOf("setup.exe")));
        }

        [Fact]
        public void ExtractReadsTheSizesOfAnEntryWrittenWithADataDescriptor()
        {
            byte[] content = Encoding.UTF8.GetBytes(string.Join("\n", Enumerable.Range(0, 2000).Select(i => "line " + i)));
            UnseekableStream zip = new UnseekableStream();
            // With no seeking, ZipArchive cannot go back to fill the sizes in the local header and
            // writes them in a data descriptor after the data; leaveOpen true keeps zip usable for
            // ToArray.
            using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (Stream entry = archive.CreateEntry("setup.exe").Open())
            {
                entry.Write(content, 0, content.Length);
            }

            File.WriteAllBytes(PathOf("package.zip"), zip.ToArray());
            new ZipExtractor { SourcePath = PathOf("package.zip"), DestinationPath = PathOf("setup.exe") }.Extract();

            Assert.Equal(content, File.ReadAllBytes(PathOf("setup.exe")));
        }

        private class UnseekableStream : MemoryStream
        {
            public override bool CanSeek
            {
                get { return false; }
            }
        }

        [Fact]
        public void ExtractRefusesBlankPathsAndAFileThatIsNotAZip()
        {
            string text = PathOf("notes.txt");
            File.WriteAllText(text, new string('x', 400));
            string output = PathOf("setup.exe");

            // Assert.Throws accepts only the exact type, so ZipExtractor is expected to throw
            // Exception itself, not a subclass.
            Assert.Throws<Exception>(() => new ZipExtractor { SourcePath = " ", DestinationPath = output }.Extract());
            Assert.Throws<Exception>(() => new ZipExtractor { SourcePath = text, DestinationPath = " " }.Extract());
            Assert.Throws<Exception>(() => new ZipExtractor { SourcePath = text, DestinationPath = output }.Extract());
            Assert.False(File.Exists(output));
        }
    }
}
