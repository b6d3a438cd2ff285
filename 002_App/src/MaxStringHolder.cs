/*
 * Pairs a label with a list of strings. GetMaxValue returns the greatest string by the default
 * string comparer, or an empty string when the list is empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace App
{
    public class MaxStringHolder
    {
        public string Label;
        public List<string> Values;

        public MaxStringHolder()
        {
            Label = string.Empty;
            Values = new List<string>();
        }

        public string GetMaxValue()
        {
            if (Values.Count == 0)
            {
                return string.Empty;
            }

            // Enumerable.Max skips null entries; if every entry is null, it returns null.
            return Values.Max();
        }
    }
}
