/*
 * Exports one record from two source folders in parallel into two new files, then passes both
 * files to the comparison. StartComparison resets the shared completion count and error flag,
 * creates the two output files, and starts two BackgroundWorkers. Each worker runs workerDoWork,
 * which calls exportSelectedRecord with its own folder and output path. workerCompleted runs once
 * per worker; on the second completion it runs the comparison if neither export failed, then
 * deletes both files. SelectedRecord, Bridge, ProjectFolder, LeftFolder and RightFolder must be
 * set before StartComparison is called.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using App.Text;
using Models;

namespace App
{
    public class ComparisonPanel : WorkFileBase
    {
        private FileRecord selectedRecord;
        private ScriptBridge bridge;
        private string projectFolder;
        private string leftFolder;
        private string rightFolder;
        private string leftOutputFile;
        private string rightOutputFile;
        /// <summary>
        /// Number of export workers that have completed, from 0 to 2 within one comparison.
        /// </summary>
        private volatile int numThreadsFinished;
        /// <summary>
        /// Set when any worker reports an error; because it is combined with |=, a later success
        /// cannot clear it.
        /// </summary>
        private volatile bool exportFailed;

        public FileRecord SelectedRecord
        {
            get { return selectedRecord; }
            set { selectedRecord = value; }
        }

        public ScriptBridge Bridge
        {
            get { return bridge; }
            set { bridge = value; }
        }

        public string ProjectFolder
        {
            get { return projectFolder; }
            set { projectFolder = value; }
        }

        public string LeftFolder
        {
            get { return leftFolder; }
            set { leftFolder = value; }
        }

        public string RightFolder
        {
            get { return rightFolder; }
            set { rightFolder = value; }
        }

        private void exportSelectedRecord(string outputPath, string sourceFolder)
        {
            ObjectIndex objectIndex = new ObjectIndex();
            // The parts are joined without a separator, so ProjectFolder and sourceFolder must
            // already carry any path separators needed between them.
            objectIndex.BasePath = ProjectFolder + sourceFolder + StringTable.GetText36();
            objectIndex.LoadOffsets();
            objectIndex.LoadRecords(Bridge);
            // A record matches only if both Name and Id are equal; the first match is used. With
            // no match nothing is written, and the output file is left as CreateUniqueFile made
            // it.
            FileRecord record = objectIndex.Records.Where((FileRecord candidate) => (candidate.Name == SelectedRecord.Name && candidate.Id == SelectedRecord.Id)).FirstOrDefault();
            if (record != null)
            {
                // The range passed is StartLine to StartLine + LineCount; ReadLines reads the
                // bytes from the offset of the first line up to the offset after the last.
                string[] contents = objectIndex.ReadLines(record.StartLine, record.StartLine + record.LineCount);
                // Encoding.Default is the system's ANSI code page, so the written bytes depend on
                // the machine's settings.
                File.WriteAllLines(outputPath, contents, Encoding.Default);
            }
        }

        private void workerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            numThreadsFinished++;
            exportFailed |= e.Error != null;
            // Only the second completion starts the comparison, and only when both exports
            // succeeded; StartComparison resets both, so each call compares once.
            if (numThreadsFinished > 1)
            {
                if (!exportFailed)
                {
                    RunProcess(leftOutputFile, rightOutputFile);
                }

                // Both files are deleted on the second completion whether or not the comparison
                // ran.
                DeleteFile(leftOutputFile);
                DeleteFile(rightOutputFile);
            }
        }

        private void workerDoWork(object sender, DoWorkEventArgs e)
        {
            // Each worker gets its own WorkerArgument, so the two exports share no path or folder
            // values.
            WorkerArgument workerArgument = e.Argument as WorkerArgument;
            exportSelectedRecord(workerArgument.OutputPath, workerArgument.SourceFolder);
        }

        public void StartComparison()
        {
            // These must be reset before either worker starts, or a count left from a previous
            // comparison would trigger the comparison too early.
            numThreadsFinished = 0;
            exportFailed = false;
            DeleteOldFiles();
            // Both output paths are assigned before any worker starts, so workerCompleted always
            // finds both set.
            leftOutputFile = CreateUniqueFile(LeftFolder);
            rightOutputFile = CreateUniqueFile(RightFolder);
            BackgroundWorker backgroundWorker = new BackgroundWorker
            {
                WorkerReportsProgress = false,
                WorkerSupportsCancellation = false
            };
            backgroundWorker.DoWork += workerDoWork;
            backgroundWorker.RunWorkerCompleted += workerCompleted;
            WorkerArgument workerArgument = new WorkerArgument();
            workerArgument.OutputPath = leftOutputFile;
            workerArgument.SourceFolder = LeftFolder;
            backgroundWorker.RunWorkerAsync(workerArgument);
            BackgroundWorker backgroundWorker2 = new BackgroundWorker
            {
                WorkerReportsProgress = false,
                WorkerSupportsCancellation = false
            };
            backgroundWorker2.DoWork += workerDoWork;
            backgroundWorker2.RunWorkerCompleted += workerCompleted;
            WorkerArgument workerArgument2 = new WorkerArgument();
            workerArgument2.OutputPath = rightOutputFile;
            workerArgument2.SourceFolder = RightFolder;
            backgroundWorker2.RunWorkerAsync(workerArgument2);
        }

        /// <summary>
        /// Carries a worker's output path and source folder through RunWorkerAsync into
        /// DoWorkEventArgs.Argument.
        /// </summary>
        private class WorkerArgument
        {
            public string OutputPath;
            public string SourceFolder;
        }
    }
}
