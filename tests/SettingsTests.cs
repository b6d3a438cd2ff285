/*
 * Exercises Settings against the real settings file in the user's Personal folder, not a temp
 * copy. The constructor keeps that file's bytes, each test saves and loads through Settings, and
 * Dispose puts the bytes back or deletes a file the test created. Load is expected to reset
 * out-of-range values, fall back to defaults on unreadable XML, and keep defaults for elements a
 * file lacks.
 */
using System;
using System.Drawing;
using System.IO;
using App;
using App.Text;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The settings file lives in the user's documents folder; the tests put back what was there.
    /// </summary>
    public class SettingsTests : TempFolder
    {
        /// <summary>
        /// The tests write this path directly and expect Settings.Load to read it, so it must match
        /// where Settings keeps its file.
        /// </summary>
        private readonly string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), StringTable.GetText488(), StringTable.GetText629());
        private readonly byte[] saved;

        public SettingsTests()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // A null here records that no file existed, so Dispose deletes instead of restoring.
            saved = File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        public override void Dispose()
        {
            if (saved == null)
            {
                File.Delete(file);
            }
            else
            {
                File.WriteAllBytes(file, saved);
            }

            base.Dispose();
        }

        [Fact]
        public void SavedValuesAreLoadedBack()
        {
            File.WriteAllText(PathOf("diff"), string.Empty);
            Settings settings = new Settings
            {
                DataDirectory = Folder, TextComparisonPath = PathOf("diff"), FontName = "Courier New", FontPoints = 11,
                CodeCommentStart = "//begin*:", CodeCommentEnd = "//end*:", NewUserBox = 2, CheckUpdates = false,
                License = "KEY", WindowPosition = new Rectangle(10, 20, 600, 500), WindowTreePercent = 0.4
            };
            settings.Save();

            Settings loaded = Settings.Load();
            Assert.Equal(new object[] { Folder, PathOf("diff"), "Courier New", 11, "//begin*:", "//end*:", 2, false, "KEY", new Rectangle(10, 20, 600, 500), 0.4 },
                new object[] { loaded.DataDirectory, loaded.TextComparisonPath, loaded.FontName, loaded.FontPoints, loaded.CodeCommentStart, loaded.CodeCommentEnd,
                    loaded.NewUserBox, loaded.CheckUpdates, loaded.License, loaded.WindowPosition, loaded.WindowTreePercent });
        }

        [Fact]
        public void BadValuesAreRepairedAndADamagedFileGivesDefaults()
        {
            // Every value is invalid: a folder and a program that do not exist, a blank font name,
            // zero points and NewUserBox 3; Load is expected to give empty paths, the default
            // font, 9 points and 0.
            new Settings { DataDirectory = PathOf("gone"), TextComparisonPath = PathOf("gone.exe"), FontName = " ", FontPoints = 0, NewUserBox = 3 }.Save();
            Settings loaded = Settings.Load();
            Assert.Equal(new object[] { string.Empty, string.Empty, StringTable.GetText29(), 9, 0 },
                new object[] { loaded.DataDirectory, loaded.TextComparisonPath, loaded.FontName, loaded.FontPoints, loaded.NewUserBox });

            // A negative NewUserBox is reset as well, so both sides of the accepted values are
            // checked.
            new Settings { NewUserBox = -1 }.Save();
            Assert.Equal(0, Settings.Load().NewUserBox);

            // The XML breaks off inside a tag, so even the 12 points in the fragment are expected
            // to be lost and every value to keep its default.
            File.WriteAllText(file, "<Settings><FontPoints>12</FontPo");
            loaded = Settings.Load();
            Assert.Equal(new object[] { 9, true, string.Empty }, new object[] { loaded.FontPoints, loaded.CheckUpdates, loaded.DataDirectory });

            // A file from before these values were stored keeps their defaults.
            File.WriteAllText(file, "<Settings><FontPoints>12</FontPoints></Settings>");
            loaded = Settings.Load();
            Assert.Equal(new object[] { 12, true, new Rectangle(0, 0, -1, -1) }, new object[] { loaded.FontPoints, loaded.CheckUpdates, loaded.WindowPosition });
        }
    }
}
