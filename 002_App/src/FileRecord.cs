/*
 * Holds one record parsed by ObjectIndex.LoadRecords; StartLine and LineCount locate its text
 * lines.
 */
namespace App
{
    public class FileRecord
    {
        public string Name;
        public int Id;
        public string Path;
        public long DetailsOffset;
        public int DetailsLength;
        public bool IsModified;
        public int StartLine;
        public int LineCount;

        public FileRecord()
        {
        }
    }
}
