/*
 * Runs a two-sided comparison job through temporary files. DiffJob.Run deletes stale data files,
 * reserves one temporary file per side, and parses block descriptors from the source text. It then
 * loads each block's left and right line ranges, lets the subclass process the blocks, and writes
 * both files so matching blocks sit at the same line offsets. WorkFileBase supplies file naming,
 * cleanup and external-process helpers, and DiffBlock carries one block's data from step to step.
 * A cancel request is checked between blocks and ends the job by deleting the temporary files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using App.Text;

namespace App
{
    public class WorkFileBase
    {
        /// <summary>
        /// Greedy conversion: each value is subtracted as often as it fits, largest first, and each
        /// subtractive pair is tried once; e.g. 1994 takes 1000, then 900, 90 and 4. Values outside
        /// 1 to 4999 give GetText1.
        /// </summary>
        protected string ToRoman(int number)
        {
            if (number < 1 || number >= 5000)
            {
                return StringTable.GetText1();
            }

            string _Out = StringTable.GetText1();
            // Repeats at most four times because the range check caps the number at 4999.
            while (number >= 1000)
            {
                number -= 1000;
                _Out += StringTable.GetText2();
            }

            if (number >= 900)
            {
                number -= 900;
                _Out += StringTable.GetText3();
            }

            while (number >= 500)
            {
                number -= 500;
                _Out += StringTable.GetText4();
            }

            if (number >= 400)
            {
                number -= 400;
                _Out += StringTable.GetText5();
            }

            while (number >= 100)
            {
                number -= 100;
                _Out += StringTable.GetText6();
            }

            if (number >= 90)
            {
                number -= 90;
                _Out += StringTable.GetText7();
            }

            while (number >= 50)
            {
                number -= 50;
                _Out += StringTable.GetText8();
            }

            if (number >= 40)
            {
                number -= 40;
                _Out += StringTable.GetText9();
            }

            while (number >= 10)
            {
                number -= 10;
                _Out += StringTable.GetText10();
            }

            if (number >= 9)
            {
                number -= 9;
                _Out += StringTable.GetText11();
            }

            while (number >= 5)
            {
                number -= 5;
                _Out += StringTable.GetText12();
            }

            if (number >= 4)
            {
                number -= 4;
                _Out += StringTable.GetText13();
            }

            while (number >= 1)
            {
                number--;
                _Out += StringTable.GetText14();
            }

            return _Out;
        }

        protected void DeleteFile(string path)
        {
            // Swallows every exception so cleanup never interrupts the caller.
            try
            {
                File.Delete(path);
            }
            catch
            {
            }
        }

        protected void DeleteOldFiles()
        {
            DirectoryInfo _DirectoryInfo = new DirectoryInfo(Program.GetSettings().DataDirectory);
            FileInfo[] _FileInfos = _DirectoryInfo.GetFiles(StringTable.GetText15());
            foreach (FileInfo _FileInfo in _FileInfos)
            {
                DateTime _FileDateTime = _FileInfo.CreationTime;
                DateTime _Now = DateTime.Now;

                // Deletes files whose creation time is more than two days away in either
                // direction; e.g. one created three days ago goes, one from yesterday stays.
                if (_FileDateTime > _Now.AddDays(2.0) || _FileDateTime < _Now.AddDays(-2.0))
                {
                    this.DeleteFile(_FileInfo.FullName);
                }
            }
        }

        /// <summary>
        /// Builds a name from the data directory, a random roman numeral and the given name, and
        /// creates the file empty to reserve it. Up to 51 attempts are made because the counter is
        /// checked after each one; if all fail it throws.
        /// </summary>
        protected string CreateUniqueFile(string name)
        {
            string _TempFilename = string.Empty;
            // Seeded from a fresh GUID's hash rather than left to the default seed, so calls in
            // quick succession get independent seeds.
            Random _Random = new Random(Guid.NewGuid().GetHashCode());
            int _Counter = 0;

            do
            {
                _Counter++;
                // Next(5000) can return 0, which ToRoman maps to its out-of-range result.
                string s = this.ToRoman(_Random.Next(5000));
                _TempFilename = Program.GetSettings().DataDirectory + StringTable.GetText16() + s + StringTable.GetText17() + name + StringTable.GetText18();
                if (File.Exists(_TempFilename))
                {
                    _TempFilename = string.Empty;
                    // In a do-while, continue jumps to the loop condition, so this attempt is
                    // still counted.
                    continue;
                }
                try
                {
                    File.Create(_TempFilename).Close();
                }
                catch
                {
                    _TempFilename = string.Empty;
                }
            } while (string.IsNullOrWhiteSpace(_TempFilename) && _Counter <= 50);

            if (string.IsNullOrWhiteSpace(_TempFilename))
            {
                throw new Exception(StringTable.GetText19());
            }

            return _TempFilename;
        }

        /// <summary>
        /// Starts the configured comparison program with both paths in the argument string,
        /// GetText20 at each end and GetText21 between, and blocks until it exits.
        /// </summary>
        protected void RunProcess(string leftFile, string rightFile)
        {
            System.Diagnostics.Process _Process = new System.Diagnostics.Process();
            _Process.StartInfo.FileName = Program.GetSettings().TextComparisonPath;
            _Process.StartInfo.Arguments = StringTable.GetText20() + leftFile + StringTable.GetText21() + rightFile + StringTable.GetText20();
            _Process.Start();
            _Process.WaitForExit();
            _Process.Dispose();
        }
    }

    public abstract class DiffJob : WorkFileBase
    {
        public enum JobStage
        {
            Start = 0,
            Loaded = 1,
            Diffed = 2,
            Written = 3,
            Reset = 4
        }

        private JobStage stage;
        private string outputPrefix;
        private string leftSource;
        private string rightSource;
        private string sourceText;

        /// <summary>
        /// Set from another thread; checked once per block while loading, processing and writing,
        /// not inside a block's own work.
        /// </summary>
        public volatile bool CancelRequested = false;

        protected string LeftTempFile;
        protected string RightTempFile;
        /// <summary>
        /// Null until ParseBlocks runs, so GetBlockCount needs Run first.
        /// </summary>
        protected List<DiffBlock> Blocks;

        protected abstract void ProcessBlocks();
        protected abstract void AppendBlockLines(List<string> lines, DiffBlock block);

        public JobStage GetStage()
        {
            return stage;
        }

        public void SetStage(JobStage value)
        {
            stage = value;
        }

        public int GetBlockCount()
        {
            return Blocks.Count;
        }

        public string GetOutputPrefix()
        {
            return outputPrefix;
        }

        public void SetOutputPrefix(string value)
        {
            outputPrefix = value;
        }

        public string GetLeftSource()
        {
            return leftSource;
        }

        public void SetLeftSource(string value)
        {
            leftSource = value;
        }

        public string GetRightSource()
        {
            return rightSource;
        }

        public void SetRightSource(string value)
        {
            rightSource = value;
        }

        public string GetSourceText()
        {
            return sourceText;
        }

        public void SetSourceText(string value)
        {
            sourceText = value;
        }

        /// <summary>
        /// Factory hook so subclasses choose the block type that ParseBlocks creates.
        /// </summary>
        protected virtual DiffBlock CreateBlock()
        {
            return new DiffBlock();
        }

        /// <summary>
        /// Records are split on GetText675, with empty records dropped. Fields are split on
        /// GetText676 in this order: name, number, label, left start, left end, right start,
        /// right end. Fewer fields or non-numeric values throw.
        /// </summary>
        private void ParseBlocks()
        {
            Blocks = new List<DiffBlock>();

            string[] _BlockSeparator = new string[] { StringTable.GetText675() };
            string[] _FieldSeparator = new string[] { StringTable.GetText676() };
            string[] _BlockTexts = GetSourceText().Split(_BlockSeparator, StringSplitOptions.RemoveEmptyEntries);

            foreach (string _BlockText in _BlockTexts)
            {

                // Fields past the seventh are ignored, and text fields are kept as they are.
                string[] _Fields = _BlockText.Split(_FieldSeparator, StringSplitOptions.None);
                DiffBlock _DataBlock = this.CreateBlock();
                _DataBlock.Name = _Fields[0];
                _DataBlock.Number = int.Parse(_Fields[1]);
                _DataBlock.Label = _Fields[2];
                _DataBlock.LeftStart = int.Parse(_Fields[3]);
                _DataBlock.LeftEnd = int.Parse(_Fields[4]);
                _DataBlock.RightStart = int.Parse(_Fields[5]);
                _DataBlock.RightEnd = int.Parse(_Fields[6]);
                _DataBlock.Changed = false;
                Blocks.Add(_DataBlock);
            }
        }

        private void LoadLines(string source, bool isLeft)
        {
            // Offsets are loaded once per side before any block reads its range from the index.
            ObjectIndex _Index = new ObjectIndex();
            _Index.BasePath = GetOutputPrefix() + source + StringTable.GetText36();
            _Index.LoadOffsets();

            foreach (DiffBlock _DataBlock in Blocks)
            {
                if (CancelRequested)
                {
                    throw new ComparisonCancelledException();
                }

                if (isLeft)
                {
                    _DataBlock.LeftLines = _Index.ReadLines(_DataBlock.LeftStart, _DataBlock.LeftEnd);
                }
                else
                {
                    _DataBlock.RightLines = _Index.ReadLines(_DataBlock.RightStart, _DataBlock.RightEnd);
                }
            }
        }

        /// <summary>
        /// Each block is written as its header, this side's lines, then blank lines. The shorter
        /// side gets the length difference as extra blanks, so both files keep every block at the
        /// same line offset. E.g. left 10 lines, right 7: the left file adds 1 blank and the right
        /// file 4.
        /// </summary>
        private void WriteFile(string path, bool isLeft)
        {
            List<string> _Lines = new List<string>();

            foreach (DiffBlock _DataBlock in Blocks)
            {
                if (CancelRequested)
                {
                    throw new ComparisonCancelledException();
                }

                this.AppendBlockLines(_Lines, _DataBlock);
                _Lines.AddRange(isLeft ? _DataBlock.LeftLines : _DataBlock.RightLines);

                int l1 = _DataBlock.LeftLines.Length;
                int l2 = _DataBlock.RightLines.Length;
                int _Difference = 0;

                if (isLeft)
                {
                    _Difference = l2 > l1 ? l2 - l1 : 0;
                }
                else
                {
                    _Difference = l1 > l2 ? l1 - l2 : 0;
                }

                // The loop runs _Difference + 1 times, so at least one blank line separates
                // consecutive blocks.
                for (int i = 0; i <= _Difference; i++)
                {
                    _Lines.Add(string.Empty);
                }
            }

            File.WriteAllLines(path, _Lines);
        }

        public void Run()
        {
            base.DeleteOldFiles();

            LeftTempFile = CreateUniqueFile(this.GetLeftSource());
            RightTempFile = CreateUniqueFile(this.GetRightSource());
            try
            {
                // Each stage is set just before its step starts.
                this.SetStage(JobStage.Start);
                this.ParseBlocks();

                this.SetStage(JobStage.Loaded);
                this.LoadLines(this.GetLeftSource(), true);
                this.LoadLines(this.GetRightSource(), false);

                this.SetStage(JobStage.Diffed);
                this.ProcessBlocks();

                this.SetStage(JobStage.Written);
                this.WriteFile(LeftTempFile, true);
                this.WriteFile(RightTempFile, false);
            }
            catch (ComparisonCancelledException)
            {
                // On cancel, both temporary files are removed and Run returns normally; other
                // exceptions propagate.
                base.DeleteFile(LeftTempFile);
                base.DeleteFile(RightTempFile);
            }
        }
    }

    /// <summary>
    /// One block of the comparison: its descriptor fields, the line ranges loaded for each side,
    /// and the patterns and Changed flag used by subclasses. The base Run does nothing.
    /// </summary>
    public class DiffBlock : ICommand
    {
        public string Name;
        public int Number;
        public string Label;
        public int LeftStart;
        public int LeftEnd;
        public int RightStart;
        public int RightEnd;
        public string[] LeftLines;
        public string[] RightLines;
        /// <summary>
        /// Reset to false by ParseBlocks and set by the block's Run when it finds a difference.
        /// </summary>
        public bool Changed;
        public List<string> StartPatterns;
        public List<string> EndPatterns;

        public virtual void Run()
        {
        }
    }
}
