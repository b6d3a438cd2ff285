/*
 * Configures the diff job for pattern-delimited sections. Each parsed block becomes a
 * PatternDiffBlock, gets the start and end patterns from the program settings, and is run on a
 * WorkerPool. Blocks whose sections match on both sides are then dropped, and each remaining block
 * is written under a framed header that lists its messages. ShowDifferences opens the written
 * temporary files in the configured comparison program and deletes them once it exits, so Run must
 * have created them first.
 */
using System;
using App;
using App.Text;
using System.Linq;
using System.Collections.Generic;

namespace Models
{
    public class AppSettings : DiffJob
    {
        private List<string> startPatterns;
        private List<string> endPatterns;

        /// <summary>
        /// Makes ParseBlocks build PatternDiffBlock instances, which AppendBlockLines relies on
        /// when it casts the block.
        /// </summary>
        protected override DiffBlock CreateBlock()
        {
            return new PatternDiffBlock();
        }

        /// <summary>
        /// CodeCommentStart and CodeCommentEnd are split on '*' and lowercased: the opening patterns
        /// and the closing ones.
        /// </summary>
        private void BuildPatterns()
        {
            string[] _StartSigns = global::App.Program.GetSettings().CodeCommentStart.Split(new char[] { '*' });
            string[] _EndSigns = global::App.Program.GetSettings().CodeCommentEnd.Split(new char[] { '*' });
            IEnumerable<string> _LowerStartSigns = _StartSigns.Select(_StartSign => _StartSign.ToLower());
            IEnumerable<string> _LowerEndSigns = _EndSigns.Select(_EndSign => _EndSign.ToLower());

            // Built once per run; every block gets the same two list instances and reads them from
            // worker threads.
            startPatterns = _LowerStartSigns.ToList();
            endPatterns = _LowerEndSigns.ToList();
        }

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

                    _DataBlock.StartPatterns = startPatterns;
                    _DataBlock.EndPatterns = endPatterns;

                    _Pool.Submit(_DataBlock);
                }
            }
            finally
            {
                // A cancel stops the workers too.
                _Pool.StopAndWait();
            }

            // Runs after StopAndWait, which with the default worker count returns only once the
            // workers have emptied the stack, so every block's Changed is final here.
            Blocks.RemoveAll(_DataBlock => !_DataBlock.Changed);
        }

        public void ShowDifferences()
        {
            base.SetStage(JobStage.Reset);
            base.RunProcess(LeftTempFile, RightTempFile);
            base.DeleteFile(LeftTempFile);
            base.DeleteFile(RightTempFile);
        }

        protected override void AppendBlockLines(List<string> lines, DiffBlock block)
        {
            Dictionary<string, string> _Messages = ((PatternDiffBlock)block).Messages;

            List<string> _Parts = new List<string>();

            string _HeaderDescription = string.Format(StringTable.GetText684(), block.Name, block.Number, block.Label);
            _Parts.Add(string.Empty);
            _Parts.Add(_HeaderDescription);
            _Parts.Add(string.Empty);
            _Parts.Add(StringTable.GetText685());
            _Parts.AddRange(_Messages.Values);
            _Parts.Add(string.Empty);

            // Every part is padded to the longest one so the framed lines line up, and the rule is
            // 8 wider; e.g. a 30-character longest part gives 38 '=' signs.
            int _Length = _Parts.Max(_Part => _Part.Length);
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
