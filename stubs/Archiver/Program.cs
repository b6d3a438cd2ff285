// Replacement for the archive tool that the main program starts beside its executable
// (MainForm.RunArchive and RunArchiveWithOption). It unpacks the zip named first into the folder
// named after -out:
//   Archiver.exe "archive.zip" -out "folder"
//   Archiver.exe "archive.zip" -project "name" -out "folder"
// The project option names the project the archive belongs to. On failure it writes a message to
// stderr and exits with 1.
using System;
using System.IO;
using System.IO.Compression;

namespace Archiver
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string archive = null;
            string folder = null;
            string project = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-out" && i + 1 < args.Length)
                {
                    folder = args[++i];
                }
                else if (args[i] == "-project" && i + 1 < args.Length)
                {
                    project = args[++i];
                }
                else if (archive == null)
                {
                    archive = args[i];
                }
            }

            if (string.IsNullOrWhiteSpace(archive) || string.IsNullOrWhiteSpace(folder))
            {
                Console.Error.WriteLine("Usage: Archiver \"archive.zip\" [-project \"name\"] -out \"folder\"");
                return 1;
            }

            try
            {
                using (ZipArchive zip = ZipFile.OpenRead(archive))
                {
                    Directory.CreateDirectory(folder);
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        string path = Path.Combine(folder, entry.FullName);
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        if (entry.Name.Length > 0)
                        {
                            entry.ExtractToFile(path, true);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine("The archive " + archive + " could not be unpacked: " + exception.Message);
                return 1;
            }

            Console.WriteLine("Unpacked " + archive + (project == null ? string.Empty : " of project " + project) + " into " + folder);
            return 0;
        }
    }
}
