/*
 * Signals that a comparison job stopped on a cancel request; DiffJob.Run catches it and deletes
 * both temporary output files.
 */
using System;

namespace App
{
    [Serializable]
    public class ComparisonCancelledException : Exception
    {
        public ComparisonCancelledException() { }
        public ComparisonCancelledException(string message) : base(message) { }
        public ComparisonCancelledException(string message, Exception innerException) : base(message, innerException) { }
    }
}
