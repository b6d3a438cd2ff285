using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Text;

namespace App
{
    /// <summary>
    /// Access to the data folder: Settings.DataDirectory holds one folder per project and each
    /// project one folder per version, holding a where-used set. Also asks the licence service.
    /// </summary>
    public class ScriptBridge : NativeLibraryLoader
    {
        /// <summary>
        /// Format number on the first line of a records file written by the current version.
        /// </summary>
        public const long CurrentFormat = 1501;

        private List<MaxStringHolder> projects;
        private string workRoot;
        private string sessionStatus = string.Empty;
        private string sessionError = string.Empty;

        /// <summary>
        /// Sets the root of the work folders under the system temp folder.
        /// </summary>
        public void ReadEnvironment()
        {
            workRoot = Path.Combine(Path.GetTempPath(), StringTable.GetText488());
        }

        private static string DataFolder(params string[] names)
        {
            return Path.Combine(new[] { Program.GetSettings().DataDirectory }.Concat(names).ToArray());
        }

        private static List<string> SubFolders(string folder)
        {
            if (string.IsNullOrWhiteSpace(folder) || !Directory.Exists(folder))
            {
                return new List<string>();
            }

            return Directory.GetDirectories(folder).Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal).ToList();
        }

        /// <summary>
        /// Reads the projects and their versions from the data folder.
        /// </summary>
        public void ReadProjects()
        {
            projects = new List<MaxStringHolder>();
            foreach (string name in SubFolders(Program.GetSettings().DataDirectory))
            {
                MaxStringHolder project = new MaxStringHolder();
                project.Label = name;
                project.Values = SubFolders(DataFolder(name));
                projects.Add(project);
            }
        }

        /// <summary>
        /// Hands over the list that ReadProjects read.
        /// </summary>
        public List<MaxStringHolder> GetProjects()
        {
            return projects;
        }

        public void ClearProjects()
        {
            projects = null;
        }

