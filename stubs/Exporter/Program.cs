// Stand-in for the export from the ERP development environment, which can't run here. The main
// program starts it as Exporter.exe -out "folder" (MainForm.RunExtract) and then unpacks
// folder.zip. The stand-in zips the where-used set held in the folder that the environment
// variable VERSION_EXPLORER_EXPORT_FROM names; without the variable it writes nothing, writes a
// message to stderr and exits with 1.
using System;
using System.IO;
using System.IO.Compression;

namespace Exporter
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string source = Environment.GetEnvironmentVariable("VERSION_EXPLORER_EXPORT_FROM");
            int index = Array.IndexOf(args, "-out");
            if (index < 0 || index + 1 >= args.Length)
            {
                Console.Error.WriteLine("Usage: Exporter -out \"folder\"");
                return 1;
            }

            if (string.IsNullOrWhiteSpace(source))
            {
                Console.Error.WriteLine("No where-used set to export: VERSION_EXPLORER_EXPORT_FROM is not set.");
                return 1;
            }

            string archive = args[index + 1] + ".zip";
            try
            {
                File.Delete(archive);
                ZipFile.CreateFromDirectory(source, archive);
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine("The export failed: " + exception.Message);
                return 1;
            }

            Console.WriteLine("Exported " + source + " to " + archive);
            return 0;
        }
    }
}
