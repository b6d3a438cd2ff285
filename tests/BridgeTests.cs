/*
 * Tests ScriptBridge against a temporary data folder. Each test builds projects, version folders
 * or where-used sets under Folder with WhereUsedSet.Write or plain directory calls, calls the
 * bridge, and checks either the returned strings or the files on disk. Most bridge methods report
 * failure as a non-empty error string and success as an empty one, so the assertions compare
 * against string.Empty. ObjectIndex reads the written sets back through the bridge, which lets
 * record offsets and line ranges be checked against the lines passed to Add.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using App;
using App.Text;
using Models;
using Xunit;

namespace Tests
{
    public class BridgeTests : TempFolder
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a fresh bridge.
        /// </summary>
        private readonly ScriptBridge bridge = new ScriptBridge();

        public BridgeTests()
        {
            // The data directory is the temporary folder, which is why the paths the bridge
            // returns can be compared with PathOf.
            Program.SetSettings(new Settings { DataDirectory = Folder });
            bridge.ReadEnvironment();
        }

        /// <summary>
        /// StringSplitOptions.None keeps empty pieces, so the field counts asserted below include
        /// any empty fields.
        /// </summary>
        private static string[] Split(string text, string separator)
        {
            return text.Split(new[] { separator }, StringSplitOptions.None);
        }

        [Fact]
        public void ReadProjectsListsTheProjectsWithTheirVersions()
        {
            // The versions are created out of order and a loose file sits beside the projects. The
            // assertions need projects sorted by name, versions in ascending order, and the file
            // not listed as a project.
            Directory.CreateDirectory(PathOf("Beta/20260102-100000"));
            Directory.CreateDirectory(PathOf("Alpha/20260301-100000"));
            Directory.CreateDirectory(PathOf("Alpha/20260101-100000"));
            File.WriteAllText(PathOf("compare-X-20260101-100000.txt"), string.Empty);

            bridge.ReadProjects();
            var projects = bridge.GetProjects();

            Assert.Equal(new[] { "Alpha", "Beta" }, projects.Select(project => project.Label));
            Assert.Equal(new[] { "20260101-100000", "20260301-100000" }, projects[0].Values);
            Assert.Equal("20260301-100000", projects[0].GetMaxValue());
            Assert.Single(projects[1].Values);
        }

        [Fact]
        public void ProjectAndVersionFoldersAreCreatedAndDeleted()
        {
            // The name is trimmed, so " Sales " creates the folder Sales. A repeat, a blank name
            // and a name containing '?' each return an error text.
            Assert.Equal(string.Empty, bridge.CreateProject(" Sales "));
            Assert.True(Directory.Exists(PathOf("Sales")));
            Assert.NotEqual(string.Empty, bridge.CreateProject("Sales"));
            Assert.NotEqual(string.Empty, bridge.CreateProject(" "));
            Assert.NotEqual(string.Empty, bridge.CreateProject("Sales?"));

            string error;
            // The returned version path lies directly under the project folder. An unknown project
            // such as Purchase gives an error instead.
            string version = bridge.NewVersionFolder("Sales", out error);
            Assert.Equal(string.Empty, error);
            Assert.Equal(PathOf("Sales"), Path.GetDirectoryName(version));
            bridge.NewVersionFolder("Purchase", out error);
            Assert.NotEqual(string.Empty, error);

            Directory.CreateDirectory(version);
            // A blank version name is refused. Deleting the same version twice fails the second
            // time.
            Assert.NotEqual(string.Empty, bridge.DeleteVersion("Sales", " "));
            Assert.Equal(string.Empty, bridge.DeleteVersion("Sales", Path.GetFileName(version)));
            Assert.False(Directory.Exists(version));
            Assert.NotEqual(string.Empty, bridge.DeleteVersion("Sales", Path.GetFileName(version)));

            Directory.CreateDirectory(version);
            // An empty project name is refused. Deleting Sales succeeds even with a version folder
            // still inside it.
            Assert.NotEqual(string.Empty, bridge.DeleteProject(string.Empty));
            Assert.Equal(string.Empty, bridge.DeleteProject("Sales"));
            Assert.False(Directory.Exists(PathOf("Sales")));
        }

        [Fact]
        public void AnImportGoesThroughAWorkFolderIntoAVersionFolder()
        {
            string error;
            string work = bridge.CreateWorkFolder(out error);
            Assert.Equal(string.Empty, error);
            Assert.Empty(Directory.GetFileSystemEntries(work));
            WhereUsedSet set = new WhereUsedSet();
            set.Add("Table", 18, "Customer", "line 1", "line 2");
            set.Write(work);

            // The target is the version name with "-1501" appended, the same number that
            // ReadFormat returns for a freshly written records file. A blank version name throws
            // instead of returning an error.
            string target = bridge.ReimportFolder("Sales", "20260101-100000");
            Assert.Equal(PathOf("Sales/20260101-100000-1501"), target);
            Assert.Throws<ArgumentException>(() => bridge.ReimportFolder("Sales", " "));

            Assert.True(bridge.CopyAndVerify(work, target, out error));
            // Each of the four files written by set.Write must arrive byte for byte.
            foreach (string name in new[] { StringTable.GetText511(), StringTable.GetText512(), StringTable.GetText513(), StringTable.GetText514() })
            {
                Assert.Equal(File.ReadAllBytes(Path.Combine(work, name)), File.ReadAllBytes(Path.Combine(target, name)));
            }

            // With one of the four files gone, the copy reports failure and gives an error text.
            File.Delete(Path.Combine(work, StringTable.GetText513()));
            Assert.False(bridge.CopyAndVerify(work, PathOf("other"), out error));
            Assert.NotEqual(string.Empty, error);
            Directory.Delete(work, true);
        }

        [Fact]
        public void TheRecordsFileGivesItsFormatAndRecords()
        {
            WhereUsedSet set = new WhereUsedSet();
            set.Add("Table", 18, "Customer", "table 18", "  field 1");
            set.Add("Codeunit", 80, "Sales-Post", "codeunit 80", "  post", "  end").Modified = true;
            set.Write(PathOf("v1"));
            string records = PathOf("v1/" + StringTable.GetText514());

            Assert.Equal(1501, bridge.ReadFormat(records));
            Assert.False(bridge.ReadRecordText(records).EndsWith(StringTable.GetText616()));
            // BasePath is the version folder followed by the separator text from GetText36.
            ObjectIndex index = new ObjectIndex { BasePath = PathOf("v1") + StringTable.GetText36() };
            index.LoadRecords(bridge);
            index.LoadOffsets();

            Assert.Equal(2, index.Records.Length);
            FileRecord post = index.Records[1];
            Assert.Equal(new object[] { "Codeunit", 80, "Sales-Post", true, 2, 2 }, new object[] { post.Name, post.Id, post.Path, post.IsModified, post.StartLine, post.LineCount });
            Assert.False(index.Records[0].IsModified);
            Assert.Equal(new[] { "codeunit 80", "  post", "  end" }, index.ReadLines(post.StartLine, post.StartLine + post.LineCount));

            // A leading number followed by the GetText616 separator becomes the format, here 1400.
            // Text without one gives 0.
            File.WriteAllText(records, "1400" + StringTable.GetText616() + bridge.ReadRecordText(records));
            Assert.Equal(1400, bridge.ReadFormat(records));
            File.WriteAllText(records, "unknown");
            Assert.Equal(0, bridge.ReadFormat(records));
        }

        [Fact]
        public void VersionsOfARecordAndTheBlocksOfTheRecordsTwoVersionsShare()
        {
            string project = PathOf("Sales");
            WhereUsedSet left = new WhereUsedSet();
            left.Add("Table", 18, "Customer", "a", "b");
            left.Add("Codeunit", 80, "Sales-Post", "c");
            left.Write(Path.Combine(project, "v1"));
            WhereUsedSet right = new WhereUsedSet();
            right.Add("Codeunit", 80, "Sales-Post", "x", "c", "d");
            right.Add("Table", 18, "Customer", "a");
            right.Add("Page", 21, "Customer Card", "p");
            right.Write(Path.Combine(project, "v2"));

            // Version names are joined by the GetText121 separator. Page 18 matches nothing
            // because both the name and the id must match.
            Assert.Equal("v1" + StringTable.GetText121() + "v2", bridge.FindVersions(project, "Codeunit", 80));
            Assert.Equal("v2", bridge.FindVersions(project, "Page", 21));
            Assert.Equal(string.Empty, bridge.FindVersions(project, "Page", 18));

            string[] blocks = Split(bridge.ListCommonRecords(Path.Combine(project, "v1"), Path.Combine(project, "v2")), StringTable.GetText675());
            Assert.Equal(2, blocks.Length);
            Assert.Equal(new[] { "Table", "18", "Customer", "0", "1", "3", "3" }, Split(blocks[0], StringTable.GetText676()));
            Assert.Equal(new[] { "Codeunit", "80", "Sales-Post", "2", "2", "0", "2" }, Split(blocks[1], StringTable.GetText676()));
        }

        [Fact]
        public void DetailsAreStoredScrambledAndReadBackAsTheTreeReadsThem()
        {
            WhereUsedSet set = new WhereUsedSet();
            set.Add("Table", 18, "Customer", "table 18");
            Project details = set.Add("Table", 27, "Item", "table 27", "  OnInsert", "  end").Details;
            details.Tags.Add(new Detail { Key = "No.", Size = 20, Value = "Code", Line = 1 });
            details.Sections.Add(new Section { Index = 1, Name = "OnInsert", Line = 2 });
            details.Bundles.Add(new Bundle { Name = "Keys", Details = { new Detail { Key = "No.", Line = 1 } } });
            set.Write(PathOf("v1"));
            ObjectIndex index = new ObjectIndex { BasePath = PathOf("v1") + StringTable.GetText36() };
            index.LoadRecords(bridge);
            FileRecord record = index.Records[1];

            // DetailsOffset and DetailsLength locate the record's details inside the GetText513
            // file.
            byte[] bytes = new byte[record.DetailsLength];
            using (FileStream stream = File.OpenRead(PathOf("v1/" + StringTable.GetText513())))
            {
                stream.Seek(record.DetailsOffset, SeekOrigin.Begin);
                stream.Read(bytes, 0, record.DetailsLength);
            }

            Assert.DoesNotContain("OnInsert", Encoding.UTF8.GetString(bytes));
            // Applying Hashing.ScrambleBytes to the stored bytes yields JSON that the serializer
            // reads back as a Project.
            Project read = (Project)new DataContractJsonSerializer(typeof(Project)).ReadObject(new MemoryStream(Hashing.ScrambleBytes(bytes)));
            Assert.Equal("OnInsert", read.Sections[0].Describe());
            Assert.Equal(2, read.Sections[0].Line);
            // Total gives the bundle's name with its number of details, here "Keys (1)".
            Assert.Equal("Keys (1)", read.Bundles[0].Total());
            Assert.Equal(new object[] { "No.", 20, "Code", 1 }, new object[] { read.Tags[0].Key, read.Tags[0].Size, read.Tags[0].Value, read.Tags[0].Line });
        }
    }
}