        /// <summary>
        /// A name is refused when blank or when it is not a valid folder name.
        /// </summary>
        private static string CheckName(string name, string what)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return "The " + what + " name is empty.";
            }

            if (name.IndexOfAny("<>:\"/\\|?*".ToCharArray()) >= 0 || name.Trim('.').Length == 0)
            {
                return "The " + what + " name '" + name + "' is not a valid folder name.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Checks the names of a project and, when given, of its version, then that the folder
        /// exists.
        /// </summary>
        private static string CheckExisting(string what, params string[] names)
        {
            foreach (string name in names)
            {
                string error = CheckName(name, what);
                if (error.Length > 0)
                {
                    return error;
                }
            }

            return Directory.Exists(DataFolder(names)) ? string.Empty : "The " + what + " '" + string.Join(" ", names) + "' does not exist.";
        }

        /// <summary>
        /// Creates the folder of a new project. Returns an empty string or the error to show.
        /// </summary>
        public string CreateProject(string name)
        {
            name = name == null ? null : name.Trim();
            string error = CheckName(name, "project");
            if (error.Length > 0)
            {
                return error;
            }

            string folder = DataFolder(name);
            if (Directory.Exists(folder))
            {
                return "The project '" + name + "' exists already.";
            }

            try
            {
                Directory.CreateDirectory(folder);
            }
            catch (Exception exception)
            {
                return exception.Message;
            }

            return string.Empty;
        }

        private static string DeleteFolder(string folder)
        {
            try
            {
                Directory.Delete(folder, true);
            }
            catch (Exception exception)
            {
                return exception.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Deletes a project with all its versions. Returns an empty string or the error to show.
        /// </summary>
        public string DeleteProject(string label)
        {
            string error = CheckExisting("project", label);
            return error.Length > 0 ? error : DeleteFolder(DataFolder(label));
        }

        /// <summary>
        /// Deletes one version of a project. Returns an empty string or the error to show.
        /// </summary>
        public string DeleteVersion(string label, string version)
        {
            string error = CheckExisting("version", label, version);
            return error.Length > 0 ? error : DeleteFolder(DataFolder(label, version));
        }

        /// <summary>
        /// Creates a new empty work folder and returns its path.
        /// </summary>
        public string CreateWorkFolder(out string error)
        {
            error = string.Empty;
            string folder = Path.Combine(workRoot, Guid.NewGuid().ToString("N"));
            try
            {
                Directory.CreateDirectory(folder);
            }
            catch (Exception exception)
            {
                error = exception.Message;
            }

            return folder;
        }

        /// <summary>
        /// The folder for a new version of a project. Its name is the current time, so that the
        /// string order of the versions is their age order.
        /// </summary>
        public string NewVersionFolder(string label, out string error)
        {
            error = CheckExisting("project", label);
            return error.Length > 0 ? string.Empty : DataFolder(label, DateTime.Now.ToString("yyyyMMdd-HHmmss"));
        }

        /// <summary>
        /// The folder that a re-import of a version goes to: the version name with the current
        /// format number appended.
        /// </summary>
        public string ReimportFolder(string label, string version)
        {
            if (string.IsNullOrWhiteSpace(label) || string.IsNullOrWhiteSpace(version))
            {
                throw new ArgumentException("A project and a version are needed.");
            }

            return DataFolder(label, version + "-" + CurrentFormat);
        }

        /// <summary>
        /// Copies the where-used set from one folder into another, which is created when
        /// missing, and checks that every file arrived whole.
        /// </summary>
        public bool CopyAndVerify(string source, string target, out string error)
        {
            error = string.Empty;
            try
            {
                Directory.CreateDirectory(target);
                string[] names = { StringTable.GetText511(), StringTable.GetText512(), StringTable.GetText513(), StringTable.GetText514(), StringTable.GetText519() };
                foreach (string name in names)
                {
                    string from = Path.Combine(source, name);
                    string to = Path.Combine(target, name);
                    // Only the markup index may be missing.
                    if (name == StringTable.GetText519() && !File.Exists(from))
                    {
                        continue;
                    }

                    File.Copy(from, to, true);
                    if (new FileInfo(from).Length != new FileInfo(to).Length)
                    {
                        error = "The file " + name + " was not copied whole.";
                        return false;
                    }
                }
            }
            catch (Exception exception)
            {
                error = exception.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// The format number on the first line of a records file; 0 when it can't be read.
        /// </summary>
        public long ReadFormat(string path)
        {
            long format;
            string firstLine = File.ReadLines(path).FirstOrDefault();
            return long.TryParse(firstLine, out format) ? format : 0;
        }

        /// <summary>
        /// The records of a records file: everything after the first line, without a trailing
        /// record separator.
        /// </summary>
        public string ReadRecordText(string path)
        {
            string text = File.ReadAllText(path);
            int start = text.IndexOf('\n');
            text = start < 0 ? string.Empty : text.Substring(start + 1);
            while (text.EndsWith(StringTable.GetText616()))
            {
                text = text.Substring(0, text.Length - StringTable.GetText616().Length);
            }

            return text;
        }

        private FileRecord[] LoadRecords(string versionFolder)
        {
            ObjectIndex index = new ObjectIndex();
            index.BasePath = versionFolder + StringTable.GetText36();
            index.LoadRecords(this);
            return index.Records;
        }

        /// <summary>
        /// The versions of a project whose records hold a record with this name and id.
        /// </summary>
        public string FindVersions(string projectFolder, string name, int id)
        {
            List<string> versions = new List<string>();
            foreach (string version in SubFolders(projectFolder))
            {
                string folder = Path.Combine(projectFolder, version);
                if (File.Exists(Path.Combine(folder, StringTable.GetText514())) && LoadRecords(folder).Any(record => record.Name == name && record.Id == id))
                {
                    versions.Add(version);
                }
            }

            return string.Join(StringTable.GetText121(), versions);
        }

        /// <summary>
        /// One block for each record that both versions hold: name, id, path, then the first and
        /// last line of the record in the left and in the right version.
        /// </summary>
        public string ListCommonRecords(string left, string right)
        {
            FileRecord[] rightRecords = LoadRecords(right);
            List<string> blocks = new List<string>();
            foreach (FileRecord record in LoadRecords(left))
            {
                FileRecord other = rightRecords.FirstOrDefault(candidate => candidate.Name == record.Name && candidate.Id == record.Id);
                if (other != null)
                {
                    blocks.Add(string.Join(StringTable.GetText676(), record.Name, record.Id, record.Path, record.StartLine, record.StartLine + record.LineCount, other.StartLine, other.StartLine + other.LineCount));
                }
            }

            return string.Join(StringTable.GetText675(), blocks);
        }

        /// <summary>
        /// Asks the licence service about a key. Returns an empty string or the refusal; a blank
        /// key is refused without asking.
        /// </summary>
        public string Query(string key)
        {
            string status;
            return Ask(key, out status);
        }

        private static string Ask(string key, out string status)
        {
            status = string.Empty;
            if (string.IsNullOrWhiteSpace(key))
            {
                return "No licence key has been entered.";
            }

            string answer;
            bool accepted = LicenseService.Check(key.Trim(), out answer);
            status = accepted ? answer : string.Empty;
            return accepted ? string.Empty : answer;
        }

        /// <summary>
        /// Asks the licence service about the key in the settings and keeps the answer.
        /// </summary>
        public string FetchOnly(out string error)
        {
            sessionError = Ask(Program.GetSettings().License, out sessionStatus);
            return FetchResult(out error);
        }

        /// <summary>
        /// The answer that FetchOnly kept.
        /// </summary>
        public string FetchResult(out string error)
        {
            error = sessionError;
            return sessionStatus;
        }
    }
}
