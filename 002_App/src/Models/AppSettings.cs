using System;
using App;
using App.Text;
using System.Linq;
using System.Collections.Generic;

namespace Models
{
    public class AppSettings : DiffJob
    {
        private List<string> leftPatterns;
        private List<string> rightPatterns;

        protected override DiffBlock CreateBlock()
        {
            return new PatternDiffBlock();
        }

        /// <summary>
        /// Settings C and c are split on '*' and lowercased. C holds the opening patterns and c the
        /// closing ones.
        /// </summary>
        private void BuildPatterns()
        {
            string[] _StartSigns1 = global::App.Program.GetSettings().CodeCommentStart.Split(new char[] { '*' });
            string[] _StartSigns2 = global::App.Program.GetSettings().CodeCommentEnd.Split(new char[] { '*' });
            IEnumerable<string> _Signs1 = _StartSigns1.Select(_StartSign => _StartSign.ToLower());
            IEnumerable<string> _Signs2 = _StartSigns2.Select(_StartSign => _StartSign.ToLower());

            leftPatterns = _Signs1.ToList();
            rightPatterns = _Signs2.ToList();
        }

        /// <summary>
        /// StopAndWait returns only after the workers have emptied the stack, so every submitted
        /// block has run before unchanged blocks are removed.
        /// </summary>
        protected override void ProcessBlocks()
        {
            BuildPatterns();

            var _Pool = new WorkerPool();


            _Pool.Start();

            try
            {
                foreach (DiffBlock _DataBlock in Blocks)
                {
                    if (CancelRequested)
                    {
                        throw new ComparisonCancelledException();
                    }

                    _DataBlock.LeftPatterns = leftPatterns;
                    _DataBlock.RightPatterns = rightPatterns;

                    _Pool.Submit(_DataBlock);
                }
            }
            finally
            {
                // A cancel stops the workers too.
                _Pool.StopAndWait();
            }

            Blocks.RemoveAll(_DataBlock => !_DataBlock.Changed);
        }

        /// <summary>
        /// The tool call blocks, so the files are deleted only after it closes.
        /// </summary>
        public void ShowDifferences()
        {
            base.SetStage(JobStage.Reset);
            base.RunProcess(LeftTempFile, RightTempFile);
            base.DeleteFile(LeftTempFile);
            base.DeleteFile(RightTempFile);
        }

        protected override void AppendBlockLines(List<string> lines, DiffBlock block)
        {
            Dictionary<string, string> _Result = ((PatternDiffBlock)block).Messages;

            List<string> _Parts = new List<string>();

            string _HeaderDescription = string.Format(StringTable.GetText684(), block.Name, block.Number, block.Label);
            _Parts.Add(string.Empty);
            _Parts.Add(_HeaderDescription);
            _Parts.Add(string.Empty);
            _Parts.Add(StringTable.GetText685());
            _Parts.AddRange(_Result.Values);
            _Parts.Add(string.Empty);

            // The frame is 8 characters wider than the longest part. Example: longest part 30
            // gives a bar of 38.
            int _Length = _Parts.Max(_Bla => _Bla.Length);
            string _Top = new string('=', _Length + 8);

            lines.Add(_Top);
            foreach (string _Part in _Parts)
            {
                lines.Add((StringTable.GetText686() + _Part.PadRight(_Length) + StringTable.GetText687()));
            }
            lines.Add(_Top);
        }
    }
}
