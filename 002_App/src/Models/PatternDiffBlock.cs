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
        /// Equality uses Key only, so LinkedList Find and FindLast locate entries by key. Details
        /// are compared separately.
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
                    key += line.Substring(_EndIndex, _Index - _EndIndex).Replace(StringTable.GetText48(), string.Empty);
                    _EndIndex = _StopIndex;
                }
            }

            if (_StartIndex >= 0 && _StopIndex > _StartIndex)
            {
                text = line.Substring(_StartIndex, _StopIndex - _StartIndex);
            }

            return key.Length > 0;
        }

        /// <summary>
        /// Removes and returns the latest open entry with this key, so a closing line pairs with
        /// the most recent matching opening line. Returns null if there is none.
        /// </summary>
        private MatchEntry TakeLastMatch(LinkedList<MatchEntry> entries, string key)
        {
            MatchEntry _Key = new MatchEntry();
            _Key.Key = key;

            LinkedListNode<MatchEntry> _Node = entries.FindLast(_Key);
            if (_Node == null)
            {
                return null;
            }

            _Key = _Node.Value;
            entries.Remove(_Node);

            return _Key;
        }

        /// <summary>
        /// Adds the trimmed lines between each entry's start and end line to its details.
        /// </summary>
        private void FillDetails(LinkedList<MatchEntry> entries, string[] lines)
        {
            foreach (MatchEntry _Key in entries)
            {
                for (int i = _Key.StartLine + 1; i < _Key.EndLine; i++)
                {
                    _Key.Details.Add(lines[i].Trim());
                }
            }
        }

        /// <summary>
        /// Returns the sections opened by a left-pattern line and closed by a right-pattern line
        /// with the same key, ordered by closing line. Sections that are opened but never closed
        /// are dropped.
        /// </summary>
        private LinkedList<MatchEntry> FindEntries(string[] lines)
        {
            LinkedList<MatchEntry> _LinkedList = new LinkedList<MatchEntry>();
            LinkedList<MatchEntry> _OtherLinkedList = new LinkedList<MatchEntry>();

            string _StartSign1 = LeftPatterns.First();
            string _StartSign2 = RightPatterns.First();

            int _Counter = 0;

            foreach (string _Line in lines)
            {
                // Lowercased to match the patterns lowered in BuildPatterns, so matching ignores
                // case.
                string _LowerLine = _Line.ToLower();
                string _Tmp1;
                string _Tmp2;

                // Checking the first pattern is a quick filter before the full match.
                if (_LowerLine.IndexOf(_StartSign1) >= 0)
                {
                    if (MatchPatterns(_LowerLine, LeftPatterns, out _Tmp1, out _Tmp2))
                    {
                        MatchEntry _Key = new MatchEntry();
                        _Key.Key = _Tmp1;
                        _Key.Text = _Tmp2;
                        _Key.StartLine = _Counter;

                        _OtherLinkedList.AddLast(_Key);
                    }
                }

                // Opening is checked first, so a line that matches both with the same key closes
                // itself, with no details.
                if (_LowerLine.IndexOf(_StartSign2) >= 0)
                {
                    if (MatchPatterns(_LowerLine, RightPatterns, out _Tmp1, out _Tmp2))
                    {
                        MatchEntry _Node = TakeLastMatch(_OtherLinkedList, _Tmp1);
                        if (_Node != null)
                        {
                            _Node.EndLine = _Counter;

                            _LinkedList.AddLast(_Node);
                        }
                    }
                }

                _Counter++;
            }

            FillDetails(_LinkedList, lines);

            return _LinkedList;
        }

        /// <summary>
        /// Only left entries are iterated, so sections present only on the right produce no
        /// message. Only the first message per key is kept.
        /// </summary>
        private void CompareEntries()
        {
            foreach (MatchEntry _Key in LeftEntries)
            {
                LinkedListNode<MatchEntry> _Node = RightEntries.Find(_Key);
                if (_Node == null)
                {
                    string _Value = string.Format(StringTable.GetText682(), _Key.Text);
                    if (!Messages.ContainsKey(_Key.Key))
                    {
                        Messages.Add(_Key.Key, _Value);
                    }
                    Changed = true;
                }
                else
                {
                    MatchEntry _Tmp = _Node.Value;
                    if (_Key.HasDifferentDetails(_Tmp))
                    {
                        string _Value = string.Format(StringTable.GetText683(), _Key.Text);
                        if (!Messages.ContainsKey(_Key.Key))
                        {
                            Messages.Add(_Key.Key, _Value);
                        }
                        Changed = true;
                    }
                    else
                    {
                        // Removing an identical match lets a later left entry with the same key
                        // pair with the next right entry.
                        RightEntries.Remove(_Node);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a pool thread. It touches only this block's fields and reads the shared pattern
        /// lists.
        /// </summary>
        public override void Run()
        {
            LeftEntries = FindEntries(LeftLines);
            RightEntries = FindEntries(RightLines);
            CompareEntries();
        }
    }
}
