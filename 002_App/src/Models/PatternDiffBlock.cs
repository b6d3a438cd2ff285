/*
 * Finds sections in a block's left and right lines, then compares them by key. A section opens on
 * a line matching every start pattern and closes on a line matching every end pattern with the
 * same key. A left section with no right counterpart, or whose trimmed inner lines differ, adds
 * one message under its key and sets Changed. Matching ignores case because lines are lowercased
 * and the patterns were lowercased when built, while the compared inner lines keep their case. Run
 * is the entry point and expects LeftLines, RightLines and both pattern lists to be set.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using App;
using App.Text;

namespace Models
{
    public class PatternDiffBlock : DiffBlock
    {
        /// <summary>
        /// Equality looks only at Key, so LinkedList Find and FindLast locate entries by key alone.
        /// </summary>
        public class MatchEntry : IEquatable<MatchEntry>
        {
            public string Key = null;
            public string Text = null;
            public int StartLine;
            public int EndLine;
            public List<string> Details = new List<string>();

            public bool Equals(MatchEntry other)
            {
                return string.Equals(Key, other.Key);
            }

            public override int GetHashCode()
            {
                return Key == null ? 0 : Key.GetHashCode();
            }

            /// <summary>
            /// Compares the inner lines in order; e.g. ["a","b"] against ["a","c"] differs at index
            /// 1, and any count mismatch differs at once.
            /// </summary>
            public bool HasDifferentDetails(MatchEntry other)
            {
                if (Details.Count != other.Details.Count)
                {
                    return true;
                }

                for (int i = 0; i < Details.Count; i++)
                {
                    if (!string.Equals(Details[i], other.Details[i]))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Keyed by section key; only the first message for a key is kept.
        /// </summary>
        public Dictionary<string, string> Messages = new Dictionary<string, string>();

        private LinkedList<MatchEntry> LeftEntries = null;
        private LinkedList<MatchEntry> RightEntries = null;

        /// <summary>
        /// Returns whether the line contains all the patterns in the given order
        /// with text between them; that text becomes the key, the matched span the text.
        /// </summary>
        private bool MatchPatterns(string line, List<string> patterns, out string key, out string text)
        {
            key = string.Empty;
            text = string.Empty;
            int _StartIndex = -1;
            int _EndIndex = -1;
            int _StopIndex = 0;

            foreach (string _Sign in patterns)
            {
                int _Index;

                // Each search starts after the previous match, so patterns must appear in order
                // without overlapping. E.g. patterns ["begin(", ")"] on "  begin( abc )" match at
                // 2 and 13, giving the text "begin( abc )" and the key " abc " with each GetText48
                // removed.
                _Index = line.IndexOf(_Sign, _StopIndex);
                if (_Index < 0)
                {
                    return false;
                }

                _StopIndex = _Index + _Sign.Length;

                if (_StartIndex < 0)
                {
                    _StartIndex = _Index;
                }

                if (_EndIndex < 0)
                {
                    _EndIndex = _StopIndex;
                }
                else
                {
                    // Only the gaps between consecutive patterns form the key; with three patterns
                    // the two gaps are joined.
                    key += line.Substring(_EndIndex, _Index - _EndIndex).Replace(StringTable.GetText48(), string.Empty);
                    _EndIndex = _StopIndex;
                }
            }

            if (_StartIndex >= 0 && _StopIndex > _StartIndex)
            {
                text = line.Substring(_StartIndex, _StopIndex - _StartIndex);
            }

            // With a single pattern no gap exists, so the key stays empty and the line never
            // matches.
            return key.Length > 0;
        }

        /// <summary>
        /// FindLast picks the most recently opened entry with this key, so nested sections with the
        /// same key close innermost first; the entry is removed so it cannot close twice.
        /// </summary>
        private MatchEntry TakeLastMatch(LinkedList<MatchEntry> entries, string key)
        {
            MatchEntry _Entry = new MatchEntry();
            _Entry.Key = key;

            LinkedListNode<MatchEntry> _Node = entries.FindLast(_Entry);
            if (_Node == null)
            {
                return null;
            }

            _Entry = _Node.Value;
            entries.Remove(_Node);

            return _Entry;
        }

        /// <summary>
        /// Adds the trimmed lines between each entry's start and end line to its details.
        /// </summary>
        private void FillDetails(LinkedList<MatchEntry> entries, string[] lines)
        {
            foreach (MatchEntry _Entry in entries)
            {
                // Only lines strictly between the two pattern lines count; a section opened and
                // closed on one line has no details.
                for (int i = _Entry.StartLine + 1; i < _Entry.EndLine; i++)
                {
                    _Entry.Details.Add(lines[i].Trim());
                }
            }
        }

        /// <summary>
        /// Returns the sections opened by a start-pattern line and closed by an end-pattern line
        /// with the same key, ordered by closing line. Sections that are opened but never closed
        /// are dropped.
        /// </summary>
        private LinkedList<MatchEntry> FindEntries(string[] lines)
        {
            LinkedList<MatchEntry> _ClosedEntries = new LinkedList<MatchEntry>();
            LinkedList<MatchEntry> _OpenEntries = new LinkedList<MatchEntry>();

            // Cheap pre-check: MatchPatterns runs only on lines that contain the first pattern.
            string _FirstStartPattern = StartPatterns.First();
            string _FirstEndPattern = EndPatterns.First();

            int _Counter = 0;

            foreach (string _Line in lines)
            {
                string _LowerLine = _Line.ToLower();
                string _Key;
                string _Text;

                if (_LowerLine.IndexOf(_FirstStartPattern) >= 0)
                {
                    if (MatchPatterns(_LowerLine, StartPatterns, out _Key, out _Text))
                    {
                        MatchEntry _Entry = new MatchEntry();
                        _Entry.Key = _Key;
                        _Entry.Text = _Text;
                        _Entry.StartLine = _Counter;

                        _OpenEntries.AddLast(_Entry);
                    }
                }

                // Checked after the start test, so a line matching both can close the entry it
                // just opened.
                if (_LowerLine.IndexOf(_FirstEndPattern) >= 0)
                {
                    if (MatchPatterns(_LowerLine, EndPatterns, out _Key, out _Text))
                    {
                        // An end line with no open entry of the same key is ignored.
                        MatchEntry _Opening = TakeLastMatch(_OpenEntries, _Key);
                        if (_Opening != null)
                        {
                            _Opening.EndLine = _Counter;

                            _ClosedEntries.AddLast(_Opening);
                        }
                    }
                }

                _Counter++;
            }

            FillDetails(_ClosedEntries, lines);

            return _ClosedEntries;
        }

        private void CompareEntries()
        {
            foreach (MatchEntry _Entry in LeftEntries)
            {
                // Find returns the first right entry with the same key. Only an identical pair
                // removes it, so a later left entry with that key compares against the next right
                // one; a differing right entry stays and can be compared again.
                LinkedListNode<MatchEntry> _Node = RightEntries.Find(_Entry);
                if (_Node == null)
                {
                    string _Value = string.Format(StringTable.GetText682(), _Entry.Text);
                    if (!Messages.ContainsKey(_Entry.Key))
                    {
                        Messages.Add(_Entry.Key, _Value);
                    }
                    Changed = true;
                }
                else
                {
                    MatchEntry _Other = _Node.Value;
                    if (_Entry.HasDifferentDetails(_Other))
                    {
                        string _Value = string.Format(StringTable.GetText683(), _Entry.Text);
                        if (!Messages.ContainsKey(_Entry.Key))
                        {
                            Messages.Add(_Entry.Key, _Value);
                        }
                        Changed = true;
                    }
                    else
                    {
                        RightEntries.Remove(_Node);
                    }
                }
            }
        }

        /// <summary>
        /// Called by a worker thread through ICommand; both sides are scanned before comparing, and
        /// the results are Messages and Changed.
        /// </summary>
        public override void Run()
        {
            LeftEntries = FindEntries(LeftLines);
            RightEntries = FindEntries(RightLines);
            CompareEntries();
        }
    }
}
