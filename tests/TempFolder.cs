using System;
using System.IO;
using Xunit;

// The program keeps its settings in one static place, so the tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Gives each test a new empty folder under the system temp folder and deletes it afterwards.
    /// </summary>
    public abstract class TempFolder : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N"));

        protected TempFolder()
        {
            Directory.CreateDirectory(Folder);
        }

        protected string PathOf(string name)
        {
            return Path.Combine(Folder, name);
        }

        public virtual void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }
}
