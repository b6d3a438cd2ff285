using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using App;
using App.Text;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The two comparisons of the program: all records of two versions by their marked sections,
    /// and one record across two versions in the text comparison tool.
    /// </summary>
    public class CompareTests : TempFolder
    {
        private readonly string project;

        public CompareTests()
        {
            // Markers are lowercased before matching, so their case in the settings does not count.
            Program.SetSettings(new Settings { DataDirectory = Folder, CodeCommentStart = "//Begin*:", CodeCommentEnd = "//end*:" });
            project = PathOf("Sales");
            WhereUsedSet left = new WhereUsedSet();
            left.Add("Codeunit", 80, "Sales-Post", "codeunit 80", "//BEGIN Check:", "  check;", "//END Check:", "end");
            left.Add("Codeunit", 90, "Purch-Post", "codeunit 90", "//begin Post Lines:", "  post(1);", "//end Post Lines:");
            left.Add("Table", 18, "Customer", "table 18", "//begin Fields:", "  name;", "//end Fields:", "//begin Open:", "  never closed");
            left.Write(Path.Combine(project, "v1"));
            WhereUsedSet right = new WhereUsedSet();
            right.Add("Codeunit", 80, "Sales-Post", "codeunit 80", "end");
            right.Add("Codeunit", 90, "Purch-Post", "codeunit 90", "//begin Post Lines:", "  post(2);", "  post(3);", "//end Post Lines:");
            right.Add("Table", 18, "Customer", "table 18", "//BEGIN FIELDS:", "  name;", "//END fields:");
            right.Write(Path.Combine(project, "v2"));
        }

        /// <summary>
        /// Sets the job up as MainForm.StartCompare does.
        /// </summary>
        private Models.AppSettings CreateJob()
        {
            Models.AppSettings job = new Models.AppSettings();
            job.SetOutputPrefix(project + StringTable.GetText36());
            job.SetLeftSource("v1");
            job.SetRightSource("v2");
            job.SetSourceText(new ScriptBridge().ListCommonRecords(Path.Combine(project, "v1"), Path.Combine(project, "v2")));
            return job;
        }

        private string[] WorkFiles()
        {
            return Directory.GetFiles(Folder, StringTable.GetText15()).OrderBy(path => path.EndsWith("-v2.txt")).ToArray();
        }

        [Fact]
        public void RunWritesAlignedWorkFilesWithAHeaderForEachChangedRecord()
        {
            Models.AppSettings job = CreateJob();
            job.Run();

            Assert.Equal(2, job.GetBlockCount());
            string[] files = WorkFiles();
            Assert.Equal(2, files.Length);
            string[] left = File.ReadAllLines(files[0]);
            string[] right = File.ReadAllLines(files[1]);
            Assert.Equal(left.Length, right.Length);
            for (int i = 0; i < left.Length; i++)
            {
                if (left[i].StartsWith("==="))
                {
                    Assert.Equal(left[i], right[i]);
                }
            }

            Assert.Contains(left, line => line.StartsWith("=== Codeunit 80 Sales-Post "));
            Assert.Contains(left, line => line.StartsWith("=== Section //begin check: is missing. "));
            Assert.Contains(left, line => line.StartsWith("=== Codeunit 90 Purch-Post "));
            Assert.Contains(left, line => line.StartsWith("=== Section //begin post lines: differs. "));
            Assert.DoesNotContain(left, line => line.Contains("Customer") || line.Contains("open"));
            Assert.Contains("  check;", left);
            Assert.DoesNotContain("  check;", right);
            Assert.Contains("  post(3);", right);
        }

        [Fact]
        public void ACancelledRunDeletesItsWorkFiles()
        {
            Models.AppSettings job = CreateJob();
            job.CancelRequested = true;
            job.Run();

            Assert.Empty(WorkFiles());
        }

        /// <summary>
        /// Runs the program's window loop until the work files are gone, and a little longer for
        /// completions still on their way.
        /// </summary>
        private void WaitForWorkFiles()
        {
            Stopwatch watch = Stopwatch.StartNew();
            while ((WorkFiles().Length > 0 && watch.ElapsedMilliseconds < 20000) || watch.ElapsedMilliseconds < 300)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void OneRecordIsExportedFromBothVersionsAndShownInTheTool()
        {
            string tool = PathOf("tool.sh");
            // The program joins the paths of the work files with a backslash, which MONO_IOMAP
            // maps for the program but not for the tool.
            File.WriteAllText(tool, "#!/bin/sh\necho run >> \"" + PathOf("runs.txt") + "\"\n"
                + "cp \"$(printf %s \"$1\" | tr '\\\\' /)\" \"" + PathOf("left.txt") + "\"\n"
                + "cp \"$(printf %s \"$2\" | tr '\\\\' /)\" \"" + PathOf("right.txt") + "\"\n");
            Process.Start("chmod", "+x \"" + tool + "\"").WaitForExit();
            Program.GetSettings().TextComparisonPath = tool;
            // The workers report back on the thread that started them, as on the program's window.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            ComparisonPanel panel = new ComparisonPanel
            {
                SelectedRecord = new FileRecord { Name = "Codeunit", Id = 90 },
                Bridge = new ScriptBridge(),
                ProjectFolder = project + StringTable.GetText36(),
                LeftFolder = "v1",
                RightFolder = "v2"
            };

            panel.StartComparison();
            WaitForWorkFiles();

            Assert.Equal(new[] { "codeunit 90", "//begin Post Lines:", "  post(1);", "//end Post Lines:" }, File.ReadAllLines(PathOf("left.txt")));
            Assert.Equal(new[] { "codeunit 90", "//begin Post Lines:", "  post(2);", "  post(3);", "//end Post Lines:" }, File.ReadAllLines(PathOf("right.txt")));
            Assert.Empty(WorkFiles());

            // The same panel compares again once both records are written, and only once.
            File.Delete(PathOf("right.txt"));
            panel.StartComparison();
            WaitForWorkFiles();
            Assert.Equal(2, File.ReadAllLines(PathOf("runs.txt")).Length);
            Assert.Equal(5, File.ReadAllLines(PathOf("right.txt")).Length);

            // A version that can't be read starts no comparison and leaves no work files.
            panel.RightFolder = "v9";
            panel.StartComparison();
            WaitForWorkFiles();
            Assert.Equal(2, File.ReadAllLines(PathOf("runs.txt")).Length);
            Assert.Empty(WorkFiles());
        }
    }
}
