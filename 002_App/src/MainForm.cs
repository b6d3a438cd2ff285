/*
 * Runs the application's main window, whose welcome, projects, options and compare panels are HTML
 * pages built from string-table fragments and wired back to C# handlers through ScriptableBrowser
 * click callbacks, beside a where-used tree whose records are shown line by line in a summary
 * browser. Initialize loads the log, settings and projects through ScriptBridge and builds each
 * page; the welcome page's load event then reveals the form and starts the background loaders.
 * Slow steps run on BackgroundWorker threads that fill a WorkItem and finish on the UI thread.
 * Shared fields such as CurrentProject, FirstVersion, ActiveJob and WhereUsedPath decide which
 * tabs RefreshTabs shows.
 */
using App.Text;
using Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows.Forms;

namespace App
{
	/// <summary>
	/// All window state lives in fields of the form itself. UI-thread handlers and some
	/// worker-thread methods read the same fields, for example CurrentProject and FirstVersion.
	/// </summary>
	public class MainForm : Form
	{
		//Variables declared at a class-level to maintain state

		// Versions that can be compared for the selected record
		public List<string> CompareVersions = new List<string>();

		// First selected entry in the version list
		public int FirstIndex = -1;

		// Last selected entry in the version list
		public int LastIndex = -1;

		// Record currently shown in the compare tab
		public FileRecord CurrentRecord;

		// Settings page is open and blocks the other tabs
		private bool editingSettings;

		// All projects in the data folder
		public List<MaxStringHolder> Projects = new List<MaxStringHolder>();

		// Selected project and versions
		public MaxStringHolder CurrentProject;
		/// <summary>
		/// First selected version of CurrentProject, with string.Empty meaning none. Outside
		/// compare mode it is the only selection. The where-used path is built from the greatest
		/// version, not from this field.
		/// </summary>
		public string FirstVersion;
		/// <summary>
		/// Second version picked in compare mode. StartCompare needs it to be non-empty, and
		/// ToggleVersions and ToggleCompareMode set it back to empty.
		/// </summary>
		public string SecondVersion;
		/// <summary>
		/// When true, FillProjectTable adds a second column that lists the versions of
		/// CurrentProject.
		/// </summary>
		public bool ShowVersions;

		// Running comparison
		public global::Models.AppSettings ActiveJob;
		/// <summary>
		/// Created by the first StartCompare and reused after that. It ticks every 500 ms to copy
		/// the job stage into the project page until OnCompareCompleted stops it.
		/// </summary>
		private System.Windows.Forms.Timer progressTimer;

		// Session details have been loaded
		private bool sessionLoaded;

		/// <summary>
		/// Backing fields of the page-state properties in the Page State region. Each setter
		/// toggles HTML elements only when the value changes, so these fields must match what the
		/// page currently shows.
		/// </summary>
		private bool noProjects;
		/// <summary>
		/// Lets the first NoProjects assignment update the page even when the value equals the
		/// default false. It is cleared after that first assignment.
		/// </summary>
		private bool refreshNoProjects = true;
		private bool versionSelected;
		private bool addProjectAvailable;
		private bool projectSelected;
		private bool hasVersions;
		private bool canCompare;
		/// <summary>
		/// Drives element visibility through the CompareMode setter. Writing the field directly
		/// would skip those page updates.
		/// </summary>
		private bool compareMode;

		// Holds the records of the selected version
		private ObjectIndex objectIndex = new ObjectIndex();

		// Holds the path to the where used data of the selected version
		public string WhereUsedPath = string.Empty;

		// Holds the access to the projects in the data folder
		public ScriptBridge Bridge = new ScriptBridge();

		/// <summary>
		/// Set back to empty by ClearCachedHtml at the end of every LoadHtml.
		/// </summary>
		private string cachedHtml = string.Empty;

		/// <summary>
		/// Created lazily by ShowSummary for the current where-used folder. GetDiffIndex reads it
		/// whenever lines are rendered.
		/// </summary>
		private DiffIndex diffIndex;

		/// <summary>
		/// Last node expanded in detailsTree. CollapseOthers folds the nodes on its ancestor chain
		/// that are not on the chain of the newly expanded node, and ResetTree clears it.
		/// </summary>
		private TreeNode lastExpandedNode;

		/// <summary>
		/// Captured in OnBeforeExpand by FindTopNode and written back to detailsTree.TopNode after
		/// the collapse, so expanding a node keeps the scroll anchor.
		/// </summary>
		private TreeNode topVisibleNode;

		/// <summary>
		/// Guards LoadHtml against re-entry. Re-entry can happen because WaitForBrowser pumps
		/// messages with Application.DoEvents.
		/// </summary>
		private bool navigating;

		/// <summary>
		/// Message number that DisableTheme and EnableTheme pass to SendMessage, with wParam false
		/// and then true.
		/// </summary>
		private const int ThemeMessage = 11;

		/// <summary>
		/// The controls must exist before Initialize runs, because Initialize writes label texts
		/// and loads the browser pages.
		/// </summary>
		public MainForm()
		{
			//Methods
			InitializeComponent();

			Initialize();
		}

		/// <summary>
		/// Runs start-up in a fixed order. The folder and log come first so later steps can log,
		/// and settings load before anything reads Program.GetSettings. The layout is restored
		/// before the pages are built, and projects are read before the projects page that shows
		/// them.
		/// </summary>
		private void Initialize()
		{
			//Load the application folder into variable and create it if it does not exist
			var appFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), StringTable.GetText488()) + StringTable.GetText36();
			// The application folder is the user's Personal folder plus a string-table name and
			// separator. The log file is created inside it.
			if (!Directory.Exists(appFolder))
			{
				Directory.CreateDirectory(appFolder);
			}

			//Load environmental variable
			var envVariable = ReadEnvironmentVariable(StringTable.GetText489());

			//Create main logging
			Program.SetLog(new LogWriter(appFolder + StringTable.GetText490(), !string.IsNullOrWhiteSpace(envVariable)));
			// The first log line carries the start time. Each later step writes a line after it
			// finishes, so the last line in the log shows how far start-up got.
			Program.GetLog().WriteLogLine(string.Format(StringTable.GetText491(), DateTime.Now));
			Program.GetLog().WriteLogLine(StringTable.GetText492());

			//Load settings
			Program.SetSettings(Settings.Load());
			Program.GetLog().WriteLogLine(StringTable.GetText493());

			// The About status label gets text built at run time by ValueTable.Decode rather than
			// a string-table entry.
			aboutStatusLabel.Text = ValueTable.Decode();

			//Get application version number
			var version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
			// FileVersion is read from the executing assembly's file and placed between two
			// string-table fragments.
			versionLabel.Text = StringTable.GetText494() + version + StringTable.GetText495();

			Program.GetLog().WriteLogLine(StringTable.GetText496());

			BuildOptionsPage();
			Program.GetLog().WriteLogLine(StringTable.GetText497());

			//Restore window layout
			RestoreLayout();
			Program.GetLog().WriteLogLine(StringTable.GetText498());

			var finder = new ProgramVersionFinder();
			// showExtra is true when the finder reports version 8 or higher, or when the detection
			// setting is turned off. BuildProjectPage adds an extra markup block only in that
			// case.
			var showExtra = finder.NavVersion >= 8 || Program.GetSettings().DisableFinsqlDetection;
			Program.GetLog().WriteLogLine(StringTable.GetText499());

			// The bridge reads its environment before ReadProjects lists the projects of the data
			// folder.
			Bridge.ReadEnvironment();

			//Read projects list
			Bridge.ReadProjects();
			// GetProjects hands over the project list that ReadProjects read; ClearProjects is called
			// only after the list has been taken.
			Projects = Bridge.GetProjects();
			Bridge.ClearProjects();
			Program.GetLog().WriteLogLine(StringTable.GetText500());

			// The page builders only assign DocumentText. Their DocumentCompleted handlers run
			// later, after each browser has loaded, and do the wiring that needs the DOM.
			BuildProjectPage(showExtra);
			Program.GetLog().WriteLogLine(StringTable.GetText501());

			BuildHtmlDocument();
			Program.GetLog().WriteLogLine(StringTable.GetText502());

			BuildPageHtml();
			Program.GetLog().WriteLogLine(StringTable.GetText503());

			//Render UI
			RefreshTabs();

			// When any of three command-line switches is present, the constructor throws after all
			// pages have been built.
			if (Environment.GetCommandLineArgs().Contains(StringTable.GetText504()) ||
				Environment.GetCommandLineArgs().Contains(StringTable.GetText505()) ||
				Environment.GetCommandLineArgs().Contains(StringTable.GetText506()))
			{
				throw new Exception(StringTable.GetText507());
			}
		}

		/// <summary>
		/// Read local environmental variable
		/// </summary>
		private string ReadEnvironmentVariable(string name)
		{
			//Read in string value, fail safely if any exceptions are thrown
			try
			{
				// Any exception from the lookup yields an empty string. A variable that is not set
				// yields null, which string.IsNullOrWhiteSpace at the caller treats as blank.
				return Environment.GetEnvironmentVariable(name);
			}
			catch
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// The form is created with Opacity 0 and stays invisible until the welcome page finishes
		/// loading. WinForms clamps Opacity to 1.0, so 100 makes the form fully opaque.
		/// </summary>
		private void RevealForm()
		{
			//Bring the form to the front of the screen
			Activate();
			Opacity = 100;
		}

		/// <summary>
		/// Appends each fragment as its own line, in argument order. The page builders pass long
		/// runs of string-table fragments through it.
		/// </summary>
		private static void AppendLines(StringBuilder builder, params string[] lines)
		{
			foreach (string line in lines)
			{
				builder.AppendLine(line);
			}
		}

		#region Compare Tab

		/// <summary>
		/// Handles clicks from the compare page by testing each known id with StartsWith. Two
		/// different ids both start the comparison panel.
		/// </summary>
		private void OnCompareCommand(string command)
		{
			if (command.StartsWith(StringTable.GetText32()))
			{
				ShowSelectedRecord();
			}

			if (command.StartsWith(StringTable.GetText33()))
			{
				StartComparePanel();
			}

			if (command.StartsWith(StringTable.GetText34()))
			{
				StartComparePanel();
			}
		}

		/// <summary>
		/// Needs two selected versions. When no comparison tool is configured, it changes the
		/// warning element and returns. SelectVersion keeps FirstIndex below LastIndex, so the left
		/// folder is the earlier list entry.
		/// </summary>
		private void StartComparePanel()
		{
			if (FirstIndex < 0 || LastIndex < 0)
			{
				return;
			}

			if (string.IsNullOrWhiteSpace(Program.GetSettings().TextComparisonPath))
			{
				compareBrowser.HideElement(StringTable.GetText35());
				return;
			}

			ComparisonPanel panel = new ComparisonPanel();
			panel.SelectedRecord = CurrentRecord;
			panel.Bridge = Bridge;
			// ProjectFolder is DataDirectory, a separator, the project label and a trailing
			// separator. LeftFolder and RightFolder take the raw entries from CompareVersions.
			panel.ProjectFolder = Program.GetSettings().DataDirectory + StringTable.GetText36() + CurrentProject.Label + StringTable.GetText36();
			panel.LeftFolder = CompareVersions[FirstIndex];
			panel.RightFolder = CompareVersions[LastIndex];
			panel.StartComparison();
		}

		/// <summary>
		/// Shows the whole record from its first line. Position -1 tells ShowSummary to skip
		/// scrolling and highlighting.
		/// </summary>
		private void ShowSelectedRecord()
		{
			if (CurrentRecord != null)
			{
				ShowSummary(CurrentRecord, -1);
			}
		}

		/// <summary>
		/// Shows or hides five compare-page elements based on the number of versions and on
		/// LastIndex. Example with 3 versions: before a second pick (LastIndex -1) the GetText40
		/// element is hidden and the GetText41 element is shown, and once LastIndex is set the two
		/// swap.
		/// </summary>
		private void UpdateCompareButtons()
		{
			if (CompareVersions.Count <= 1)
			{
				compareBrowser.HideElement(StringTable.GetText37());
			}
			else
			{
				compareBrowser.ShowElement(StringTable.GetText37());
			}

			if (CompareVersions.Count == 2)
			{
				compareBrowser.HideElement(StringTable.GetText38());
			}
			else
			{
				compareBrowser.ShowElement(StringTable.GetText38());
			}

			if (CompareVersions.Count > 2)
			{
				compareBrowser.HideElement(StringTable.GetText39());
			}
			else
			{
				compareBrowser.ShowElement(StringTable.GetText39());
			}

			if (CompareVersions.Count > 2 && LastIndex < 0)
			{
				compareBrowser.HideElement(StringTable.GetText40());
			}
			else
			{
				compareBrowser.ShowElement(StringTable.GetText40());
			}

			if (CompareVersions.Count > 2 && LastIndex >= 0)
			{
				compareBrowser.HideElement(StringTable.GetText41());
				return;
			}

			compareBrowser.ShowElement(StringTable.GetText41());
		}

		/// <summary>
		/// A true argument hides the GetText35 element and false shows it. SelectRecord calls it
		/// with false for every newly selected record.
		/// </summary>
		private void SetCompareWarning(bool visible)
		{
			if (visible)
			{
				compareBrowser.HideElement(StringTable.GetText35());
				return;
			}

			compareBrowser.ShowElement(StringTable.GetText35());
		}

		/// <summary>
		/// Builds the compare-page markup, with the form's BackColor formatted into one fragment,
		/// registers OnCompareCommand for clicks and loads the text. Any exception is rethrown as a
		/// new exception with a fixed string-table message.
		/// </summary>
		public void BuildPageHtml()
		{
			try
			{
				compareBrowser.ClickHandler = new ScriptableBrowser.ElementCallback(OnCompareCommand);
				StringBuilder html = new StringBuilder();
				AppendLines(html,
					StringTable.GetText42(), StringTable.GetText43(), StringTable.GetText44(), StringTable.GetText45(),
					StringTable.GetText46(), StringTable.GetText47(), StringTable.GetText48(), StringTable.GetText49(),
					StringTable.GetText1(), StringTable.GetText50(), StringTable.GetText1(), StringTable.GetText51(),
					StringTable.GetText1(), StringTable.GetText52(), StringTable.GetText1(), StringTable.GetText53(),
					StringTable.GetText1(), StringTable.GetText54(), StringTable.GetText1(), StringTable.GetText55(),
					StringTable.GetText48(), StringTable.GetText56(), StringTable.GetText48(), StringTable.GetText57(),
					StringTable.GetText58());
				// BackColor components go in as R, G, B and A in that order, so the fragment's
				// placeholders must follow that order.
				html.AppendLine(string.Format(StringTable.GetText59(), BackColor.R, BackColor.G, BackColor.B, BackColor.A));
				AppendLines(html,
					StringTable.GetText60(), StringTable.GetText61(), StringTable.GetText62(), StringTable.GetText63(),
					StringTable.GetText64(), StringTable.GetText65(), StringTable.GetText66(), StringTable.GetText67(),
					StringTable.GetText68(), StringTable.GetText69(), StringTable.GetText48(), StringTable.GetText70(),
					StringTable.GetText58(), StringTable.GetText71(), StringTable.GetText72(), StringTable.GetText73(),
					StringTable.GetText74(), StringTable.GetText75(), StringTable.GetText76(), StringTable.GetText77(),
					StringTable.GetText69(), StringTable.GetText78(), StringTable.GetText58(), StringTable.GetText79(),
					StringTable.GetText80(), StringTable.GetText69(), StringTable.GetText81(), StringTable.GetText82(),
					StringTable.GetText83(), StringTable.GetText84(), StringTable.GetText85(), StringTable.GetText86(),
					StringTable.GetText85(), StringTable.GetText87(), StringTable.GetText88(), StringTable.GetText89(),
					StringTable.GetText90(), StringTable.GetText91(), StringTable.GetText92(), StringTable.GetText93(),
					StringTable.GetText94(), StringTable.GetText95(), StringTable.GetText1(), StringTable.GetText96(),
					StringTable.GetText97(), StringTable.GetText98(), StringTable.GetText95(), StringTable.GetText99(),
					StringTable.GetText100(), StringTable.GetText97(), StringTable.GetText101(), StringTable.GetText102(),
					StringTable.GetText95(), StringTable.GetText99(), StringTable.GetText103(), StringTable.GetText97(),
					StringTable.GetText104(), StringTable.GetText95(), StringTable.GetText99(), StringTable.GetText105(),
					StringTable.GetText97(), StringTable.GetText106(), StringTable.GetText95(), StringTable.GetText99(),
					StringTable.GetText107(), StringTable.GetText97(), StringTable.GetText108(), StringTable.GetText95(),
					StringTable.GetText99(), StringTable.GetText109(), StringTable.GetText97(), StringTable.GetText110(),
					StringTable.GetText95(), StringTable.GetText99(), StringTable.GetText111(), StringTable.GetText112());
				// The completed handler is attached before DocumentText is assigned, so it
				// receives the completed event of this load.
				compareBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(OnCompareDocumentCompleted);
				compareBrowser.DocumentText = html.ToString();
			}
			catch
			{
				throw new Exception(StringTable.GetText113());
			}
		}

		/// <summary>
		/// Click subscriptions need the loaded DOM, so they are made here rather than in
		/// BuildPageHtml. Navigation is then switched off for the page.
		/// </summary>
		private void OnCompareDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			ScriptableBrowser browser = (ScriptableBrowser)sender;
			browser.SubscribeClick(StringTable.GetText32());
			browser.SubscribeClick(StringTable.GetText33());
			browser.SubscribeClick(StringTable.GetText34());
			browser.AllowNavigation = false;
		}

		/// <summary>
		/// Adds one list item per entry in CompareVersions and uses the entry's zero-based index as
		/// the element id. OnVersionMouseDown parses that id back into the index. Example: versions
		/// A, B and C get ids 0, 1 and 2.
		/// </summary>
		private void FillVersionList()
		{
			HtmlDocument document = compareBrowser.Document;
			HtmlElement container = document.GetElementById(StringTable.GetText114());
			HtmlElement list = document.GetElementById(StringTable.GetText115());
			int index = 0;
			foreach (string version in CompareVersions)
			{
				HtmlElement item = document.CreateElement(StringTable.GetText116());
				HtmlElement text = document.CreateElement(StringTable.GetText117());
				text.InnerHtml = version;
				item.AppendChild(text);
				// The ids are plain integers, and SetVersionStyle looks the items up by the same
				// number.
				item.Id = (index++).ToString();
				item.MouseDown += new HtmlElementEventHandler(OnVersionMouseDown);
				list.AppendChild(item);
			}

			container.AppendChild(list);
		}

		/// <summary>
		/// Detaches the mouse handlers first, then removes every list child except the first
		/// through a DOM method called by reflection, and resets both selection indexes.
		/// </summary>
		private void ClearVersionList()
		{
			HtmlElement list = compareBrowser.Document.GetElementById(StringTable.GetText115());
			foreach (HtmlElement item in list.Children)
			{
				item.MouseDown -= new HtmlElementEventHandler(OnVersionMouseDown);
			}

			// The first child stays in place and only the children after it are removed.
			bool pastFirst = false;
			foreach (HtmlElement item in list.Children)
			{
				if (pastFirst)
				{
					object listElement = list.DomElement;
					listElement.GetType().InvokeMember(StringTable.GetText118(), BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, listElement, new object[] { item.DomElement });
				}

				pastFirst = true;
			}

			FirstIndex = -1;
			LastIndex = -1;
		}

		/// <summary>
		/// Records the previous indexes, then treats the click as a first pick, a second pick or a
		/// restart. Example: clicks on 3, 1 and 0 first give First 3, then First 1 and Last 3 after
		/// the swap, then First 0 and Last -1 with true returned, so the caller un-highlights 1 and
		/// 3. Clicking an index that is already selected returns false and changes nothing.
		/// </summary>
		private bool SelectVersion(int index, out int previousFirst, out int previousLast)
		{
			previousFirst = FirstIndex;
			previousLast = LastIndex;
			if (FirstIndex < 0)
			{
				FirstIndex = index;
			}

			if (FirstIndex == index)
			{
				return false;
			}

			if (LastIndex < 0)
			{
				LastIndex = index;
				// Keeps FirstIndex below LastIndex, so StartComparePanel passes the earlier list
				// entry as the left folder.
				if (FirstIndex > LastIndex)
				{
					int swap = FirstIndex;
					FirstIndex = LastIndex;
					LastIndex = swap;
				}

				return false;
			}

			if (LastIndex == index)
			{
				return false;
			}

			FirstIndex = index;
			LastIndex = -1;
			return true;
		}

		/// <summary>
		/// Styles the text child of the list item whose id is the index. It does nothing when no
		/// document is loaded.
		/// </summary>
		private void SetVersionStyle(int index, string style)
		{
			HtmlDocument document = compareBrowser.Document;
			if (document != null)
			{
				document.GetElementById(index.ToString()).FirstChild.Style = style;
			}
		}

		/// <summary>
		/// Highlights the clicked item at once. When the click restarts the selection, it restores
		/// the plain style on the two previously selected items.
		/// </summary>
		private void OnVersionMouseDown(object sender, HtmlElementEventArgs e)
		{
			HtmlElement element = sender as HtmlElement;
			string id = element.Id;
			element.FirstChild.Style = StringTable.GetText119();
			int previousFirst, previousLast;
			if (SelectVersion(int.Parse(id), out previousFirst, out previousLast))
			{
				// The plain style is built from the form's BackColor. Both previous indexes are
				// valid here because a restart only happens after two picks.
				string style = string.Format(StringTable.GetText120(), BackColor.R, BackColor.G, BackColor.B, BackColor.A);
				SetVersionStyle(previousFirst, style);
				SetVersionStyle(previousLast, style);
			}

			UpdateCompareButtons();
		}

		/// <summary>
		/// Fills CompareVersions from one string returned by Bridge.FindVersions, split on a
		/// string-table separator with empty entries dropped. Example:
		/// "a&lt;sep&gt;b&lt;sep&gt;&lt;sep&gt;c" gives three entries.
		/// </summary>
		private void LoadVersions()
		{
			CompareVersions.Clear();
			if (CurrentRecord == null)
			{
				return;
			}

			string projectFolder = Program.GetSettings().DataDirectory + StringTable.GetText36() + CurrentProject.Label;
			string result = Bridge.FindVersions(projectFolder, CurrentRecord.Name, CurrentRecord.Id);
			string[] separators = new string[] { StringTable.GetText121() };
			string[] versions = result.Split(separators, StringSplitOptions.RemoveEmptyEntries);
			CompareVersions.AddRange(versions);
		}

		/// <summary>
		/// The order matters. ClearVersionList removes the old items and resets the indexes,
		/// LoadVersions refills CompareVersions, the buttons then reflect the new count, and
		/// FillVersionList adds the new items.
		/// </summary>
		private void SelectRecord(FileRecord record)
		{
			CurrentRecord = record;
			compareBrowser.SetInnerText(StringTable.GetText32(), record.Name + StringTable.GetText48() + record.Path);
			ClearVersionList();
			LoadVersions();
			UpdateCompareButtons();
			SetCompareWarning(false);
			FillVersionList();
		}

		#endregion

		#region Options Tab

		/// <summary>
		/// Reads the options page back into settings. The font-size text goes through a reflected
		/// static double member with invariant culture, then a reflected Math member with
		/// MidpointRounding.ToEven, and is stored as an int; a blank field stores 0. The GetChecked
		/// results are cast straight to bool.
		/// </summary>
		private void ReadOptions()
		{
			object fontPoints = optionsBrowser.GetDomValue(StringTable.GetText122());
			int points;
			if (!string.IsNullOrWhiteSpace(fontPoints as string))
			{
				object parsed = typeof(double).InvokeMember(StringTable.GetText124(), BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null, new object[] { fontPoints, CultureInfo.InvariantCulture });
				object rounded = typeof(Math).InvokeMember(StringTable.GetText123(), BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null, new object[] { parsed, MidpointRounding.ToEven });
				points = (int)(dynamic)rounded;
			}
			else
			{
				points = 0;
			}

			Program.GetSettings().FontPoints = points;
			object checkUpdates = optionsBrowser.GetChecked(StringTable.GetText125());
			Program.GetSettings().CheckUpdates = (bool)checkUpdates;
			Program.GetSettings().FontName = optionsBrowser.GetInnerText(StringTable.GetText126());
			object disableDetection = optionsBrowser.GetChecked(StringTable.GetText127());
			Program.GetSettings().DisableFinsqlDetection = (bool)disableDetection;
		}

		/// <summary>
		/// Opens a folder picker at the value in the text field. The choice is written back with a
		/// fixed sub-folder name appended, unless the picked folder already has that name. Nothing
		/// is saved until ApplyDataFolder runs.
		/// </summary>
		private void BrowseDataFolder()
		{
			object current = optionsBrowser.GetDomValue(StringTable.GetText128());
			string startFolder = current == null ? string.Empty : (string)current;
			string folder = SelectFolder(startFolder);
			if (string.IsNullOrWhiteSpace(folder))
			{
				return;
			}

			folder = AppendSubFolder(folder, StringTable.GetText129());
			if (!string.IsNullOrWhiteSpace(folder))
			{
				optionsBrowser.SetDomValue(StringTable.GetText128(), folder);
			}
		}

		/// <summary>
		/// Validates and applies the data folder. Blank input is ignored, a missing folder is
		/// created (a failure shows an error element), and a path over 180 characters shows another
		/// error element. Creation happens before the length check, so a long path can leave a new
		/// folder on disk while the setting stays unchanged.
		/// </summary>
		private void ApplyDataFolder()
		{
			string folder = (string)optionsBrowser.GetDomValue(StringTable.GetText128());
			if (string.IsNullOrWhiteSpace(folder))
			{
				return;
			}

			folder = folder.Trim();
			if (!Directory.Exists(folder))
			{
				try
				{
					Directory.CreateDirectory(folder);
				}
				catch
				{
					optionsBrowser.ShowElement(StringTable.GetText130());
					return;
				}
			}

			// Example: a trimmed path of 181 characters is rejected, and one of 180 is accepted.
			if (folder.Length > 180)
			{
				optionsBrowser.ShowElement(StringTable.GetText131());
				return;
			}

			// The new folder is stored before the project list is re-read, because
			// Bridge.ReadProjects works from the settings.
			Program.GetSettings().DataDirectory = folder;
			Bridge.ReadProjects();
			Projects = Bridge.GetProjects();
			// ResetProjects clears the selection that belonged to the old folder before the
			// welcome checklist is re-evaluated.
			ResetProjects();
			UpdateChecklist();
			optionsBrowser.SelectItem(null, null);
			EndEditing();
		}

		/// <summary>
		/// SelectItem(null, null) closes the open editor. Its return value becomes the editing
		/// flag, and RefreshTabs brings back the tabs hidden while editing.
		/// </summary>
		private void CloseDataFolder()
		{
			editingSettings = optionsBrowser.SelectItem(null, null);
			RefreshTabs();
		}

		/// <summary>
		/// The dialog's size is rounded away from zero, so 10.5 points becomes 11. ReadOptions is
		/// then called at once, so the new font is stored without waiting for the form to close.
		/// </summary>
		private void ChooseFont()
		{
			if (fontDialog.ShowDialog() == DialogResult.OK)
			{
				Font font = fontDialog.Font;
				optionsBrowser.SetInnerText(StringTable.GetText126(), font.Name);
				int points = (int)Math.Round(font.SizeInPoints, MidpointRounding.AwayFromZero);
				optionsBrowser.SetDomValue(StringTable.GetText122(), points);
				ReadOptions();
			}
		}

		/// <summary>
		/// Returns an empty string when the dialog is cancelled. The dialog starts in the folder of
		/// the current path when one is given.
		/// </summary>
		private string SelectFile(string currentPath)
		{
			string selectedPath = string.Empty;
			OpenFileDialog selectDialog = new OpenFileDialog();
			selectDialog.Title = StringTable.GetText132();
			if (!string.IsNullOrWhiteSpace(currentPath))
			{
				selectDialog.InitialDirectory = Path.GetDirectoryName(currentPath);
			}

			selectDialog.DefaultExt = StringTable.GetText133();
			selectDialog.Filter = StringTable.GetText134();
			selectDialog.CheckFileExists = true;
			selectDialog.CheckPathExists = true;
			selectDialog.Multiselect = false;
			if (selectDialog.ShowDialog(this) == DialogResult.OK)
			{
				selectedPath = selectDialog.FileName;
			}

			selectDialog.Dispose();
			return selectedPath;
		}

		/// <summary>
		/// Writes the chosen file into the page only. ApplyComparisonTool validates and saves it.
		/// </summary>
		private void BrowseComparisonTool()
		{
			object current = optionsBrowser.GetDomValue(StringTable.GetText135());
			string startPath = current == null ? string.Empty : (string)current;
			string path = SelectFile(startPath);
			if (!string.IsNullOrWhiteSpace(path))
			{
				optionsBrowser.SetDomValue(StringTable.GetText135(), path);
			}
		}

		/// <summary>
		/// Blank input does nothing. A path to a missing file shows an error element and leaves the
		/// setting unchanged, so only an existing file is saved, after trimming.
		/// </summary>
		private void ApplyComparisonTool()
		{
			string path = (string)optionsBrowser.GetDomValue(StringTable.GetText135());
			if (string.IsNullOrWhiteSpace(path))
			{
				return;
			}

			path = path.Trim();
			if (!File.Exists(path))
			{
				optionsBrowser.ShowElement(StringTable.GetText136());
				return;
			}

			Program.GetSettings().TextComparisonPath = path;
			optionsBrowser.SelectItem(null, null);
			EndEditing();
		}

		private void CloseComparisonTool()
		{
			editingSettings = optionsBrowser.SelectItem(null, null);
			RefreshTabs();
		}

		/// <summary>
		/// Both markers must be non-blank before either is saved, so a half-filled form changes
		/// nothing.
		/// </summary>
		private void ApplyCommentMarkers()
		{
			string start = (string)optionsBrowser.GetDomValue(StringTable.GetText137());
			if (string.IsNullOrWhiteSpace(start))
			{
				return;
			}

			string end = (string)optionsBrowser.GetDomValue(StringTable.GetText138());
			if (string.IsNullOrWhiteSpace(end))
			{
				return;
			}

			Program.GetSettings().CodeCommentStart = start;
			Program.GetSettings().CodeCommentEnd = end;
			optionsBrowser.SelectItem(null, null);
			EndEditing();
		}

		private void CloseCommentMarkers()
		{
			editingSettings = optionsBrowser.SelectItem(null, null);
			RefreshTabs();
		}

		/// <summary>
		/// Every test runs even after a match. A command whose text starts with more than one id
		/// triggers each matching action in the order listed.
		/// </summary>
		private void OnOptionsCommand(string command)
		{
			if (command.StartsWith(StringTable.GetText139()))
			{
				ShowOptionsOverview();
			}

			if (command.StartsWith(StringTable.GetText140()))
			{
				ShowOptionsDetails();
			}

			if (command.StartsWith(StringTable.GetText141()))
			{
				EditDataFolder();
			}

			if (command.StartsWith(StringTable.GetText142()))
			{
				EditLicense();
			}

			if (command.StartsWith(StringTable.GetText143()))
			{
				EditComparisonTool();
			}

			if (command.StartsWith(StringTable.GetText144()))
			{
				EditCommentMarkers();
			}

			if (command.StartsWith(StringTable.GetText145()))
			{
				ShowOptionsHelp();
			}

			if (command.StartsWith(StringTable.GetText146()))
			{
				ChooseFont();
			}

			if (command.StartsWith(StringTable.GetText147()))
			{
				BrowseDataFolder();
			}

			if (command.StartsWith(StringTable.GetText148()))
			{
				ApplyDataFolder();
			}

			if (command.StartsWith(StringTable.GetText149()))
			{
				CloseDataFolder();
			}

			if (command.StartsWith(StringTable.GetText150()))
			{
				ApplyLicense();
			}

			if (command.StartsWith(StringTable.GetText151()))
			{
				CloseLicense();
			}

			if (command.StartsWith(StringTable.GetText152()))
			{
				OpenLink(StringTable.GetText153());
			}

			if (command.StartsWith(StringTable.GetText154()))
			{
				OpenLink(StringTable.GetText155());
			}

			if (command.StartsWith(StringTable.GetText156()))
			{
				OpenLink(StringTable.GetText157());
			}

			if (command.StartsWith(StringTable.GetText158()))
			{
				BrowseComparisonTool();
			}

			if (command.StartsWith(StringTable.GetText159()))
			{
				ApplyComparisonTool();
			}

			if (command.StartsWith(StringTable.GetText160()))
			{
				CloseComparisonTool();
			}

			if (command.StartsWith(StringTable.GetText161()))
			{
				ApplyCommentMarkers();
			}

			if (command.StartsWith(StringTable.GetText162()))
			{
				CloseCommentMarkers();
			}
		}

		/// <summary>
		/// Each page switch ends any open editor first, so the tabs hidden by editing come back.
		/// </summary>
		private void ShowOptionsOverview()
		{
			EndEditing();
			optionsBrowser.SelectItem(StringTable.GetText163(), null);
		}

		private void ShowOptionsHelp()
		{
			EndEditing();
			optionsBrowser.SelectItem(StringTable.GetText164(), null);
		}

		private void ShowOptionsDetails()
		{
			EndEditing();
			optionsBrowser.SelectItem(StringTable.GetText165(), null);
		}

		/// <summary>
		/// Refreshes the tabs only when an editor was open, so plain page switches skip the tab
		/// rebuild.
		/// </summary>
		private void EndEditing()
		{
			if (editingSettings)
			{
				editingSettings = false;
				RefreshTabs();
			}
		}

		/// <summary>
		/// The text field is filled from settings before the editor opens, so it shows the stored
		/// value. The editing flag comes from SelectItem, and RefreshTabs then hides the tabs that
		/// editing blocks.
		/// </summary>
		private void EditDataFolder()
		{
			optionsBrowser.SetDomValue(StringTable.GetText128(), Program.GetSettings().DataDirectory);
			editingSettings = optionsBrowser.SelectItem(StringTable.GetText166(), StringTable.GetText128());
			RefreshTabs();
		}

		private void EditLicense()
		{
			optionsBrowser.SetDomValue(StringTable.GetText167(), Program.GetSettings().License);
			editingSettings = optionsBrowser.SelectItem(StringTable.GetText168(), StringTable.GetText167());
			RefreshTabs();
		}

		private void EditComparisonTool()
		{
			optionsBrowser.SetDomValue(StringTable.GetText135(), Program.GetSettings().TextComparisonPath);
			editingSettings = optionsBrowser.SelectItem(StringTable.GetText169(), StringTable.GetText135());
			RefreshTabs();
		}

		private void EditCommentMarkers()
		{
			optionsBrowser.SetDomValue(StringTable.GetText137(), Program.GetSettings().CodeCommentStart);
			optionsBrowser.SetDomValue(StringTable.GetText138(), Program.GetSettings().CodeCommentEnd);
			editingSettings = optionsBrowser.SelectItem(StringTable.GetText170(), StringTable.GetText137());
			RefreshTabs();
		}

		/// <summary>
		/// Runs on the UI thread after OnLicenseWork and resets the busy elements first. A
		/// non-blank Error shows the message and keeps the editor open. Otherwise the trimmed
		/// license is saved, the project list is re-read and reset, and the editor closes.
		/// </summary>
		private void OnLicenseCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			WorkItem item = e.Result as WorkItem;
			optionsBrowser.ShowElement(StringTable.GetText171());
			optionsBrowser.HideElement(StringTable.GetText172());
			if (!string.IsNullOrWhiteSpace(item.Error))
			{
				optionsBrowser.ShowElement(StringTable.GetText173());
				optionsBrowser.SetInnerText(StringTable.GetText174(), item.Error);
				return;
			}

			Program.GetSettings().License = item.License.Trim();
			Bridge.ReadProjects();
			Projects = Bridge.GetProjects();
			ResetProjects();
			editingSettings = optionsBrowser.SelectItem(null, null);
			RefreshTabs();
		}

		/// <summary>
		/// Runs on a worker thread. Bridge.Query returns an error text, blank on success, which is
		/// stored in the WorkItem for the completed handler.
		/// </summary>
		private void OnLicenseWork(object sender, DoWorkEventArgs e)
		{
			WorkItem item = e.Argument as WorkItem;
			item.Error = Bridge.Query(item.License);
			e.Result = item;
		}

		/// <summary>
		/// The license is read from the page here on the UI thread, because WinForms controls must
		/// only be used from the thread that created them. Busy elements are shown and the check
		/// starts on a BackgroundWorker.
		/// </summary>
		private void ApplyLicense()
		{
			object current = optionsBrowser.GetDomValue(StringTable.GetText167());
			string license = current == null ? string.Empty : (string)current;
			optionsBrowser.ShowElement(StringTable.GetText173());
			optionsBrowser.ShowElement(StringTable.GetText172());
			optionsBrowser.HideElement(StringTable.GetText171());
			BackgroundWorker worker = new BackgroundWorker() { WorkerReportsProgress = false, WorkerSupportsCancellation = false };
			worker.DoWork += new DoWorkEventHandler(OnLicenseWork);
			worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnLicenseCompleted);
			WorkItem item = new WorkItem();
			item.License = license;
			worker.RunWorkerAsync(item);
		}

		private void CloseLicense()
		{
			editingSettings = optionsBrowser.SelectItem(null, null);
			RefreshTabs();
		}

		/// <summary>
		/// Any failure to open the link shows a fixed message instead of throwing.
		/// </summary>
		private void OpenLink(string url)
		{
			try
			{
				Process.Start(url);
			}
			catch
			{
				MessageBox.Show(StringTable.GetText175());
			}
		}

		/// <summary>
		/// Builds the options page like the compare page: a shared header, the BackColor fragment,
		/// then the options markup. DocumentCompleted then fills the fields from settings.
		/// </summary>
		public void BuildOptionsPage()
		{
			try
			{
				optionsBrowser.ClickHandler = new ScriptableBrowser.ElementCallback(OnOptionsCommand);
				StringBuilder html = new StringBuilder();
				AppendLines(html,
					StringTable.GetText42(), StringTable.GetText43(), StringTable.GetText44(), StringTable.GetText45(),
					StringTable.GetText46(), StringTable.GetText47(), StringTable.GetText48(), StringTable.GetText176(),
					StringTable.GetText58(), StringTable.GetText177(), StringTable.GetText178(), StringTable.GetText179(),
					StringTable.GetText180(), StringTable.GetText181(), StringTable.GetText182(), StringTable.GetText183(),
					StringTable.GetText69(), StringTable.GetText48(), StringTable.GetText184(), StringTable.GetText58(),
					StringTable.GetText185(), StringTable.GetText69(), StringTable.GetText48(), StringTable.GetText57(),
					StringTable.GetText58());
				html.AppendLine(string.Format(StringTable.GetText59(), BackColor.R, BackColor.G, BackColor.B, BackColor.A));
				AppendLines(html,
					StringTable.GetText60(), StringTable.GetText61(), StringTable.GetText62(), StringTable.GetText63(),
					StringTable.GetText64(), StringTable.GetText65(), StringTable.GetText66(), StringTable.GetText67(),
					StringTable.GetText186(), StringTable.GetText69(), StringTable.GetText48(), StringTable.GetText187(),
					StringTable.GetText58(), StringTable.GetText188(), StringTable.GetText69(), StringTable.GetText48(),
					StringTable.GetText70(), StringTable.GetText58(), StringTable.GetText71(), StringTable.GetText72(),
					StringTable.GetText73(), StringTable.GetText74(), StringTable.GetText75(), StringTable.GetText76(),
					StringTable.GetText77(), StringTable.GetText69(), StringTable.GetText78(), StringTable.GetText58(),
					StringTable.GetText79(), StringTable.GetText80(), StringTable.GetText69(), StringTable.GetText48(),
					StringTable.GetText189(), StringTable.GetText58(), StringTable.GetText190(), StringTable.GetText69(),
					StringTable.GetText48(), StringTable.GetText191(), StringTable.GetText58(), StringTable.GetText71(),
					StringTable.GetText69(), StringTable.GetText81(), StringTable.GetText82(), StringTable.GetText83(),
					StringTable.GetText192(), StringTable.GetText193(), StringTable.GetText194(), StringTable.GetText195(),
					StringTable.GetText196(), StringTable.GetText197(), StringTable.GetText198(), StringTable.GetText199(),
					StringTable.GetText200(), StringTable.GetText201(), StringTable.GetText202(), StringTable.GetText95(),
					StringTable.GetText203(), StringTable.GetText204(), StringTable.GetText205(), StringTable.GetText206(),
					StringTable.GetText207(), StringTable.GetText99(), StringTable.GetText208(), StringTable.GetText209(),
					StringTable.GetText99(), StringTable.GetText85(), StringTable.GetText99(), StringTable.GetText210(),
					StringTable.GetText211(), StringTable.GetText212(), StringTable.GetText213(), StringTable.GetText214(),
					StringTable.GetText215(), StringTable.GetText216(), StringTable.GetText217(), StringTable.GetText218(),
					StringTable.GetText99(), StringTable.GetText219(), StringTable.GetText193(), StringTable.GetText220(),
					StringTable.GetText203(), StringTable.GetText99(), StringTable.GetText221(), StringTable.GetText222(),
					StringTable.GetText99(), StringTable.GetText85(), StringTable.GetText99(), StringTable.GetText223(),
					StringTable.GetText224(), StringTable.GetText225(), StringTable.GetText193(), StringTable.GetText99(),
					StringTable.GetText226(), StringTable.GetText227(), StringTable.GetText228(), StringTable.GetText229(),
					StringTable.GetText230(), StringTable.GetText231(), StringTable.GetText232(), StringTable.GetText193(),
					StringTable.GetText99(), StringTable.GetText233(), StringTable.GetText234(), StringTable.GetText235(),
					StringTable.GetText236(), StringTable.GetText237(), StringTable.GetText238(), StringTable.GetText239(),
					StringTable.GetText240(), StringTable.GetText241(), StringTable.GetText200(), StringTable.GetText242(),
					StringTable.GetText243(), StringTable.GetText244(), StringTable.GetText203(), StringTable.GetText245(),
					StringTable.GetText246(), StringTable.GetText247(), StringTable.GetText248(), StringTable.GetText249(),
					StringTable.GetText99(), StringTable.GetText99(), StringTable.GetText85(), StringTable.GetText99(),
					StringTable.GetText250(), StringTable.GetText251(), StringTable.GetText252(), StringTable.GetText253(),
					StringTable.GetText254(), StringTable.GetText255(), StringTable.GetText256(), StringTable.GetText257(),
					StringTable.GetText258(), StringTable.GetText259(), StringTable.GetText200(), StringTable.GetText260(),
					StringTable.GetText261(), StringTable.GetText244(), StringTable.GetText203(), StringTable.GetText200(),
					StringTable.GetText262(), StringTable.GetText263(), StringTable.GetText244(), StringTable.GetText203(),
					StringTable.GetText264(), StringTable.GetText265(), StringTable.GetText99(), StringTable.GetText85(),
					StringTable.GetText99(), StringTable.GetText266(), StringTable.GetText267(), StringTable.GetText268(),
					StringTable.GetText269(), StringTable.GetText270(), StringTable.GetText271(), StringTable.GetText193(),
					StringTable.GetText99(), StringTable.GetText111(), StringTable.GetText112());
				optionsBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(OnOptionsDocumentCompleted);
				optionsBrowser.DocumentText = html.ToString();
			}
			catch
			{
				throw new Exception(StringTable.GetText272());
			}
		}

		/// <summary>
		/// Fills the page fields from settings only once the DOM exists. ReadOptions later reads
		/// these same element ids back.
		/// </summary>
		private void OnOptionsDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			ScriptableBrowser browser = (ScriptableBrowser)sender;
			browser.SubscribeClick(StringTable.GetText139());
			browser.SubscribeClick(StringTable.GetText140());
			browser.SubscribeClick(StringTable.GetText141());
			browser.SubscribeClick(StringTable.GetText142());
			browser.SubscribeClick(StringTable.GetText143());
			browser.SubscribeClick(StringTable.GetText144());
			browser.SubscribeClick(StringTable.GetText145());
			browser.SubscribeClick(StringTable.GetText146());
			browser.SubscribeClick(StringTable.GetText147());
			browser.SubscribeClick(StringTable.GetText148());
			browser.SubscribeClick(StringTable.GetText149());
			browser.SubscribeClick(StringTable.GetText150());
			browser.SubscribeClick(StringTable.GetText151());
			browser.SubscribeClick(StringTable.GetText152());
			browser.SubscribeClick(StringTable.GetText154());
			browser.SubscribeClick(StringTable.GetText156());
			browser.SubscribeClick(StringTable.GetText158());
			browser.SubscribeClick(StringTable.GetText159());
			browser.SubscribeClick(StringTable.GetText160());
			browser.SubscribeClick(StringTable.GetText161());
			browser.SubscribeClick(StringTable.GetText162());
			browser.AllowNavigation = false;
			browser.SetChecked(StringTable.GetText125(), Program.GetSettings().CheckUpdates);
			browser.SetInnerText(StringTable.GetText126(), Program.GetSettings().FontName);
			browser.SetDomValue(StringTable.GetText122(), Program.GetSettings().FontPoints);
			browser.SetDomValue(StringTable.GetText128(), Program.GetSettings().DataDirectory);
			browser.SetChecked(StringTable.GetText127(), Program.GetSettings().DisableFinsqlDetection);
		}

		#endregion

		#region Projects Tab

		/// <summary>
		/// Clears every selection and puts the page-state properties into the no-selection state.
		/// WhereUsedPath is emptied without calling ResetTree, so the tree is cleared and rebuilt
		/// only when a later LoadWhereUsed computes a non-empty path.
		/// </summary>
		private void ResetProjects()
		{
			WhereUsedPath = string.Empty;
			CurrentProject = null;
			FirstVersion = string.Empty;
			SecondVersion = string.Empty;
			// The NoProjects setter updates the page even on its first call, because
			// refreshNoProjects starts out true.
			NoProjects = Projects.Count == 0;
			VersionSelected = false;
			AddProjectAvailable = true;
			ProjectSelected = false;
			HasVersions = false;
			CanCompare = false;
			FillProjectTable();
		}

		/// <summary>
		/// Rebuilds the project table from Projects, with one button per project in column 0. When
		/// ShowVersions is on, the versions of CurrentProject go in column 1, starting on the
		/// project's own row. Example: projects A and B, A selected with versions v1 and v2, give A
		/// at (0,0), v1 at (1,0), v2 at (1,1) and B at (0,2).
		/// </summary>
		private void FillProjectTable()
		{
			// Theming is switched off for the rebuild and back on at the end, where EnableTheme
			// also invalidates the table.
			DisableTheme(projectTable);
			// Disposing a button also takes it out of the table.
			while (projectTable.Controls.Count > 0)
			{
				projectTable.Controls[0].Dispose();
			}

			projectTable.ColumnStyles.Clear();
			projectTable.RowStyles.Clear();
			projectTable.ColumnCount = ShowVersions ? 2 : 1;
			projectTable.RowCount = Projects.Count;
			projectTable.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			if (ShowVersions)
			{
				projectTable.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			}

			if (Projects.Count > 0)
			{
				projectTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			}

			int row = 0;
			CheckBox button;
			// Every project button gets the width of the widest label, so the column lines up.
			int width = MeasureProjectWidth();
			foreach (MaxStringHolder project in Projects)
			{
				button = new CheckBox();
				button.Appearance = Appearance.Button;
				button.Text = project.Label;
				button.Click += new EventHandler(OnProjectButtonClick);
				button.Tag = project;
				// Uses reference equality, so a different object with the same label is not shown
				// as selected.
				button.Checked = ReferenceEquals(project, CurrentProject);
				button.Width = width;
				projectTable.Controls.Add(button, 0, row);
				row++;
				if (ReferenceEquals(project, CurrentProject) && ShowVersions)
				{
					if (project.Values.Count > 0)
					{
						// Steps back one row so the first version shares the project's row. With
						// no versions, the row advance stands.
						row--;
					}

					foreach (string version in project.Values)
					{
						button = new CheckBox();
						button.Appearance = Appearance.Button;
						button.Text = version;
						button.Click += new EventHandler(OnProjectButtonClick);
						button.Tag = version;
						// && binds tighter than ||. A version is checked when it is FirstVersion,
						// or when compare mode is on and it is SecondVersion.
						button.Checked = version == FirstVersion || CompareMode && version == SecondVersion;
						button.AutoSize = true;
						button.AutoEllipsis = false;
						projectTable.Controls.Add(button, 1, row);
						row++;
					}
				}
			}

			projectTable.Padding = new Padding(0, 0, SystemInformation.VerticalScrollBarWidth, 0);
			EnableTheme(projectTable);
		}

		/// <summary>
		/// Returns the widest rendered width among the project labels, each measured with a
		/// string-table suffix in the form's font. It returns 0 when there are no projects.
		/// </summary>
		private int MeasureProjectWidth()
		{
			int width = 0;
			foreach (MaxStringHolder project in Projects)
			{
				Size size = TextRenderer.MeasureText(project.Label + StringTable.GetText273(), Font);
				if (size.Width > width)
				{
					width = size.Width;
				}
			}

			return width;
		}

		/// <summary>
		/// One handler serves both columns. The Tag holds the project object for column 0 buttons
		/// and the version string for column 1 buttons.
		/// </summary>
		private void OnProjectButtonClick(object sender, EventArgs e)
		{
			if (sender != null && sender is CheckBox)
			{
				object tag = (sender as CheckBox).Tag;
				if (tag != null)
				{
					if (tag is MaxStringHolder)
					{
						SelectProject(tag as MaxStringHolder);
					}

					if (tag is string)
					{
						SelectVersionName(tag as string);
					}
				}
			}
		}

		/// <summary>
		/// Takes the project's GetMaxValue result as the first version and recomputes the page
		/// flags. HasVersions needs one or more versions and CanCompare needs two or more. The
		/// table is rebuilt before the flags change, so the buttons reflect the new selection.
		/// </summary>
		private void SelectProject(MaxStringHolder project)
		{
			CurrentProject = project;
			FirstVersion = project.GetMaxValue();
			SecondVersion = string.Empty;
			FillProjectTable();
			ProjectSelected = true;
			HasVersions = CurrentProject.Values.Count > 0;
			CanCompare = CurrentProject.Values.Count >= 2;
			// True only outside compare mode, with the version column shown and a first version
			// set.
			VersionSelected = !CompareMode && (ShowVersions && !string.IsNullOrEmpty(FirstVersion));
			LoadWhereUsed();
			RefreshTabs();
		}

		/// <summary>
		/// Outside compare mode, a click replaces FirstVersion. In compare mode, clicks fill the
		/// first empty slot and a third distinct version restarts the pair. Example: with First A
		/// and Second empty, clicking B gives A and B, and clicking C then gives C and empty.
		/// Clicking a version already in either slot changes nothing.
		/// </summary>
		private void SelectVersionName(string version)
		{
			if (!CompareMode)
			{
				FirstVersion = version;
			}
			else if (version != FirstVersion && version != SecondVersion)
			{
				if (FirstVersion == string.Empty)
				{
					FirstVersion = version;
				}
				else if (SecondVersion == string.Empty)
				{
					SecondVersion = version;
				}
				else
				{
					FirstVersion = version;
					SecondVersion = string.Empty;
				}
			}

			FillProjectTable();
			// HasVersions is set to true without counting, because a version button was just
			// clicked or a version was just added.
			HasVersions = true;
			CanCompare = CurrentProject.Values.Count >= 2;
			VersionSelected = !CompareMode && (ShowVersions && !string.IsNullOrEmpty(FirstVersion));
			LoadWhereUsed();
			RefreshTabs();
		}

		/// <summary>
		/// Adds the version to the in-memory list and selects it, which also rebuilds the table and
		/// reloads the where-used tree.
		/// </summary>
		private void AddVersion(string version)
		{
			CurrentProject.Values.Add(version);
			SelectVersionName(version);
		}

		private void RemoveCurrentProject()
		{
			if (CurrentProject != null)
			{
				// Only the in-memory list changes here. The folder has already been handled by
				// Bridge.DeleteProject in OnRemoveProjectWork.
				Projects.Remove(CurrentProject);
				CurrentProject = null;
				FirstVersion = string.Empty;
				SecondVersion = string.Empty;
				FillProjectTable();
				ProjectSelected = false;
				VersionSelected = false;
				HasVersions = false;
				CanCompare = false;
				LoadWhereUsed();
				RefreshTabs();
			}
		}

		/// <summary>
		/// Removes FirstVersion from the list, not SecondVersion, and clears both. It is called
		/// after Bridge.DeleteVersion succeeded.
		/// </summary>
		private void RemoveCurrentVersion()
		{
			if (!string.IsNullOrWhiteSpace(FirstVersion) && CurrentProject != null)
			{
				CurrentProject.Values.Remove(FirstVersion);
				FirstVersion = string.Empty;
				SecondVersion = string.Empty;
				FillProjectTable();
				VersionSelected = false;
				HasVersions = CurrentProject.Values.Count > 0;
				CanCompare = CurrentProject.Values.Count >= 2;
				LoadWhereUsed();
				RefreshTabs();
			}
		}

		/// <summary>
		/// The trimmed name becomes a new project with no versions, selected at once. Both the add
		/// flow and the rename flow call this after their worker succeeds.
		/// </summary>
		private void AddProject(string name)
		{
			MaxStringHolder project = new MaxStringHolder();
			project.Label = name.Trim();
			Projects.Add(project);
			FirstVersion = string.Empty;
			SecondVersion = string.Empty;
			CurrentProject = project;
			FillProjectTable();
			ProjectSelected = true;
			VersionSelected = false;
			HasVersions = false;
			CanCompare = false;
			LoadWhereUsed();
			RefreshTabs();
		}

		/// <summary>
		/// In compare mode the versions stay shown and compare mode ends; otherwise the column
		/// toggles. Example: ShowVersions false with CompareMode false gives true, and ShowVersions
		/// true with CompareMode true gives true and leaves compare mode.
		/// </summary>
		private void ToggleVersions()
		{
			ShowVersions = CompareMode | !ShowVersions;
			CompareMode = false;
			SecondVersion = string.Empty;
			VersionSelected = ShowVersions && !string.IsNullOrEmpty(FirstVersion);
			FillProjectTable();
		}

		/// <summary>
		/// Turning compare mode on shows the version column and turning it off hides it.
		/// SecondVersion is cleared either way, so a new pair must be picked.
		/// </summary>
		private void ToggleCompareMode()
		{
			CompareMode = !CompareMode;
			VersionSelected = false;
			ShowVersions = CompareMode;
			SecondVersion = string.Empty;
			FillProjectTable();
		}

		/// <summary>
		/// Runs on the UI thread after OnCompareWork. The block count is read before ActiveJob is
		/// cleared. With results, the differences are shown and compare mode is turned off; with
		/// none, the GetText275 element is hidden. RefreshTabs then brings back the tabs hidden
		/// while comparing.
		/// </summary>
		private void OnCompareCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			bool hasResults = ActiveJob.GetBlockCount() > 0;
			if (hasResults)
			{
				ActiveJob.ShowDifferences();
			}

			progressTimer.Stop();
			projectBrowser.ShowElement(StringTable.GetText274());
			ActiveJob = null;
			if (hasResults)
			{
				ToggleCompareMode();
			}
			else
			{
				projectBrowser.HideElement(StringTable.GetText275());
			}

			RefreshTabs();
		}

		/// <summary>
		/// Runs the whole comparison on the worker thread. The UI learns about progress only
		/// through the timer reading GetStage.
		/// </summary>
		private void OnCompareWork(object sender, DoWorkEventArgs e)
		{
			ActiveJob.Run();
		}

		/// <summary>
		/// Maps the job stage to a status text, and a stage not listed keeps the GetText276
		/// default. It reads ActiveJob on the UI thread while the worker runs, and
		/// OnCompareCompleted stops the timer before clearing ActiveJob.
		/// </summary>
		private void OnProgressTick(object sender, EventArgs e)
		{
			string status = StringTable.GetText276();
			switch (ActiveJob.GetStage())
			{
				case DiffJob.JobStage.Diffed:
					status = StringTable.GetText277();
					break;
				case DiffJob.JobStage.Start:
					status = StringTable.GetText278();
					break;
				case DiffJob.JobStage.Loaded:
					status = StringTable.GetText279();
					break;
				case DiffJob.JobStage.Written:
					status = StringTable.GetText280();
					break;
				case DiffJob.JobStage.Reset:
					status = StringTable.GetText281();
					break;
			}

			projectBrowser.SetInnerText(StringTable.GetText282(), status);
		}

		/// <summary>
		/// Needs both comment markers and the comparison tool in settings; otherwise it hides the
		/// GetText283 element and returns. The pair is ordered with string.Compare so the left side
		/// sorts first: "2.0" and "1.0" become left "1.0" and right "2.0". Each folder is
		/// DataDirectory, the project label and the version joined by the separator.
		/// </summary>
		private void StartCompare()
		{
			if (string.IsNullOrWhiteSpace(Program.GetSettings().CodeCommentStart) || string.IsNullOrWhiteSpace(Program.GetSettings().CodeCommentEnd) || string.IsNullOrWhiteSpace(Program.GetSettings().TextComparisonPath))
			{
				projectBrowser.HideElement(StringTable.GetText283());
				return;
			}

			projectBrowser.ShowElement(StringTable.GetText283());
			projectBrowser.SetInnerText(StringTable.GetText282(), StringTable.GetText278());
			// Reached after the status text was set, so when a version is missing the page shows
			// the starting status but no job starts.
			if (FirstVersion == string.Empty || SecondVersion == string.Empty)
			{
				return;
			}

			string left = FirstVersion;
			string right = SecondVersion;
			if (string.Compare(left, right) == 1)
			{
				string swap = left;
				left = right;
				right = swap;
			}

			string leftFolder = Program.GetSettings().DataDirectory + StringTable.GetText36() + CurrentProject.Label + StringTable.GetText36() + left;
			string rightFolder = Program.GetSettings().DataDirectory + StringTable.GetText36() + CurrentProject.Label + StringTable.GetText36() + right;
			ActiveJob = new global::Models.AppSettings();
			ActiveJob.SetOutputPrefix(Program.GetSettings().DataDirectory + StringTable.GetText36() + CurrentProject.Label + StringTable.GetText36());
			ActiveJob.SetLeftSource(left);
			ActiveJob.SetRightSource(right);
			// The job's input is the list of records common to both version folders, as returned
			// by the bridge.
			ActiveJob.SetSourceText(Bridge.ListCommonRecords(leftFolder, rightFolder));
			// The timer is created once and reused by later comparisons. Its handler is attached
			// only at creation, so it is never attached twice.
			if (progressTimer == null)
			{
				progressTimer = new System.Windows.Forms.Timer();
				progressTimer.Interval = 500;
				progressTimer.Tick += new EventHandler(OnProgressTick);
			}

			progressTimer.Start();
			// ActiveJob is set before the worker starts and stays non-null until the comparison
			// completes. OnProjectCommand and RefreshTabs treat a non-null ActiveJob as a running
			// comparison.
			BackgroundWorker worker = new BackgroundWorker() { WorkerReportsProgress = false, WorkerSupportsCancellation = false };
			worker.DoWork += new DoWorkEventHandler(OnCompareWork);
			worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnCompareCompleted);
			worker.RunWorkerAsync();
			projectBrowser.ShowElement(StringTable.GetText284());
			projectBrowser.HideElement(StringTable.GetText274());
			RefreshTabs();
		}

		#endregion

		#region Welcome Tab

		/// <summary>
		/// The welcome page uses the same data-folder element ids as the options page, but its own
		/// methods handle them and write to welcomeBrowser.
		/// </summary>
		private void OnWelcomeCommand(string command)
		{
			if (command.StartsWith(StringTable.GetText147()))
			{
				BrowseWelcomeFolder();
			}

			if (command.StartsWith(StringTable.GetText148()))
			{
				ApplyWelcomeFolder();
			}

			if (command.StartsWith(StringTable.GetText285()))
			{
				ShowNewUserBox();
			}

			if (command.StartsWith(StringTable.GetText286()))
			{
				HideNewUserBox();
			}
		}

		/// <summary>
		/// NewUserBox 0 is the hidden state, and UpdateNewUserBox reads the same value whenever the
		/// welcome page is refreshed.
		/// </summary>
		private void HideNewUserBox()
		{
			Program.GetSettings().NewUserBox = 0;
			welcomeBrowser.ShowElement(StringTable.GetText287());
			welcomeBrowser.HideElement(StringTable.GetText288());
			welcomeLogo.Visible = false;
		}

		/// <summary>
		/// Stores 2 when all four checklist items are done and 1 otherwise. In state 1 the
		/// GetText287 element is hidden.
		/// </summary>
		private void ShowNewUserBox()
		{
			welcomeBrowser.ShowElement(StringTable.GetText288());
			if (ChecklistComplete())
			{
				Program.GetSettings().NewUserBox = 2;
			}
			else
			{
				welcomeBrowser.HideElement(StringTable.GetText287());
				Program.GetSettings().NewUserBox = 1;
			}

			welcomeLogo.Visible = true;
		}

		/// <summary>
		/// Applies NewUserBox. State 0 hides the box and logo; state 1 shows them while the
		/// checklist is open and moves to 2 once it is complete; state 2 shows both elements. Any
		/// other value leaves the page unchanged. The recursive call happens at most once, because
		/// state 2 does not recurse.
		/// </summary>
		private void UpdateNewUserBox()
		{
			switch (Program.GetSettings().NewUserBox)
			{
				default:
					return;
				case 0:
					welcomeBrowser.HideElement(StringTable.GetText288());
					welcomeBrowser.ShowElement(StringTable.GetText287());
					welcomeLogo.Visible = false;
					return;
				case 1:
					if (ChecklistComplete())
					{
						Program.GetSettings().NewUserBox = 2;
						UpdateNewUserBox();
						return;
					}

					welcomeBrowser.ShowElement(StringTable.GetText288());
					welcomeBrowser.HideElement(StringTable.GetText287());
					welcomeLogo.Visible = true;
					return;
				case 2:
					welcomeBrowser.ShowElement(StringTable.GetText288());
					welcomeBrowser.ShowElement(StringTable.GetText287());
					welcomeLogo.Visible = true;
					return;
			}
		}

		/// <summary>
		/// Marks four checklist items: a data folder is set, at least one project exists, some
		/// project has a version, and some project has two or more. Example: with a folder set,
		/// projects with 0 and 3 versions complete all four. UpdateNewUserBox runs before the items
		/// are updated, so it sees the classes from the previous pass.
		/// </summary>
		private void UpdateChecklist()
		{
			UpdateNewUserBox();
			bool hasFolder = !string.IsNullOrWhiteSpace(Program.GetSettings().DataDirectory);
			SetChecklistItem(StringTable.GetText289(), hasFolder);
			bool hasProjects = Projects.Count > 0;
			SetChecklistItem(StringTable.GetText290(), hasProjects);
			bool hasVersion = Projects.Count(project => project.Values.Count > 0) > 0;
			SetChecklistItem(StringTable.GetText291(), hasVersion);
			bool hasTwoVersions = Projects.Count(project => project.Values.Count > 1) > 0;
			SetChecklistItem(StringTable.GetText292(), hasTwoVersions);
		}

		/// <summary>
		/// Writes the class only when it differs from the wanted one, leaving unchanged items
		/// untouched.
		/// </summary>
		private void SetChecklistItem(string id, bool done)
		{
			if (done)
			{
				if (welcomeBrowser.GetClassName(id) != StringTable.GetText293())
				{
					welcomeBrowser.SetClassName(id, StringTable.GetText293());
					return;
				}
			}
			else if (welcomeBrowser.GetClassName(id) != StringTable.GetText294())
			{
				welcomeBrowser.SetClassName(id, StringTable.GetText294());
			}
		}

		/// <summary>
		/// Reads completion back from the element classes that SetChecklistItem wrote. The result
		/// reflects the last UpdateChecklist, not the current settings.
		/// </summary>
		private bool ChecklistComplete()
		{
			return welcomeBrowser.GetClassName(StringTable.GetText289()) == StringTable.GetText293() &&
				welcomeBrowser.GetClassName(StringTable.GetText290()) == StringTable.GetText293() &&
				welcomeBrowser.GetClassName(StringTable.GetText291()) == StringTable.GetText293() &&
				welcomeBrowser.GetClassName(StringTable.GetText292()) == StringTable.GetText293();
		}

		private void BrowseWelcomeFolder()
		{
			object current = welcomeBrowser.GetDomValue(StringTable.GetText128());
			string startFolder = current == null ? string.Empty : (string)current;
			string folder = SelectFolder(startFolder);
			if (string.IsNullOrWhiteSpace(folder))
			{
				return;
			}

			folder = AppendSubFolder(folder, StringTable.GetText129());
			if (!string.IsNullOrWhiteSpace(folder))
			{
				welcomeBrowser.SetDomValue(StringTable.GetText128(), folder);
			}
		}

		/// <summary>
		/// Does the same checks as ApplyDataFolder, including creating the folder before the
		/// 180-character length check. It updates the welcome page and always refreshes the tabs,
		/// because the projects tab depends on the folder.
		/// </summary>
		private void ApplyWelcomeFolder()
		{
			string folder = (string)welcomeBrowser.GetDomValue(StringTable.GetText128());
			if (string.IsNullOrWhiteSpace(folder))
			{
				return;
			}

			folder = folder.Trim();
			if (!Directory.Exists(folder))
			{
				try
				{
					Directory.CreateDirectory(folder);
				}
				catch
				{
					welcomeBrowser.ShowElement(StringTable.GetText130());
					return;
				}
			}

			if (folder.Length > 180)
			{
				welcomeBrowser.ShowElement(StringTable.GetText131());
				return;
			}

			Program.GetSettings().DataDirectory = folder;
			welcomeBrowser.SelectItem(null, null);
			Bridge.ReadProjects();
			Projects = Bridge.GetProjects();
			ResetProjects();
			UpdateChecklist();
			RefreshTabs();
		}

		/// <summary>
		/// Builds the welcome page like the other pages. Its DocumentCompleted handler is the one
		/// that reveals the form and starts the background loaders.
		/// </summary>
		public void BuildHtmlDocument()
		{
			try
			{
				welcomeBrowser.ClickHandler = new ScriptableBrowser.ElementCallback(OnWelcomeCommand);
				StringBuilder html = new StringBuilder();
				AppendLines(html,
					StringTable.GetText42(), StringTable.GetText43(), StringTable.GetText44(), StringTable.GetText45(),
					StringTable.GetText46(), StringTable.GetText47(), StringTable.GetText48(), StringTable.GetText176(),
					StringTable.GetText58(), StringTable.GetText177(), StringTable.GetText178(), StringTable.GetText179(),
					StringTable.GetText180(), StringTable.GetText181(), StringTable.GetText182(), StringTable.GetText183(),
					StringTable.GetText69(), StringTable.GetText48(), StringTable.GetText184(), StringTable.GetText58(),
					StringTable.GetText185(), StringTable.GetText69(), StringTable.GetText48(), StringTable.GetText57(),
					StringTable.GetText58());
				html.AppendLine(string.Format(StringTable.GetText59(), BackColor.R, BackColor.G, BackColor.B, BackColor.A));
				AppendLines(html,
					StringTable.GetText60(), StringTable.GetText61(), StringTable.GetText62(), StringTable.GetText63(),
					StringTable.GetText64(), StringTable.GetText65(), StringTable.GetText66(), StringTable.GetText67(),
					StringTable.GetText186(), StringTable.GetText69(), StringTable.GetText48(), StringTable.GetText187(),
					StringTable.GetText58(), StringTable.GetText188(), StringTable.GetText69(), StringTable.GetText48(),
					StringTable.GetText70(), StringTable.GetText58(), StringTable.GetText71(), StringTable.GetText72(),
					StringTable.GetText73(), StringTable.GetText74(), StringTable.GetText75(), StringTable.GetText76(),
					StringTable.GetText77(), StringTable.GetText69(), StringTable.GetText78(), StringTable.GetText58(),
					StringTable.GetText79(), StringTable.GetText80(), StringTable.GetText69(), StringTable.GetText48(),
					StringTable.GetText189(), StringTable.GetText58(), StringTable.GetText190(), StringTable.GetText69(),
					StringTable.GetText48(), StringTable.GetText191(), StringTable.GetText58(), StringTable.GetText71(),
					StringTable.GetText69(), StringTable.GetText1(), StringTable.GetText295(), StringTable.GetText58(),
					StringTable.GetText296(), StringTable.GetText297(), StringTable.GetText298(), StringTable.GetText299(),
					StringTable.GetText300(), StringTable.GetText301(), StringTable.GetText302(), StringTable.GetText69(),
					StringTable.GetText1(), StringTable.GetText303(), StringTable.GetText1(), StringTable.GetText304(),
					StringTable.GetText58(), StringTable.GetText305(), StringTable.GetText306(), StringTable.GetText307(),
					StringTable.GetText308(), StringTable.GetText183(), StringTable.GetText69(), StringTable.GetText1(),
					StringTable.GetText309(), StringTable.GetText58(), StringTable.GetText300(), StringTable.GetText310(),
					StringTable.GetText311(), StringTable.GetText69(), StringTable.GetText1(), StringTable.GetText312(),
					StringTable.GetText58(), StringTable.GetText313(), StringTable.GetText314(), StringTable.GetText315(),
					StringTable.GetText316(), StringTable.GetText317(), StringTable.GetText69(), StringTable.GetText1(),
					StringTable.GetText318(), StringTable.GetText58(), StringTable.GetText319(), StringTable.GetText320(),
					StringTable.GetText321(), StringTable.GetText322(), StringTable.GetText69(), StringTable.GetText1(),
					StringTable.GetText323(), StringTable.GetText58(), StringTable.GetText324(), StringTable.GetText320(),
					StringTable.GetText321(), StringTable.GetText325(), StringTable.GetText69(), StringTable.GetText81(),
					StringTable.GetText82(), StringTable.GetText83(), StringTable.GetText326(), StringTable.GetText327(),
					StringTable.GetText193(), StringTable.GetText328(), StringTable.GetText329(), StringTable.GetText330(),
					StringTable.GetText200(), StringTable.GetText331(), StringTable.GetText201(), StringTable.GetText202(),
					StringTable.GetText204(), StringTable.GetText95(), StringTable.GetText203(), StringTable.GetText99(),
					StringTable.GetText206(), StringTable.GetText332(), StringTable.GetText99(), StringTable.GetText208(),
					StringTable.GetText209(), StringTable.GetText99(), StringTable.GetText333(), StringTable.GetText193(),
					StringTable.GetText220(), StringTable.GetText203(), StringTable.GetText99(), StringTable.GetText334(),
					StringTable.GetText193(), StringTable.GetText335(), StringTable.GetText336(), StringTable.GetText193(),
					StringTable.GetText99(), StringTable.GetText337(), StringTable.GetText193(), StringTable.GetText338(),
					StringTable.GetText339(), StringTable.GetText193(), StringTable.GetText99(), StringTable.GetText340(),
					StringTable.GetText341(), StringTable.GetText99(), StringTable.GetText342(), StringTable.GetText343(),
					StringTable.GetText344(), StringTable.GetText345(), StringTable.GetText346(), StringTable.GetText347(),
					StringTable.GetText348(), StringTable.GetText349(), StringTable.GetText350(), StringTable.GetText95(),
					StringTable.GetText193(), StringTable.GetText111(), StringTable.GetText112());
				welcomeBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(OnWelcomeDocumentCompleted);
				welcomeBrowser.DocumentText = html.ToString();
			}
			catch
			{
				throw new Exception(StringTable.GetText351());
			}
		}

		/// <summary>
		/// Last step of start-up. With no data folder set, the folder editor opens; then the
		/// checklist and new-user box are updated, the form is made visible and both background
		/// workers start.
		/// </summary>
		private void OnWelcomeDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			ScriptableBrowser browser = (ScriptableBrowser)sender;
			browser.SubscribeClick(StringTable.GetText285());
			browser.SubscribeClick(StringTable.GetText286());
			browser.SubscribeClick(StringTable.GetText147());
			browser.SubscribeClick(StringTable.GetText148());
			browser.AllowNavigation = false;
			if (string.IsNullOrWhiteSpace(Program.GetSettings().DataDirectory))
			{
				browser.SelectItem(StringTable.GetText352(), StringTable.GetText128());
			}

			UpdateChecklist();
			UpdateNewUserBox();
			RevealForm();
			StartLoadWorker();
		}

		/// <summary>
		/// Starts both workers. RunWorkerAsync throws InvalidOperationException when a worker is
		/// already busy.
		/// </summary>
		public void StartLoadWorker()
		{
			updateWorker.RunWorkerAsync();
			loadWorker.RunWorkerAsync();
		}

		/// <summary>
		/// Runs on a worker thread. It fetches the session status through Bridge.FetchOnly, sets
		/// sessionLoaded, then hands the page update to the UI thread with Invoke. Exceptions from
		/// that step are swallowed.
		/// </summary>
		private void OnLoadWork(object sender, DoWorkEventArgs e)
		{
			string error;
			string status = Bridge.FetchOnly(out error);
			// Set whether or not an error came back. RefreshTabs needs it to show the projects,
			// where-used and options tabs.
			sessionLoaded = true;
			try
			{
				// The page update is skipped when Invoke is not required or the form is already
				// disposed.
				if (InvokeRequired && !IsDisposed)
				{
					Invoke(new MethodInvoker(() =>
					{
						welcomeBrowser.ShowElement(StringTable.GetText677());
						if (string.IsNullOrWhiteSpace(error))
						{
							welcomeBrowser.SetInnerHtml(StringTable.GetText353(), status);
							welcomeBrowser.ShowElement(StringTable.GetText354());
							welcomeBrowser.HideElement(StringTable.GetText355());
						}
						else
						{
							welcomeBrowser.SetInnerHtml(StringTable.GetText356(), error);
							welcomeBrowser.ShowElement(StringTable.GetText355());
							welcomeBrowser.HideElement(StringTable.GetText354());
						}

						RefreshTabs();
					}));
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// When update checks are on and CheckForUpdate started the updater, the whole process ends
		/// at once with exit code 0, straight from this worker thread.
		/// </summary>
		private void OnUpdateWork(object sender, DoWorkEventArgs e)
		{
			if (Program.GetSettings().CheckUpdates && CheckForUpdate())
			{
				Environment.Exit(0);
			}
		}

		/// <summary>
		/// Does nothing until the load worker has run. After that it re-reads the result through
		/// Bridge.FetchResult and shows either the status or the error, with the same layout as
		/// OnLoadWork.
		/// </summary>
		private void ShowSessionStatus()
		{
			if (!sessionLoaded)
			{
				return;
			}

			string error;
			string status = Bridge.FetchResult(out error);
			if (string.IsNullOrWhiteSpace(error))
			{
				welcomeBrowser.SetInnerHtml(StringTable.GetText353(), status);
				welcomeBrowser.ShowElement(StringTable.GetText354());
				welcomeBrowser.HideElement(StringTable.GetText355());
				return;
			}

			welcomeBrowser.SetInnerHtml(StringTable.GetText356(), error);
			welcomeBrowser.ShowElement(StringTable.GetText355());
			welcomeBrowser.HideElement(StringTable.GetText354());
		}

		#endregion

		#region Project Commands

		/// <summary>
		/// While a comparison runs, every command except the cancel id is ignored, and cancelling
		/// only sets a flag that the job reads. Otherwise each id is tested with StartsWith, and
		/// three different ids toggle compare mode.
		/// </summary>
		private void OnProjectCommand(string command)
		{
			if (ActiveJob != null)
			{
				if (command.StartsWith(StringTable.GetText357()))
				{
					ActiveJob.CancelRequested = true;
				}

				return;
			}

			if (command.StartsWith(StringTable.GetText358()))
			{
				OpenAddProject();
			}

			if (command.StartsWith(StringTable.GetText359()))
			{
				OpenRenameProject();
			}

			if (command.StartsWith(StringTable.GetText360()))
			{
				ImportArchive();
			}

			if (command.StartsWith(StringTable.GetText361()))
			{
				ExtractArchive();
			}

			if (command.StartsWith(StringTable.GetText362()))
			{
				OpenRemoveProject();
			}

			if (command.StartsWith(StringTable.GetText363()))
			{
				RemoveVersion();
			}

			if (command.StartsWith(StringTable.GetText364()))
			{
				ToggleVersions();
			}

			if (command.StartsWith(StringTable.GetText365()))
			{
				ToggleCompareMode();
			}

			if (command.StartsWith(StringTable.GetText366()))
			{
				AddProjectFromInput();
			}

			if (command.StartsWith(StringTable.GetText367()))
			{
				CloseAddProject();
			}

			if (command.StartsWith(StringTable.GetText368()))
			{
				RenameProjectFromInput();
			}

			if (command.StartsWith(StringTable.GetText369()))
			{
				CloseRenameProject();
			}

			if (command.StartsWith(StringTable.GetText370()))
			{
				ConfirmRemoveProject();
			}

			if (command.StartsWith(StringTable.GetText371()))
			{
				CloseRemoveProject();
			}

			if (command.StartsWith(StringTable.GetText372()))
			{
				StartCompare();
			}

			if (command.StartsWith(StringTable.GetText373()))
			{
				ToggleCompareMode();
			}

			if (command.StartsWith(StringTable.GetText374()))
			{
				ToggleCompareMode();
			}
		}

		/// <summary>
		/// Deletes only the files directly inside the folder, then removes the folder.
		/// Directory.Delete without the recursive flag throws IOException if sub-folders remain. A
		/// missing folder is a no-op.
		/// </summary>
		private void DeleteFolder(string folder)
		{
			if (Directory.Exists(folder))
			{
				foreach (string file in Directory.GetFiles(folder))
				{
					File.Delete(file);
				}

				Directory.Delete(folder);
			}
		}

		/// <summary>
		/// Re-imports the greatest version of the current project into a folder named by the
		/// bridge. It unpacks the archive into a work folder, checks for the where-used files, then
		/// copies and verifies into the target. It returns an empty string on success or when the
		/// target already exists, and an error text otherwise.
		/// </summary>
		public string ImportFolder()
		{
			string targetFolder = Bridge.ReimportFolder(CurrentProject.Label, CurrentProject.Values.Max());
			if (Directory.Exists(targetFolder))
			{
				return string.Empty;
			}

			string error;
			string tempFolder = Bridge.CreateWorkFolder(out error);
			if (!string.IsNullOrWhiteSpace(error))
			{
				return error;
			}

			// The archive path is DataDirectory, the label, the greatest version and a
			// string-table suffix.
			string archive = Program.GetSettings().DataDirectory + StringTable.GetText36() + CurrentProject.Label + StringTable.GetText36() + CurrentProject.Values.Max() + StringTable.GetText375();
			RunArchiveWithOption(archive, CurrentProject.Label, tempFolder);
			if (!HasWhereUsedFiles(tempFolder + StringTable.GetText36()))
			{
				DeleteFolder(tempFolder);
				return StringTable.GetText376();
			}

			try
			{
				// If creating the target fails but the folder exists afterwards, the import counts
				// as done and an empty string is returned.
				Directory.CreateDirectory(targetFolder);
			}
			catch
			{
				if (Directory.Exists(targetFolder))
				{
					DeleteFolder(tempFolder);
					return string.Empty;
				}

				return StringTable.GetText377();
			}

			if (!Bridge.CopyAndVerify(tempFolder, targetFolder, out error))
			{
				DeleteFolder(tempFolder);
				DeleteFolder(targetFolder);
				return error;
			}

			DeleteFolder(tempFolder);
			// The version name is the last path segment after the final backslash or slash.
			// Example: "D:\Data\P\7" gives "7".
			string version = targetFolder.Substring(targetFolder.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
			AddVersion(version);
			return string.Empty;
		}

		/// <summary>
		/// On success the work folder is removed and the target's last segment is added as a
		/// version. On error both folders are removed, the message is shown, and the form stays
		/// open.
		/// </summary>
		private void OnImportCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			WorkItem item = e.Result as WorkItem;
			projectBrowser.ShowElement(StringTable.GetText378());
			if (string.IsNullOrWhiteSpace(item.Error))
			{
				DeleteFolder(item.TempFolder);
				string version = item.TargetFolder.Substring(item.TargetFolder.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
				AddVersion(version);
			}
			else
			{
				DeleteFolder(item.TempFolder);
				DeleteFolder(item.TargetFolder);
				projectBrowser.SetInnerText(StringTable.GetText379(), item.Error);
				projectBrowser.ShowElement(StringTable.GetText380());
				return;
			}

			projectBrowser.SelectItem(null, null);
		}

		private void OnImportWork(object sender, DoWorkEventArgs e)
		{
			WorkItem item = e.Argument as WorkItem;
			// Runs on a worker thread. CopyAndVerify writes its message straight into item.Error, and it
			// is read on the UI thread in the completed handler.
			Bridge.CopyAndVerify(item.TempFolder, item.TargetFolder, out item.Error);
			e.Result = item;
		}

		/// <summary>
		/// Unpacking runs on the UI thread and blocks until the tool exits; only copy-and-verify
		/// runs on a worker. Each failure before the worker starts shows an error element and
		/// returns. The target name is requested from Bridge.NewVersionFolder only after the
		/// unpacked files pass the check.
		/// </summary>
		private void ImportArchive()
		{
			projectBrowser.ShowElement(StringTable.GetText380());
			string archive = SelectArchive();
			// A cancelled file dialog returns an empty string, which is reported as an error.
			if (archive.Length == 0)
			{
				projectBrowser.SetInnerText(StringTable.GetText379(), StringTable.GetText381());
				projectBrowser.ShowElement(StringTable.GetText380());
				return;
			}

			string error;
			string tempFolder = Bridge.CreateWorkFolder(out error);
			if (!string.IsNullOrWhiteSpace(error))
			{
				projectBrowser.SetInnerText(StringTable.GetText379(), error);
				projectBrowser.ShowElement(StringTable.GetText380());
				return;
			}

			RunArchive(archive, tempFolder);
			if (!HasWhereUsedFiles(tempFolder + StringTable.GetText36()))
			{
				DeleteFolder(tempFolder);
				projectBrowser.SetInnerText(StringTable.GetText379(), StringTable.GetText382());
				projectBrowser.ShowElement(StringTable.GetText380());
				return;
			}

			string targetFolder = Bridge.NewVersionFolder(CurrentProject.Label, out error);
			if (!string.IsNullOrWhiteSpace(error))
			{
				DeleteFolder(tempFolder);
				projectBrowser.SetInnerText(StringTable.GetText379(), error);
				projectBrowser.ShowElement(StringTable.GetText380());
				return;
			}

			projectBrowser.HideElement(StringTable.GetText378());
			BackgroundWorker worker = new BackgroundWorker() { WorkerReportsProgress = false, WorkerSupportsCancellation = false };
			worker.DoWork += new DoWorkEventHandler(OnImportWork);
			worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnImportCompleted);
			WorkItem item = new WorkItem();
			item.TempFolder = tempFolder;
			item.TargetFolder = targetFolder;
			worker.RunWorkerAsync(item);
		}

		/// <summary>
		/// Works like OnImportCompleted, using the extract flow's page elements.
		/// </summary>
		private void OnExtractCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			WorkItem item = e.Result as WorkItem;
			projectBrowser.ShowElement(StringTable.GetText383());
			if (string.IsNullOrWhiteSpace(item.Error))
			{
				DeleteFolder(item.TempFolder);
				string version = item.TargetFolder.Substring(item.TargetFolder.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
				AddVersion(version);
			}
			else
			{
				DeleteFolder(item.TempFolder);
				DeleteFolder(item.TargetFolder);
				projectBrowser.SetInnerText(StringTable.GetText384(), item.Error);
				projectBrowser.ShowElement(StringTable.GetText385());
				return;
			}

			projectBrowser.SelectItem(null, null);
		}

		/// <summary>
		/// The extract tool writes an archive into the work folder, and the archive tool then
		/// unpacks it with the project label and the work folder as its other arguments. The rest
		/// matches ImportArchive, including OnImportWork for the copy.
		/// </summary>
		private void ExtractArchive()
		{
			projectBrowser.ShowElement(StringTable.GetText385());
			string error;
			string tempFolder = Bridge.CreateWorkFolder(out error);
			if (!string.IsNullOrWhiteSpace(error))
			{
				projectBrowser.SetInnerText(StringTable.GetText384(), error);
				projectBrowser.ShowElement(StringTable.GetText385());
				return;
			}

			RunExtract(tempFolder);
			// The extract tool's output is expected at the work folder path plus the suffix used
			// for archive files.
			if (!File.Exists(tempFolder + StringTable.GetText375()))
			{
				DeleteFolder(tempFolder);
				projectBrowser.SetInnerText(StringTable.GetText384(), StringTable.GetText386());
				projectBrowser.ShowElement(StringTable.GetText385());
				return;
			}

			RunArchiveWithOption(tempFolder + StringTable.GetText375(), CurrentProject.Label, tempFolder);
			if (!HasWhereUsedFiles(tempFolder + StringTable.GetText36()))
			{
				DeleteFolder(tempFolder);
				projectBrowser.SetInnerText(StringTable.GetText384(), StringTable.GetText382());
				projectBrowser.ShowElement(StringTable.GetText385());
				return;
			}

			string targetFolder = Bridge.NewVersionFolder(CurrentProject.Label, out error);
			if (!string.IsNullOrWhiteSpace(error))
			{
				DeleteFolder(tempFolder);
				projectBrowser.SetInnerText(StringTable.GetText384(), error);
				projectBrowser.ShowElement(StringTable.GetText385());
				return;
			}

			projectBrowser.HideElement(StringTable.GetText383());
			BackgroundWorker worker = new BackgroundWorker() { WorkerReportsProgress = false, WorkerSupportsCancellation = false };
			worker.DoWork += new DoWorkEventHandler(OnImportWork);
			worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnExtractCompleted);
			WorkItem item = new WorkItem();
			item.TempFolder = tempFolder;
			item.TargetFolder = targetFolder;
			worker.RunWorkerAsync(item);
		}

		private void OpenAddProject()
		{
			projectBrowser.SelectItem(StringTable.GetText387(), StringTable.GetText388());
		}

		/// <summary>
		/// Runs on the UI thread. An error keeps the add form open and shows the message. Success
		/// adds and selects the project, closes the form and updates NoProjects.
		/// </summary>
		private void OnAddProjectCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			WorkItem item = e.Result as WorkItem;
			projectBrowser.ShowElement(StringTable.GetText389());
			projectBrowser.HideElement(StringTable.GetText387());
			if (string.IsNullOrWhiteSpace(item.Error))
			{
				// The name is added only after Bridge.CreateProject accepted it on the worker thread.
				AddProject(item.Name);
			}
			else
			{
				projectBrowser.SetInnerText(StringTable.GetText390(), item.Error);
				projectBrowser.ShowElement(StringTable.GetText391());
				return;
			}

			projectBrowser.SelectItem(null, null);
			NoProjects = Projects.Count == 0;
		}

		/// <summary>
		/// Runs on the worker thread. Bridge.CreateProject returns an error text, blank on success.
		/// The rename flow uses this same work method.
		/// </summary>
		private void OnAddProjectWork(object sender, DoWorkEventArgs e)
		{
			WorkItem item = e.Argument as WorkItem;
			item.Error = Bridge.CreateProject(item.Name);
			e.Result = item;
		}

		/// <summary>
		/// The typed name is reduced to printable ASCII before it goes to the bridge.
		/// </summary>
		private void AddProjectFromInput()
		{
			string name = (string)projectBrowser.GetDomValue(StringTable.GetText388());
			name = ToPrintable(name);
			projectBrowser.HideElement(StringTable.GetText389());
			projectBrowser.ShowElement(StringTable.GetText387());
			BackgroundWorker worker = new BackgroundWorker() { WorkerReportsProgress = false, WorkerSupportsCancellation = false };
			worker.DoWork += new DoWorkEventHandler(OnAddProjectWork);
			worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnAddProjectCompleted);
			WorkItem item = new WorkItem();
			item.Name = name;
			worker.RunWorkerAsync(item);
		}

		private void CloseAddProject()
		{
			projectBrowser.SelectItem(null, null);
		}

		private void OpenRenameProject()
		{
			projectBrowser.SelectItem(StringTable.GetText392(), StringTable.GetText393());
		}

		/// <summary>
		/// Replace characters outside printable ASCII
		/// </summary>
		private string ToPrintable(string text)
		{
			StringBuilder result = new StringBuilder();
			foreach (char character in text)
			{
				// Keeps characters from space through tilde, codes 32 to 126, and turns every
				// other character into '?'. Example: "Café" becomes "Caf?".
				result.Append(character >= ' ' && character <= '~' ? character : '?');
			}

			return result.ToString();
		}

		/// <summary>
		/// Works like OnAddProjectCompleted, using the rename form's page elements. A successful
		/// result adds the name as a new project through AddProject.
		/// </summary>
		private void OnRenameCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			WorkItem item = e.Result as WorkItem;
			projectBrowser.ShowElement(StringTable.GetText394());
			projectBrowser.HideElement(StringTable.GetText392());
			if (string.IsNullOrWhiteSpace(item.Error))
			{
				AddProject(item.Name);
			}
			else
			{
				projectBrowser.SetInnerText(StringTable.GetText395(), item.Error);
				projectBrowser.ShowElement(StringTable.GetText396());
				return;
			}

			projectBrowser.SelectItem(null, null);
			NoProjects = Projects.Count == 0;
		}

		/// <summary>
		/// Sends the new name through OnAddProjectWork, which calls Bridge.CreateProject, exactly
		/// as adding does.
		/// </summary>
		private void RenameProjectFromInput()
		{
			string name = (string)projectBrowser.GetDomValue(StringTable.GetText393());
			name = ToPrintable(name);
			projectBrowser.HideElement(StringTable.GetText394());
			projectBrowser.ShowElement(StringTable.GetText392());
			BackgroundWorker worker = new BackgroundWorker() { WorkerReportsProgress = false, WorkerSupportsCancellation = false };
			worker.DoWork += new DoWorkEventHandler(OnAddProjectWork);
			worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnRenameCompleted);
			WorkItem item = new WorkItem();
			item.Name = name;
			worker.RunWorkerAsync(item);
		}

		private void CloseRenameProject()
		{
			projectBrowser.SelectItem(null, null);
		}

		/// <summary>
		/// On success RemoveCurrentVersion removes FirstVersion from the in-memory list. On error
		/// the message is shown and the form stays open.
		/// </summary>
		private void OnRemoveVersionCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			WorkItem item = e.Result as WorkItem;
			projectBrowser.ShowElement(StringTable.GetText397());
			if (string.IsNullOrWhiteSpace(item.Error))
			{
				RemoveCurrentVersion();
			}
			else
			{
				projectBrowser.SetInnerText(StringTable.GetText398(), item.Error);
				projectBrowser.ShowElement(StringTable.GetText399());
				return;
			}

			projectBrowser.SelectItem(null, null);
		}

		/// <summary>
		/// Reads CurrentProject and FirstVersion as they are when the worker runs, not as they were
		/// when RemoveVersion started it.
		/// </summary>
		private void OnRemoveVersionWork(object sender, DoWorkEventArgs e)
		{
			WorkItem item = e.Argument as WorkItem;
			item.Error = Bridge.DeleteVersion(CurrentProject.Label, FirstVersion);
			e.Result = item;
		}

		/// <summary>
		/// Does nothing when no version or project is selected. The WorkItem carries no input and
		/// only brings the error back.
		/// </summary>
		private void RemoveVersion()
		{
			if (string.IsNullOrWhiteSpace(FirstVersion) || CurrentProject == null)
			{
				return;
			}

			projectBrowser.HideElement(StringTable.GetText397());
			BackgroundWorker worker = new BackgroundWorker() { WorkerReportsProgress = false, WorkerSupportsCancellation = false };
			worker.DoWork += new DoWorkEventHandler(OnRemoveVersionWork);
			worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnRemoveVersionCompleted);
			WorkItem item = new WorkItem();
			worker.RunWorkerAsync(item);
		}

		private void OpenRemoveProject()
		{
			projectBrowser.SelectItem(StringTable.GetText400(), StringTable.GetText401());
		}

		private void OnRemoveProjectCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			WorkItem item = e.Result as WorkItem;
			projectBrowser.ShowElement(StringTable.GetText402());
			projectBrowser.HideElement(StringTable.GetText403());
			if (string.IsNullOrWhiteSpace(item.Error))
			{
				RemoveCurrentProject();
			}
			else
			{
				projectBrowser.SetInnerText(StringTable.GetText404(), item.Error);
				projectBrowser.ShowElement(StringTable.GetText405());
				return;
			}

			projectBrowser.SelectItem(null, null);
			NoProjects = Projects.Count == 0;
		}

		/// <summary>
		/// Reads CurrentProject on the worker thread. A null project produces a fixed error text
		/// instead of a bridge call.
		/// </summary>
		private void OnRemoveProjectWork(object sender, DoWorkEventArgs e)
		{
			WorkItem item = e.Argument as WorkItem;
			if (CurrentProject == null)
			{
				item.Error = StringTable.GetText406();
			}
			else
			{
				item.Error = Bridge.DeleteProject(CurrentProject.Label);
			}

			e.Result = item;
		}

		/// <summary>
		/// Continues only when the confirmation input, read through a reflected member on the DOM
		/// value, equals an expected string-table text. Any other answer does nothing.
		/// </summary>
		private void ConfirmRemoveProject()
		{
			object input = projectBrowser.GetDomValue(StringTable.GetText401());
			string answer = (string)input.GetType().InvokeMember(StringTable.GetText407(), BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, input, null);
			if (answer == StringTable.GetText408())
			{
				projectBrowser.HideElement(StringTable.GetText402());
				projectBrowser.ShowElement(StringTable.GetText403());
				BackgroundWorker worker = new BackgroundWorker() { WorkerReportsProgress = false, WorkerSupportsCancellation = false };
				worker.DoWork += new DoWorkEventHandler(OnRemoveProjectWork);
				worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnRemoveProjectCompleted);
				WorkItem item = new WorkItem();
				worker.RunWorkerAsync(item);
			}
		}

		private void CloseRemoveProject()
		{
			projectBrowser.SelectItem(null, null);
		}

		/// <summary>
		/// False until the load worker has run. After that, the session is valid when
		/// Bridge.FetchResult reports a blank error. The CompareMode setter uses this check.
		/// </summary>
		private bool IsSessionValid()
		{
			if (!sessionLoaded)
			{
				return false;
			}

			string error;
			Bridge.FetchResult(out error);
			return string.IsNullOrWhiteSpace(error);
		}

		/// <summary>
		/// Builds the projects page, with the middle markup block included only when showExtra is
		/// true. OnProjectDocumentCompleted subscribes to the GetText361 element only when that
		/// element is present.
		/// </summary>
		public void BuildProjectPage(bool showExtra)
		{
			try
			{
				projectBrowser.ClickHandler = new ScriptableBrowser.ElementCallback(OnProjectCommand);
				StringBuilder html = new StringBuilder();
				AppendLines(html,
					StringTable.GetText42(), StringTable.GetText43(), StringTable.GetText44(), StringTable.GetText45(),
					StringTable.GetText46(), StringTable.GetText47(), StringTable.GetText48(), StringTable.GetText176(),
					StringTable.GetText58(), StringTable.GetText177(), StringTable.GetText178(), StringTable.GetText179(),
					StringTable.GetText180(), StringTable.GetText181(), StringTable.GetText182(), StringTable.GetText183(),
					StringTable.GetText69(), StringTable.GetText48(), StringTable.GetText184(), StringTable.GetText58(),
					StringTable.GetText185(), StringTable.GetText69(), StringTable.GetText48(), StringTable.GetText57(),
					StringTable.GetText58());
				html.AppendLine(string.Format(StringTable.GetText59(), BackColor.R, BackColor.G, BackColor.B, BackColor.A));
				AppendLines(html,
					StringTable.GetText60(), StringTable.GetText61(), StringTable.GetText62(), StringTable.GetText63(),
					StringTable.GetText64(), StringTable.GetText65(), StringTable.GetText66(), StringTable.GetText67(),
					StringTable.GetText69(), StringTable.GetText48(), StringTable.GetText187(), StringTable.GetText58(),
					StringTable.GetText188(), StringTable.GetText69(), StringTable.GetText48(), StringTable.GetText70(),
					StringTable.GetText58(), StringTable.GetText71(), StringTable.GetText72(), StringTable.GetText73(),
					StringTable.GetText74(), StringTable.GetText75(), StringTable.GetText76(), StringTable.GetText77(),
					StringTable.GetText69(), StringTable.GetText78(), StringTable.GetText58(), StringTable.GetText79(),
					StringTable.GetText80(), StringTable.GetText69(), StringTable.GetText48(), StringTable.GetText409(),
					StringTable.GetText58(), StringTable.GetText71(), StringTable.GetText72(), StringTable.GetText73(),
					StringTable.GetText410(), StringTable.GetText75(), StringTable.GetText76(), StringTable.GetText77(),
					StringTable.GetText69(), StringTable.GetText78(), StringTable.GetText58(), StringTable.GetText79(),
					StringTable.GetText80(), StringTable.GetText69(), StringTable.GetText48(), StringTable.GetText189(),
					StringTable.GetText58(), StringTable.GetText190(), StringTable.GetText69(), StringTable.GetText48(),
					StringTable.GetText191(), StringTable.GetText58(), StringTable.GetText71(), StringTable.GetText69(),
					StringTable.GetText81(), StringTable.GetText82(), StringTable.GetText83(), StringTable.GetText411(),
					StringTable.GetText193(), StringTable.GetText412(), StringTable.GetText413(), StringTable.GetText414(),
					StringTable.GetText415(), StringTable.GetText416(), StringTable.GetText417(), StringTable.GetText99(),
					StringTable.GetText418(), StringTable.GetText193(), StringTable.GetText220(), StringTable.GetText203(),
					StringTable.GetText99(), StringTable.GetText419(), StringTable.GetText420(), StringTable.GetText99(),
					StringTable.GetText193(), StringTable.GetText421(), StringTable.GetText99(), StringTable.GetText422(),
					StringTable.GetText423(), StringTable.GetText424(), StringTable.GetText425(), StringTable.GetText426(),
					StringTable.GetText427(), StringTable.GetText428(), StringTable.GetText429(), StringTable.GetText99(),
					StringTable.GetText430(), StringTable.GetText193(), StringTable.GetText220(), StringTable.GetText203(),
					StringTable.GetText99(), StringTable.GetText431(), StringTable.GetText432(), StringTable.GetText99(),
					StringTable.GetText99(), StringTable.GetText433(), StringTable.GetText434(), StringTable.GetText435(),
					StringTable.GetText436(), StringTable.GetText437(), StringTable.GetText438(), StringTable.GetText439(),
					StringTable.GetText440(), StringTable.GetText441(), StringTable.GetText99(), StringTable.GetText442(),
					StringTable.GetText193(), StringTable.GetText220(), StringTable.GetText203(), StringTable.GetText99(),
					StringTable.GetText443(), StringTable.GetText444(), StringTable.GetText99(), StringTable.GetText99(),
					StringTable.GetText445(), StringTable.GetText446(), StringTable.GetText193(), StringTable.GetText220(),
					StringTable.GetText203(), StringTable.GetText99(), StringTable.GetText447(), StringTable.GetText448(),
					StringTable.GetText99());
				if (showExtra)
				{
					AppendLines(html,
						StringTable.GetText449(), StringTable.GetText450(), StringTable.GetText451(), StringTable.GetText193(),
						StringTable.GetText220(), StringTable.GetText203(), StringTable.GetText99(), StringTable.GetText452(),
						StringTable.GetText453(), StringTable.GetText99(), StringTable.GetText99());
				}

				AppendLines(html,
					StringTable.GetText454(), StringTable.GetText455(), StringTable.GetText99(), StringTable.GetText99(),
					StringTable.GetText456(), StringTable.GetText457(), StringTable.GetText458(), StringTable.GetText193(),
					StringTable.GetText220(), StringTable.GetText203(), StringTable.GetText99(), StringTable.GetText459(),
					StringTable.GetText460(), StringTable.GetText99(), StringTable.GetText99(), StringTable.GetText461(),
					StringTable.GetText462(), StringTable.GetText463(), StringTable.GetText464(), StringTable.GetText465(),
					StringTable.GetText466(), StringTable.GetText99(), StringTable.GetText467(), StringTable.GetText468(),
					StringTable.GetText469(), StringTable.GetText470(), StringTable.GetText471(), StringTable.GetText99(),
					StringTable.GetText99(), StringTable.GetText472(), StringTable.GetText473(), StringTable.GetText474(),
					StringTable.GetText203(), StringTable.GetText475(), StringTable.GetText99(), StringTable.GetText476(),
					StringTable.GetText477(), StringTable.GetText478(), StringTable.GetText99(), StringTable.GetText99(),
					StringTable.GetText99(), StringTable.GetText111(), StringTable.GetText112());
				projectBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(OnProjectDocumentCompleted);
				projectBrowser.DocumentText = html.ToString();
			}
			catch
			{
				throw new Exception(StringTable.GetText479());
			}
		}

		/// <summary>
		/// After all commands are subscribed, ResetProjects fills the table and sets every
		/// page-state element, which applies the page state for the first time.
		/// </summary>
		private void OnProjectDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			ScriptableBrowser browser = (ScriptableBrowser)sender;
			browser.SubscribeClick(StringTable.GetText358());
			browser.SubscribeClick(StringTable.GetText359());
			browser.SubscribeClick(StringTable.GetText360());
			if (browser.Document.GetElementById(StringTable.GetText361()) != null)
			{
				browser.SubscribeClick(StringTable.GetText361());
			}

			browser.SubscribeClick(StringTable.GetText362());
			browser.SubscribeClick(StringTable.GetText364());
			browser.SubscribeClick(StringTable.GetText363());
			browser.SubscribeClick(StringTable.GetText365());
			browser.SubscribeClick(StringTable.GetText366());
			browser.SubscribeClick(StringTable.GetText367());
			browser.SubscribeClick(StringTable.GetText368());
			browser.SubscribeClick(StringTable.GetText369());
			browser.SubscribeClick(StringTable.GetText370());
			browser.SubscribeClick(StringTable.GetText371());
			browser.SubscribeClick(StringTable.GetText372());
			browser.SubscribeClick(StringTable.GetText373());
			browser.SubscribeClick(StringTable.GetText357());
			browser.SubscribeClick(StringTable.GetText374());
			browser.AllowNavigation = false;
			ResetProjects();
		}

		#endregion

		#region Page State

		/// <summary>
		/// Each setter in this region maps a bool onto page elements: true hides the element and
		/// false shows it, and NoProjects drives two elements in opposite directions. They write
		/// only when the value changes, which keeps the page and the field in step.
		/// </summary>
		private bool NoProjects
		{
			get
			{
				return noProjects;
			}
			set
			{
				// Because refreshNoProjects starts out true, the first assignment goes through
				// even when the value equals the initial false.
				if (value != noProjects || refreshNoProjects)
				{
					if (value)
					{
						projectBrowser.HideElement(StringTable.GetText480());
						projectBrowser.ShowElement(StringTable.GetText481());
					}
					else
					{
						projectBrowser.ShowElement(StringTable.GetText480());
						projectBrowser.HideElement(StringTable.GetText481());
					}

					noProjects = value;
					refreshNoProjects = false;
				}
			}
		}

		private bool VersionSelected
		{
			get
			{
				return versionSelected;
			}
			set
			{
				if (value != versionSelected)
				{
					if (value)
					{
						projectBrowser.HideElement(StringTable.GetText482());
					}
					else
					{
						projectBrowser.ShowElement(StringTable.GetText482());
					}

					versionSelected = value;
				}
			}
		}

		private bool AddProjectAvailable
		{
			get
			{
				return addProjectAvailable;
			}
			set
			{
				if (value != addProjectAvailable)
				{
					if (value)
					{
						projectBrowser.HideElement(StringTable.GetText483());
					}
					else
					{
						projectBrowser.ShowElement(StringTable.GetText483());
					}

					addProjectAvailable = value;
				}
			}
		}

		private bool ProjectSelected
		{
			get
			{
				return projectSelected;
			}
			set
			{
				if (value != projectSelected)
				{
					if (value)
					{
						projectBrowser.HideElement(StringTable.GetText484());
					}
					else
					{
						projectBrowser.ShowElement(StringTable.GetText484());
					}

					projectSelected = value;
				}
			}
		}

		private bool HasVersions
		{
			get
			{
				return hasVersions;
			}
			set
			{
				if (value != hasVersions)
				{
					if (value)
					{
						projectBrowser.HideElement(StringTable.GetText485());
					}
					else
					{
						projectBrowser.ShowElement(StringTable.GetText485());
					}

					hasVersions = value;
				}
			}
		}

		private bool CanCompare
		{
			get
			{
				return canCompare;
			}
			set
			{
				if (value != canCompare)
				{
					if (value)
					{
						projectBrowser.HideElement(StringTable.GetText486());
					}
					else
					{
						projectBrowser.ShowElement(StringTable.GetText486());
					}

					canCompare = value;
				}
			}
		}

		/// <summary>
		/// Every change shows the GetText283 and GetText275 elements. Turning on checks the session
		/// to show or hide GetText487 and hides GetText284; turning off shows GetText284.
		/// </summary>
		private bool CompareMode
		{
			get
			{
				return compareMode;
			}
			set
			{
				if (value != compareMode)
				{
					projectBrowser.ShowElement(StringTable.GetText283());
					projectBrowser.ShowElement(StringTable.GetText275());
					if (value)
					{
						if (IsSessionValid())
						{
							projectBrowser.ShowElement(StringTable.GetText487());
						}
						else
						{
							projectBrowser.HideElement(StringTable.GetText487());
						}

						projectBrowser.HideElement(StringTable.GetText284());
					}
					else
					{
						projectBrowser.ShowElement(StringTable.GetText284());
					}

					compareMode = value;
				}
			}
		}

		/// <summary>
		/// Access the diff index in the UI
		/// </summary>
		public DiffIndex GetDiffIndex()
		{
			return diffIndex;
		}

		/// <summary>
		/// Register the diff index
		/// </summary>
		public void SetDiffIndex(DiffIndex value)
		{
			// ShowSummary replaces the index when it loads the record offsets for a new where-used
			// folder.
			diffIndex = value;
		}

		#endregion

		#region Where Used Tree

		/// <summary>
		/// Add a record to the list of tree nodes
		/// </summary>
		private void AddRecordNode(List<TreeNode> nodes, FileRecord record)
		{
			// Record nodes show Id and Path joined by a string-table separator and keep the
			// FileRecord in Tag for later lookups.
			var node = new TreeNode(record.Id + StringTable.GetText48() + record.Path);
			node.Tag = record;
			if (!record.IsModified)
			{
				// A placeholder child makes the node expandable, and OnBeforeExpand replaces it
				// with the real details. Records with IsModified set get no placeholder.
				node.Nodes.Add(new TreeNode(StringTable.GetText508()));
			}

			// A negative DetailsOffset marks a record that is shown greyed out.
			if (record.DetailsOffset < 0)
			{
				node.ForeColor = SystemColors.InactiveCaption;
			}

			// Add the node to the list
			nodes.Add(node);
		}

		/// <summary>
		/// Populate where used tree from loaded data, grouped by record name
		/// </summary>
		public void BuildTree()
		{
			//Sort list by record name
			IOrderedEnumerable<FileRecord> orderedData = objectIndex.Records.OrderBy(record => record.Name);

			// Groups records by runs of equal names after sorting, closing a group when the name
			// changes. Example: names B, A, A sort to A, A, B, giving group A with two nodes and
			// group B with one.
			string currentName = null;

			//Create a master list of grouped trees
			List<TreeNode> masterList = new List<TreeNode>();

			//Create a list of records
			List<TreeNode> nodes = new List<TreeNode>();

			foreach (FileRecord record in orderedData)
			{
				if (currentName == record.Name)
				{
					AddRecordNode(nodes, record);
				}
				else
				{
					if (nodes.Count > 0)
					{
						//Append to the master list
						masterList.Add(new TreeNode(currentName, nodes.ToArray()));

						//Start a new list
						nodes = new List<TreeNode>();
					}

					currentName = record.Name;
					AddRecordNode(nodes, record);
				}
			}

			//Append any remaining items to the master list
			if (nodes.Count > 0)
			{
				masterList.Add(new TreeNode(currentName, nodes.ToArray()));
			}

			//Add trees to tree view
			detailsTree.Nodes.AddRange(masterList.ToArray());
		}

		/// <summary>
		/// Clears the tree and everything tied to the previous folder. ShowLines with an empty
		/// array renders no lines, so the diff index is not touched. Setting Offsets to null makes
		/// ShowSummary reload the offsets and the diff index on next use.
		/// </summary>
		private void ResetTree()
		{
			// Reset the where used tree
			detailsTree.Nodes.Clear();
			lastExpandedNode = null;
			topVisibleNode = null;
			ShowLines(new string[0], 0);

			// Clear details
			objectIndex.Offsets = null;

			// Remember file path that was used to populate where used
			objectIndex.BasePath = WhereUsedPath;

			// Reset details tab to default
			detailTabs.SelectedIndex = 0;
		}

		/// <summary>
		/// Update window title
		/// </summary>
		private void UpdateTitle(string path)
		{
			// Path.GetFileName returns null only for null input. An empty project name gives an
			// empty string, so the title becomes the prefix alone.
			var name = Path.GetFileName(path);
			if (name == null)
			{
				Text = StringTable.GetText509();
				return;
			}

			Text = StringTable.GetText510() + name;
		}

		/// <summary>
		/// Load where used data of the selected version
		/// </summary>
		private void LoadWhereUsed()
		{
			// The folder is DataDirectory, the project label and the greatest version under the
			// default string comparer, each followed by a separator. Example: versions "9" and
			// "10" give "9", because "9" sorts after "1". With no project the path is empty.
			var newPath = string.Empty;
			if (CurrentProject != null)
			{
				newPath = Program.GetSettings().DataDirectory + StringTable.GetText36() + CurrentProject.Label + StringTable.GetText36() + CurrentProject.Values.Max() + StringTable.GetText36();
			}

			// The tree is rebuilt only when the path changes, so re-selecting the same project
			// keeps the expanded tree.
			if (WhereUsedPath != newPath)
			{
				WhereUsedPath = newPath;
				ResetTree();

				//Check if where used file exists
				CheckWhereUsedFile();
			}
		}

		/// <summary>
		/// Check that all where used files exist in the folder
		/// </summary>
		private bool HasWhereUsedFiles(string folder)
		{
			// A folder counts as valid only when all four where-used files exist in it. The folder
			// string must end with a separator, because the file names are appended directly.
			return !string.IsNullOrWhiteSpace(folder) &&
				File.Exists(folder + StringTable.GetText511()) &&
				File.Exists(folder + StringTable.GetText512()) &&
				File.Exists(folder + StringTable.GetText513()) &&
				File.Exists(folder + StringTable.GetText514());
		}

		/// <summary>
		/// Read record details from disk
		/// </summary>
		private Project ReadProject(FileRecord record)
		{
			// The file is opened with read/write sharing so another writer does not block it.
			var stream = new FileStream(WhereUsedPath + StringTable.GetText513(), FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			//Move to required start point
			stream.Seek(record.DetailsOffset, SeekOrigin.Begin);
			//Load bytes
			var bytes = new byte[record.DetailsLength];
			stream.Read(bytes, 0, record.DetailsLength);
			stream.Close();

			// The bytes read are passed through Hashing.ScrambleBytes, and the result is parsed as
			// JSON into a Project.
			byte[] decodedBytes = Hashing.ScrambleBytes(bytes);

			//Convert bytes back to object
			var deserializer = new DataContractJsonSerializer(typeof(Project));
			MemoryStream ms = new MemoryStream(decodedBytes);
			Project project = (Project)deserializer.ReadObject(ms);
			ms.Close();

			return project;
		}

		/// <summary>
		/// Add a group of details to the tree
		/// </summary>
		private void AddDetailNodes(TreeNode parentNode, List<Detail> details)
		{
			// A single detail becomes one leaf labelled with its key, size and value. Several
			// details become a parent with that label for the first one, plus numbered children
			// tagged with each Detail. The list is cleared at the end because AddSortedDetails
			// reuses it for the next group.
			TreeNode item = null;

			if (details.Count > 0)
			{
				if (details.Count == 1)
				{
					item = new TreeNode(details[0].Key + StringTable.GetText48() + details[0].Size + StringTable.GetText48() + details[0].Value);
					item.Tag = details[0];
					parentNode.Nodes.Add(item);
				}
				else
				{
					TreeNode parent = new TreeNode(details[0].Key + StringTable.GetText48() + details[0].Size + StringTable.GetText48() + details[0].Value);
					int i = 0;
					foreach (var detail in details)
					{
						i += 1;
						item = new TreeNode(i.ToString() + StringTable.GetText515());
						item.Tag = detail;
						parent.Nodes.Add(item);
					}

					parentNode.Nodes.Add(parent);
				}

				//Remove details from list since they were inserted into tree
				details.Clear();
			}
		}

		/// <summary>
		/// Add details sorted by key and size
		/// </summary>
		private void AddSortedDetails(TreeNode currentNode, List<Detail> details)
		{
			// Sorting by key, size and line puts details that share a key and size next to each
			// other, so they group into one node.
			var orderedData = details.OrderBy(d => d.Key).ThenBy(d => d.Size).ThenBy(d => d.Line);

			// key starts empty and size starts at 0, so a first detail matching both simply joins
			// the empty group. Example: details (a,1), (a,1), (b,2) give a group of two and a
			// group of one.
			var currentGroup = new List<Detail>();
			var key = string.Empty;
			var size = 0;

			foreach (var detail in orderedData)
			{
				if ((detail.Key != key) || (detail.Size != size))
				{
					key = detail.Key;
					size = detail.Size;

					if (currentGroup.Count > 0)
					{
						AddDetailNodes(currentNode, currentGroup);
					}
				}

				currentGroup.Add(detail);
			}

			// Flushes the last group; an empty group adds nothing.
			AddDetailNodes(currentNode, currentGroup);
		}

		/// <summary>
		/// Creates the wrapper node only when there are details, so empty sections and bundles get
		/// no group node.
		/// </summary>
		private void AddDetailGroup(List<Detail> details, TreeNode currentTree)
		{
			if (details.Count > 0)
			{
				TreeNode parentNode = new TreeNode(StringTable.GetText516());
				AddSortedDetails(parentNode, details);
				currentTree.Nodes.Add(parentNode);
			}
		}

		/// <summary>
		/// Fill the node of a record with its details, sections and bundles
		/// </summary>
		private void FillProjectNode(TreeNode recordNode, Project project)
		{
			//Empty tree
			recordNode.Nodes.Clear();

			// Tags go under a GetText516 node directly below the record. Sections and bundles
			// follow in their own parent nodes, each only when the list is non-empty.
			AddDetailGroup(project.Tags, recordNode);

			if (project.Sections.Count > 0)
			{
				TreeNode parentNode = new TreeNode(StringTable.GetText517());
				foreach (Section section in project.Sections)
				{
					TreeNode childNode = new TreeNode(section.Index + StringTable.GetText48() + section.Describe());
					AddDetailGroup(section.Details, childNode);
					childNode.Tag = section;
					parentNode.Nodes.Add(childNode);
				}

				recordNode.Nodes.Add(parentNode);
			}

			if (project.Bundles.Count > 0)
			{
				TreeNode parentNode = new TreeNode(StringTable.GetText518());
				foreach (Bundle bundle in project.Bundles)
				{
					TreeNode childNode = new TreeNode(bundle.Total());
					AddDetailGroup(bundle.Details, childNode);
					childNode.Tag = bundle;
					parentNode.Nodes.Add(childNode);
				}

				recordNode.Nodes.Add(parentNode);
			}
		}

		/// <summary>
		/// The scroll anchor is captured before the node grows. Only record nodes at level 1 load
		/// details from disk, and they replace their children on every expand.
		/// </summary>
		private void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			//Remember top node
			topVisibleNode = FindTopNode(e.Node);

			if (e.Node.Level == 1)
			{
				var record = e.Node.Tag as FileRecord;
				var project = ReadProject(record);
				FillProjectNode(e.Node, project);
			}
		}

		/// <summary>
		/// Find record that contains the specified line
		/// </summary>
		private FileRecord FindRecord(int linePosition)
		{
			return objectIndex.Records.Where(record => (record.StartLine <= linePosition) && !(record.StartLine + record.LineCount < linePosition)).FirstOrDefault();
		}

		/// <summary>
		/// Show the tab that belongs to the selected node
		/// </summary>
		private void ShowNode(TreeNode selectedNode)
		{
			// Group nodes at level 0 select the first detail tab. Deeper nodes with children
			// select the compare tab, and a record node also becomes the record to compare. Leaves
			// are handled by OnAfterSelect.
			if (selectedNode.Level < 1)
			{
				detailTabs.SelectedIndex = 0;

				//Put focus back in tree
				ActiveControl = detailsTree;
				return;
			}

			if (selectedNode.Nodes.Count != 0)
			{
				if (selectedNode.Level == 1)
				{
					var data = selectedNode.Tag;
					if (data != null && data is FileRecord)
					{
						var record = data as FileRecord;
						SelectRecord(record);
					}
				}

				detailTabs.SelectedIndex = 2;

				//Put focus back in tree
				ActiveControl = detailsTree;
			}
		}

		/// <summary>
		/// Load HTML summary of a record
		/// </summary>
		private void ShowSummary(FileRecord record, int pos)
		{
			//Lazy load browser data
			if (objectIndex.Offsets == null)
			{
				objectIndex.LoadOffsets();
				SetDiffIndex(new DiffIndex(WhereUsedPath + StringTable.GetText519()));
			}

			detailTabs.SelectedIndex = 1;
			DisableTheme(summaryBrowser);
			// The diff index and the line reader get the same absolute range, StartLine to
			// StartLine + LineCount.
			GetDiffIndex().ReadRange(record.StartLine, record.StartLine + record.LineCount);
			ShowLines(objectIndex.ReadLines(record.StartLine, record.StartLine + record.LineCount), record.StartLine);
			// A pos of -1 skips scrolling and highlighting.
			if (pos >= 0)
			{
				ScrollNearLine(pos);
				HighlightLine(pos);
			}

			//Put focus back in tree
			ActiveControl = detailsTree;

			EnableTheme(summaryBrowser);
		}

		/// <summary>
		/// Process tree selection
		/// </summary>
		private void OnAfterSelect(object sender, TreeViewEventArgs e)
		{
			// Nodes with children go to ShowNode. Leaves are resolved to a record through their
			// Tag and shown in the summary.
			if (e.Node.Nodes.Count != 0)
			{
				ShowNode(e.Node);
				return;
			}

			var data = e.Node.Tag;
			if (data != null)
			{
				FileRecord record = null;
				var lineLocation = 0;
				if (data is FileRecord)
				{
					record = data as FileRecord;
				}

				if (data is ItemBase)
				{
					var item = data as ItemBase;
					record = FindRecord(item.Line);
					// Line is an absolute line number here and below. The highlight needs a position
					// relative to the record's StartLine. FindRecord returns null when no record
					// covers the line.
					lineLocation = record == null ? 0 : item.Line - record.StartLine;
				}

				if (data is Detail)
				{
					var detail = data as Detail;
					record = FindRecord(detail.Line);
					lineLocation = record == null ? 0 : detail.Line - record.StartLine;
				}

				//Open summary page with selected location on top
				if (record != null)
				{
					ShowSummary(record, lineLocation);
				}
			}
		}

		#endregion

		#region Tools

		/// <summary>
		/// Each tool name is resolved beside the executable by GetToolPath, which ends the program
		/// if the file is missing.
		/// </summary>
		private string GetArchiveToolPath()
		{
			return GetToolPath(StringTable.GetText520());
		}

		private string GetExtractToolPath()
		{
			return GetToolPath(StringTable.GetText521());
		}

		private string GetUpdaterPath()
		{
			return GetToolPath(StringTable.GetText522());
		}

		/// <summary>
		/// Verify a tool exists beside the executable
		/// </summary>
		private string GetToolPath(string name)
		{
			// Tools are looked up beside the executable. When one is missing the form is closed
			// and the program ends, so the caller starts nothing.
			var path = new FileInfo(Application.ExecutablePath).Directory.FullName;
			path = Path.Combine(path, name);

			if (!File.Exists(path))
			{
				MessageBox.Show(string.Format(StringTable.GetText523(), path), StringTable.GetText524());
				Close();
				Environment.Exit(0);
			}

			return path;
		}

		/// <summary>
		/// Remove quote characters so a value stays one command line argument
		/// </summary>
		private static string StripQuotes(string value)
		{
			// Example: a"b becomes ab, and null becomes an empty string.
			return value == null ? string.Empty : value.Replace("\"", string.Empty);
		}

		/// <summary>
		/// Starts the extract tool with the target path between string-table fragments and blocks
		/// the UI thread until the tool exits.
		/// </summary>
		private void RunExtract(string targetPath)
		{
			Process process = new Process()
			{
				StartInfo =
				{
					FileName = GetExtractToolPath(),
					Arguments = StringTable.GetText525() + StripQuotes(targetPath) + StringTable.GetText20()
				}
			};

			process.Start();
			process.WaitForExit();
			process.Dispose();
		}

		/// <summary>
		/// Starts the updater without waiting for it; the caller then ends the process.
		/// </summary>
		private void RunUpdater()
		{
			Process process = new Process()
			{
				StartInfo =
				{
					FileName = GetUpdaterPath(),
					Arguments = StringTable.GetText526()
				}
			};

			process.Start();
			process.Dispose();
		}

		/// <summary>
		/// Returns an empty string when the dialog is cancelled.
		/// </summary>
		private string SelectArchive()
		{
			var selectedPath = string.Empty;
			OpenFileDialog selectDialog = new OpenFileDialog();
			selectDialog.Filter = StringTable.GetText527();
			selectDialog.Title = StringTable.GetText528();

			if (selectDialog.ShowDialog() == DialogResult.OK)
			{
				selectedPath = selectDialog.FileName;
			}

			selectDialog.Dispose();
			return selectedPath;
		}

		/// <summary>
		/// Blocks until the archive tool exits. Callers check the destination for the where-used
		/// files to see whether unpacking worked.
		/// </summary>
		private void RunArchive(string sourcePath, string destinationPath)
		{
			Process process = new Process();
			process.StartInfo.FileName = GetArchiveToolPath();
			process.StartInfo.Arguments = StringTable.GetText20() + StripQuotes(sourcePath) + StringTable.GetText529() + StripQuotes(destinationPath) + StringTable.GetText20();

			process.Start();
			process.WaitForExit();
			process.Dispose();
		}

		/// <summary>
		/// The option is appended as a third argument only when it is non-empty.
		/// </summary>
		private void RunArchiveWithOption(string sourcePath, string destinationPath, string option)
		{
			Process process = new Process();
			process.StartInfo.FileName = GetArchiveToolPath();
			process.StartInfo.Arguments = StringTable.GetText20() + StripQuotes(sourcePath) + StringTable.GetText530() + StripQuotes(destinationPath) + StringTable.GetText20();
			if (option.Length > 0)
			{
				process.StartInfo.Arguments += StringTable.GetText531() + StripQuotes(option) + StringTable.GetText20();
			}

			process.Start();
			process.WaitForExit();
			process.Dispose();
		}

		private void OnLogoClick(object sender, EventArgs e)
		{
			try
			{
				Process.Start(StringTable.GetText153());
			}
			catch
			{
				MessageBox.Show(StringTable.GetText532());
			}
		}

		#endregion

		#region Tree Navigation

		/// <summary>
		/// Starts at the tree's current top node and skips visible nodes deeper than the given
		/// node's level, so the anchor ends up at or above that level. Example: if the top row is
		/// at level 2 while a level 1 node expands, the anchor moves to the next visible node at
		/// level 1 or 0.
		/// </summary>
		private TreeNode FindTopNode(TreeNode topNode)
		{
			TreeNode topVisible = detailsTree.TopNode;

			//Skip over visible nodes to the expanded level
			if (topNode != null)
			{
				while ((topVisible != null) && (topVisible.Level > topNode.Level))
				{
					topVisible = topVisible.NextVisibleNode;
				}
			}

			return topVisible;
		}

		/// <summary>
		/// Collapse the previously expanded path and restore the scroll position
		/// </summary>
		private void CollapseOthers(TreeNode currentNode)
		{
			// Each stack holds a node's ancestor chain, including the node itself. Nodes on the
			// previous chain that are not on the current chain are collapsed. Example: with
			// previous A>B>C and current A>D, B and C collapse and A stays open.
			var current = new Stack<TreeNode>();
			var previous = new Stack<TreeNode>();
			for (TreeNode node = currentNode; node != null; node = node.Parent)
			{
				current.Push(node);
			}

			for (TreeNode node = lastExpandedNode; node != null; node = node.Parent)
			{
				previous.Push(node);
			}

			foreach (TreeNode node in previous)
			{
				if (!current.Contains(node))
				{
					node.Collapse();
				}
			}

			if (topVisibleNode != null)
			{
				detailsTree.TopNode = topVisibleNode;
			}
		}

		/// <summary>
		/// The order matters: the old path is collapsed before lastExpandedNode is replaced.
		/// </summary>
		private void OnAfterExpand(object sender, TreeViewEventArgs e)
		{
			CollapseOthers(e.Node);

			lastExpandedNode = e.Node;

			ShowNode(e.Node);
		}

		#endregion

		#region Exit / Layout

		/// <summary>
		/// Returns true after starting the updater when an update is available. Otherwise, if two
		/// named files both exist in the base directory, the second one is deleted.
		/// </summary>
		private bool CheckForUpdate()
		{
			if (UpdateChecker.IsUpdateAvailable())
			{
				RunUpdater();
				return true;
			}

			string assemblyLocation = AppDomain.CurrentDomain.BaseDirectory;

			if (File.Exists(assemblyLocation + StringTable.GetText522()) && File.Exists(assemblyLocation + StringTable.GetText533()))
			{
				File.Delete(assemblyLocation + StringTable.GetText533());
			}

			return false;
		}

		/// <summary>
		/// Remember window size and position
		/// </summary>
		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			// Asks a running comparison to cancel. Any exception is ignored so closing continues.
			try
			{
				if (ActiveJob != null)
				{
					ActiveJob.CancelRequested = true;
				}
			}
			catch
			{
			}

			// Size and state are not saved while minimized, so the next start restores the last
			// normal or maximized bounds.
			if (WindowState != FormWindowState.Minimized)
			{
				Program.GetSettings().WindowMaximized = (WindowState == FormWindowState.Maximized);
				Program.GetSettings().WindowPosition = DesktopBounds;
			}

			//Remember split positions
			double treePercent = (double)detailsSplit.SplitterDistance / (double)detailsSplit.Width;
			double versionPercent = (double)projectSplit.SplitterDistance / (double)projectSplit.Width;
			// A stored fraction changes only when it moved by more than one percentage point.
			// Example: with 0.30 stored, 0.305 keeps 0.30 and 0.32 stores 0.32.
			if (Math.Abs(treePercent * 100 - Program.GetSettings().WindowTreePercent * 100) > 1)
			{
				Program.GetSettings().WindowTreePercent = treePercent;
			}

			if (Math.Abs(versionPercent * 100 - Program.GetSettings().WindowVersionPercent * 100) > 1)
			{
				Program.GetSettings().WindowVersionPercent = versionPercent;
			}

			// Options are read back from the page before saving, so unsaved font and checkbox
			// changes are kept.
			ReadOptions();

			Program.GetSettings().Save();

			// Bridge.Release runs only after the settings have been saved.
			Bridge.Release();
			Program.GetLog().WriteLogLine(string.Format(StringTable.GetText534(), DateTime.Now));
		}

		/// <summary>
		/// Restore split positions, window size and position
		/// </summary>
		private void RestoreLayout()
		{
			// Converts the stored split fractions back into pixels against the current width,
			// ignoring results of 10 pixels or less. Example: width 545 at 0.33 gives 179.
			int position = (int)(detailsSplit.Width * Program.GetSettings().WindowTreePercent);
			if (position > 10)
			{
				detailsSplit.SplitterDistance = position;
			}

			position = (int)(projectSplit.Width * Program.GetSettings().WindowVersionPercent);
			if (position > 10)
			{
				projectSplit.SplitterDistance = position;
			}

			// A maximized window returns here, so the saved bounds are not applied.
			if (Program.GetSettings().WindowMaximized)
			{
				WindowState = FormWindowState.Maximized;
				return;
			}

			// Bounds are applied only if they intersect the working area of some screen, so a
			// window saved on a monitor that is no longer present opens at the default position.
			if (Screen.AllScreens.Any(s => s.WorkingArea.IntersectsWith(Program.GetSettings().WindowPosition)))
			{
				StartPosition = FormStartPosition.Manual;
				DesktopBounds = Program.GetSettings().WindowPosition;
				WindowState = FormWindowState.Normal;
			}
		}

		#endregion

		#region Misc

		private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				aboutLink.LinkVisited = true;
				Process.Start(StringTable.GetText153());
			}
			catch
			{
				MessageBox.Show(StringTable.GetText532());
			}
		}

		private void OnSummaryPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			HandleKey(e);
		}

		private void OnSummaryNavigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			HandleNavigation(e);
		}

		#endregion

		#region Select Folder

		/// <summary>
		/// Select a folder
		/// </summary>
		private string SelectFolder(string defaultPath)
		{
			// Returns an empty string when the dialog is cancelled.
			var selectedPath = string.Empty;
			FolderBrowserDialog selectDialog = new FolderBrowserDialog();
			selectDialog.Description = StringTable.GetText535();
			selectDialog.SelectedPath = defaultPath;

			if (selectDialog.ShowDialog(this) == DialogResult.OK)
			{
				selectedPath = selectDialog.SelectedPath;
			}

			selectDialog.Dispose();
			return selectedPath;
		}

		/// <summary>
		/// Append a sub-folder unless the folder already has its name
		/// </summary>
		private string AppendSubFolder(string parentFolder, string subFolder)
		{
			// Compares both names in upper case, so the check ignores case. Example: parent
			// "C:\Work\data" with sub-folder "Data" is returned unchanged, while "C:\Work" becomes
			// "C:\Work\Data".
			if (string.Equals(new DirectoryInfo(parentFolder).Name.ToUpper(), subFolder.ToUpper()))
			{
				return parentFolder;
			}

			return Path.Combine(parentFolder, subFolder);
		}

		#endregion

		#region Tab Control

		private void ClearTabs()
		{
			mainTabs.TabPages.Clear();
		}

		/// <summary>
		/// Tab pages are added in call order, and that order becomes the tab order.
		/// </summary>
		private void ShowTab(TabPage tabItem, bool displayPage)
		{
			if (displayPage)
			{
				mainTabs.TabPages.Add(tabItem);
			}
		}

		/// <summary>
		/// Show the tabs that can be used in the current state
		/// </summary>
		private void RefreshTabs()
		{
			// A data folder counts only when it is set and exists on disk.
			var folderSelected = !string.IsNullOrWhiteSpace(Program.GetSettings().DataDirectory) && Directory.Exists(Program.GetSettings().DataDirectory);
			var versionChosen = CurrentProject != null && !string.IsNullOrWhiteSpace(FirstVersion);
			var comparing = ActiveJob != null;

			//Remember current tab and focus
			var currentTab = mainTabs.SelectedTab;
			Control currentFocus = ActiveControl;

			DisableTheme(this);
			ClearTabs();
			// Welcome hides while editing or comparing. Projects needs a loaded session and a
			// folder and hides while editing. Where-used also needs a chosen version and hides
			// while editing or comparing. Options needs the session and a folder and hides while
			// comparing. About always shows.
			ShowTab(welcomeTab, !editingSettings && !comparing);
			ShowTab(projectsTab, sessionLoaded & folderSelected && !editingSettings);
			ShowTab(whereUsedTab, sessionLoaded & folderSelected & versionChosen && !editingSettings && !comparing);
			ShowTab(optionsTab, sessionLoaded & folderSelected && !comparing);
			ShowTab(aboutTab, true);

			//Restore focus and tab
			if (mainTabs.TabPages.Contains(currentTab))
			{
				mainTabs.SelectedTab = currentTab;
				if (currentFocus != null && currentFocus.CanSelect)
				{
					currentFocus.Select();
				}
			}

			EnableTheme(this);
		}

		#endregion

		#region Welcome Tab Event Handlers

		/// <summary>
		/// Refreshes the status and checklist each time the welcome tab is entered, swallowing any
		/// exception so switching tabs does not fail.
		/// </summary>
		private void OnWelcomeEnter(object sender, EventArgs e)
		{
			try
			{
				ShowSessionStatus();
				UpdateChecklist();
			}
			catch
			{
			}
		}

		#endregion

		#region Single Version

		/// <summary>
		/// Shows a modal notice naming the project, then re-imports the greatest version. On
		/// success LoadWhereUsed picks up the new folder. On failure the project selection is reset
		/// and the error is shown.
		/// </summary>
		private void ShowSingleVersionNotice(string projectName)
		{
			ResultForm dialog = new ResultForm();
			dialog.SetOutputText(projectName);
			dialog.ShowDialog(this);
			dialog.Dispose();

			var displayMessage = ImportFolder();
			if (string.IsNullOrWhiteSpace(displayMessage))
			{
				LoadWhereUsed();
				return;
			}

			ResetProjects();
			RefreshTabs();
			MessageBox.Show(this, displayMessage, StringTable.GetText509(), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Check for a valid where used file and load it
		/// </summary>
		private void CheckWhereUsedFile()
		{
			// Nothing loads unless all four where-used files exist. A format value different from
			// ScriptBridge.CurrentFormat takes the re-import path instead of loading the records.
			if (HasWhereUsedFiles(WhereUsedPath))
			{
				var payloadPath = WhereUsedPath + StringTable.GetText514();
				var projectName = CurrentProject != null ? CurrentProject.Label : string.Empty;

				if (Bridge.ReadFormat(payloadPath) != ScriptBridge.CurrentFormat)
				{
					ShowSingleVersionNotice(projectName);
					return;
				}

				objectIndex.LoadRecords(Bridge);
				UpdateTitle(projectName);
				BuildTree();
			}
		}

		#endregion

		#region Dispose

		/// <summary>
		/// components is disposed only when disposing is true, that is from Dispose and not from
		/// the finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			//Ensure all the components are closed
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion

		#region UI

		/// <summary>
		/// Creates and lays out every control and wires the event handlers, with layout suspended
		/// until the end. The form starts at Opacity 0.0, and RevealForm makes it visible later.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			firstMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			secondMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			mainTabs = new System.Windows.Forms.TabControl();
			welcomeTab = new System.Windows.Forms.TabPage();
			welcomeLogo = new System.Windows.Forms.PictureBox();
			welcomeBrowser = new ScriptableBrowser();
			projectsTab = new System.Windows.Forms.TabPage();
			projectSplit = new GuidedSplitContainer();
			projectTable = new System.Windows.Forms.TableLayoutPanel();
			projectBrowser = new ScriptableBrowser();
			whereUsedTab = new System.Windows.Forms.TabPage();
			detailsSplit = new GuidedSplitContainer();
			detailsTree = new DoubleBufferedTreeView();
			detailTabs = new HiddenTabControl();
			summaryTab = new System.Windows.Forms.TabPage();
			summaryLogo = new System.Windows.Forms.PictureBox();
			summaryNoteLabel = new System.Windows.Forms.Label();
			summaryHintLabel = new System.Windows.Forms.Label();
			summaryLabel = new System.Windows.Forms.Label();
			detailsTab = new System.Windows.Forms.TabPage();
			summaryBrowser = new System.Windows.Forms.WebBrowser();
			compareTab = new System.Windows.Forms.TabPage();
			compareBrowser = new ScriptableBrowser();
			optionsTab = new System.Windows.Forms.TabPage();
			optionsBrowser = new ScriptableBrowser();
			aboutTab = new System.Windows.Forms.TabPage();
			versionLabel = new System.Windows.Forms.Label();
			aboutLogo = new System.Windows.Forms.PictureBox();
			aboutSubtitleLabel = new System.Windows.Forms.Label();
			aboutTitleLabel = new System.Windows.Forms.Label();
			aboutLink = new System.Windows.Forms.LinkLabel();
			aboutLabel3 = new System.Windows.Forms.Label();
			aboutLabel2 = new System.Windows.Forms.Label();
			aboutLabel1 = new System.Windows.Forms.Label();
			aboutStatusLabel = new System.Windows.Forms.Label();
			aboutLabel6 = new System.Windows.Forms.Label();
			aboutLabel5 = new System.Windows.Forms.Label();
			aboutLabel4 = new System.Windows.Forms.Label();
			fontDialog = new System.Windows.Forms.FontDialog();
			loadWorker = new System.ComponentModel.BackgroundWorker();
			updateWorker = new System.ComponentModel.BackgroundWorker();
			mainTabs.SuspendLayout();
			welcomeTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)welcomeLogo).BeginInit();
			projectsTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)projectSplit).BeginInit();
			projectSplit.Panel1.SuspendLayout();
			projectSplit.Panel2.SuspendLayout();
			projectSplit.SuspendLayout();
			whereUsedTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)detailsSplit).BeginInit();
			detailsSplit.Panel1.SuspendLayout();
			detailsSplit.Panel2.SuspendLayout();
			detailsSplit.SuspendLayout();
			detailTabs.SuspendLayout();
			summaryTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)summaryLogo).BeginInit();
			detailsTab.SuspendLayout();
			compareTab.SuspendLayout();
			optionsTab.SuspendLayout();
			aboutTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)aboutLogo).BeginInit();
			SuspendLayout();
			// 
			// firstMenuItem
			// 
			firstMenuItem.Name = StringTable.GetText536();
			firstMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// secondMenuItem
			// 
			secondMenuItem.Name = StringTable.GetText537();
			secondMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// mainTabs
			// 
			mainTabs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			mainTabs.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			mainTabs.Controls.Add(welcomeTab);
			mainTabs.Controls.Add(projectsTab);
			mainTabs.Controls.Add(whereUsedTab);
			mainTabs.Controls.Add(optionsTab);
			mainTabs.Controls.Add(aboutTab);
			mainTabs.Font = new System.Drawing.Font(StringTable.GetText29(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			mainTabs.Location = new System.Drawing.Point(14, 14);
			mainTabs.Margin = new System.Windows.Forms.Padding(0);
			mainTabs.Name = StringTable.GetText538();
			mainTabs.Padding = new System.Drawing.Point(0, 0);
			mainTabs.SelectedIndex = 0;
			mainTabs.Size = new System.Drawing.Size(554, 438);
			mainTabs.TabIndex = 5;
			// 
			// welcomeTab
			// 
			welcomeTab.Controls.Add(welcomeLogo);
			welcomeTab.Controls.Add(welcomeBrowser);
			welcomeTab.Font = new System.Drawing.Font(StringTable.GetText29(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			welcomeTab.Location = new System.Drawing.Point(4, 27);
			welcomeTab.Margin = new System.Windows.Forms.Padding(0);
			welcomeTab.Name = StringTable.GetText539();
			welcomeTab.Size = new System.Drawing.Size(546, 407);
			welcomeTab.TabIndex = 0;
			welcomeTab.Text = StringTable.GetText540();
			welcomeTab.UseVisualStyleBackColor = true;
			welcomeTab.Enter += new System.EventHandler(OnWelcomeEnter);
			// 
			// welcomeLogo
			// 
			welcomeLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			welcomeLogo.Cursor = System.Windows.Forms.Cursors.Hand;
			welcomeLogo.Image = AppResources.LoadBitmap();
			welcomeLogo.InitialImage = null;
			welcomeLogo.Location = new System.Drawing.Point(3, 369);
			welcomeLogo.Name = StringTable.GetText541();
			welcomeLogo.Size = new System.Drawing.Size(197, 35);
			welcomeLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			welcomeLogo.TabIndex = 13;
			welcomeLogo.TabStop = false;
			welcomeLogo.Visible = false;
			welcomeLogo.Click += new System.EventHandler(OnLogoClick);
			// 
			// welcomeBrowser
			// 
			welcomeBrowser.AllowWebBrowserDrop = false;
			welcomeBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			welcomeBrowser.IsWebBrowserContextMenuEnabled = false;
			welcomeBrowser.Location = new System.Drawing.Point(0, 0);
			welcomeBrowser.Margin = new System.Windows.Forms.Padding(0);
			welcomeBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			welcomeBrowser.Name = StringTable.GetText542();
			welcomeBrowser.Size = new System.Drawing.Size(546, 407);
			welcomeBrowser.TabIndex = 0;
			welcomeBrowser.WebBrowserShortcutsEnabled = false;
			// 
			// projectsTab
			// 
			projectsTab.Controls.Add(projectSplit);
			projectsTab.Font = new System.Drawing.Font(StringTable.GetText29(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			projectsTab.Location = new System.Drawing.Point(4, 27);
			projectsTab.Margin = new System.Windows.Forms.Padding(0);
			projectsTab.Name = StringTable.GetText543();
			projectsTab.Size = new System.Drawing.Size(546, 407);
			projectsTab.TabIndex = 1;
			projectsTab.Text = StringTable.GetText544();
			projectsTab.UseVisualStyleBackColor = true;
			// 
			// projectSplit
			// 
			projectSplit.Dock = System.Windows.Forms.DockStyle.Fill;
			projectSplit.Location = new System.Drawing.Point(0, 0);
			projectSplit.Name = StringTable.GetText545();
			// 
			// projectSplit.Panel1
			// 
			projectSplit.Panel1.Controls.Add(projectTable);
			// 
			// projectSplit.Panel2
			// 
			projectSplit.Panel2.Controls.Add(projectBrowser);
			projectSplit.Size = new System.Drawing.Size(546, 407);
			projectSplit.SplitterDistance = 241;
			projectSplit.TabIndex = 0;
			// 
			// projectTable
			// 
			projectTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			projectTable.AutoScroll = true;
			projectTable.ColumnCount = 2;
			projectTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.0f));
			projectTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.0f));
			projectTable.Location = new System.Drawing.Point(0, 10);
			projectTable.Margin = new System.Windows.Forms.Padding(0);
			projectTable.Name = StringTable.GetText546();
			projectTable.RowCount = 2;
			projectTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50.0f));
			projectTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50.0f));
			projectTable.Size = new System.Drawing.Size(241, 397);
			projectTable.TabIndex = 0;
			// 
			// projectBrowser
			// 
			projectBrowser.AllowWebBrowserDrop = false;
			projectBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			projectBrowser.IsWebBrowserContextMenuEnabled = false;
			projectBrowser.Location = new System.Drawing.Point(0, 0);
			projectBrowser.Margin = new System.Windows.Forms.Padding(0);
			projectBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			projectBrowser.Name = StringTable.GetText547();
			projectBrowser.Size = new System.Drawing.Size(299, 407);
			projectBrowser.TabIndex = 0;
			projectBrowser.WebBrowserShortcutsEnabled = false;
			// 
			// whereUsedTab
			// 
			whereUsedTab.Controls.Add(detailsSplit);
			whereUsedTab.Font = new System.Drawing.Font(StringTable.GetText29(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			whereUsedTab.Location = new System.Drawing.Point(4, 27);
			whereUsedTab.Margin = new System.Windows.Forms.Padding(0);
			whereUsedTab.Name = StringTable.GetText548();
			whereUsedTab.Size = new System.Drawing.Size(546, 407);
			whereUsedTab.TabIndex = 2;
			whereUsedTab.Text = StringTable.GetText549();
			whereUsedTab.UseVisualStyleBackColor = true;
			// 
			// detailsSplit
			// 
			detailsSplit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			detailsSplit.Font = new System.Drawing.Font(StringTable.GetText29(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			detailsSplit.Location = new System.Drawing.Point(0, 0);
			detailsSplit.Margin = new System.Windows.Forms.Padding(0);
			detailsSplit.Name = StringTable.GetText550();
			// 
			// detailsSplit.Panel1
			// 
			detailsSplit.Panel1.Controls.Add(detailsTree);
			// 
			// detailsSplit.Panel2
			// 
			detailsSplit.Panel2.Controls.Add(detailTabs);
			detailsSplit.Size = new System.Drawing.Size(545, 402);
			detailsSplit.SplitterDistance = 180;
			detailsSplit.SplitterWidth = 5;
			detailsSplit.TabIndex = 0;
			// 
			// detailsTree
			// 
			detailsTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			detailsTree.HideSelection = false;
			detailsTree.Location = new System.Drawing.Point(3, 3);
			detailsTree.Margin = new System.Windows.Forms.Padding(0);
			detailsTree.Name = StringTable.GetText551();
			detailsTree.Size = new System.Drawing.Size(172, 394);
			detailsTree.TabIndex = 0;
			detailsTree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(OnBeforeExpand);
			detailsTree.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(OnAfterExpand);
			detailsTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(OnAfterSelect);
			// 
			// detailTabs
			// 
			detailTabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			detailTabs.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			detailTabs.Controls.Add(summaryTab);
			detailTabs.Controls.Add(detailsTab);
			detailTabs.Controls.Add(compareTab);
			detailTabs.Location = new System.Drawing.Point(0, 3);
			detailTabs.Margin = new System.Windows.Forms.Padding(0);
			detailTabs.Name = StringTable.GetText552();
			detailTabs.Padding = new System.Drawing.Point(0, 0);
			detailTabs.SelectedIndex = 0;
			detailTabs.Size = new System.Drawing.Size(344, 397);
			detailTabs.TabIndex = 0;
			// 
			// summaryTab
			// 
			summaryTab.Controls.Add(summaryLogo);
			summaryTab.Controls.Add(summaryNoteLabel);
			summaryTab.Controls.Add(summaryHintLabel);
			summaryTab.Controls.Add(summaryLabel);
			summaryTab.Location = new System.Drawing.Point(4, 27);
			summaryTab.Margin = new System.Windows.Forms.Padding(0);
			summaryTab.Name = StringTable.GetText553();
			summaryTab.Size = new System.Drawing.Size(336, 366);
			summaryTab.TabIndex = 0;
			summaryTab.Text = StringTable.GetText554();
			summaryTab.UseVisualStyleBackColor = true;
			// 
			// summaryLogo
			// 
			summaryLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			summaryLogo.Cursor = System.Windows.Forms.Cursors.Hand;
			summaryLogo.Image = AppResources.LoadBitmap();
			summaryLogo.InitialImage = null;
			summaryLogo.Location = new System.Drawing.Point(17, 324);
			summaryLogo.Name = StringTable.GetText555();
			summaryLogo.Size = new System.Drawing.Size(197, 35);
			summaryLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			summaryLogo.TabIndex = 12;
			summaryLogo.TabStop = false;
			summaryLogo.Click += new System.EventHandler(OnLogoClick);
			// 
			// summaryNoteLabel
			// 
			summaryNoteLabel.AutoSize = true;
			summaryNoteLabel.Location = new System.Drawing.Point(14, 81);
			summaryNoteLabel.Name = StringTable.GetText556();
			summaryNoteLabel.Size = new System.Drawing.Size(222, 15);
			summaryNoteLabel.TabIndex = 9;
			summaryNoteLabel.Text = StringTable.GetText557();
			// 
			// summaryHintLabel
			// 
			summaryHintLabel.AutoSize = true;
			summaryHintLabel.Location = new System.Drawing.Point(14, 53);
			summaryHintLabel.Name = StringTable.GetText558();
			summaryHintLabel.Size = new System.Drawing.Size(216, 15);
			summaryHintLabel.TabIndex = 8;
			summaryHintLabel.Text = StringTable.GetText559();
			// 
			// summaryLabel
			// 
			summaryLabel.AutoSize = true;
			summaryLabel.Location = new System.Drawing.Point(14, 10);
			summaryLabel.Name = StringTable.GetText22();
			summaryLabel.Size = new System.Drawing.Size(200, 15);
			summaryLabel.TabIndex = 0;
			summaryLabel.Text = StringTable.GetText560();
			// 
			// detailsTab
			// 
			detailsTab.Controls.Add(summaryBrowser);
			detailsTab.Location = new System.Drawing.Point(4, 27);
			detailsTab.Margin = new System.Windows.Forms.Padding(0);
			detailsTab.Name = StringTable.GetText561();
			detailsTab.Size = new System.Drawing.Size(336, 366);
			detailsTab.TabIndex = 1;
			detailsTab.Text = StringTable.GetText562();
			detailsTab.UseVisualStyleBackColor = true;
			// 
			// summaryBrowser
			// 
			summaryBrowser.AllowWebBrowserDrop = false;
			summaryBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			summaryBrowser.IsWebBrowserContextMenuEnabled = false;
			summaryBrowser.Location = new System.Drawing.Point(0, 0);
			summaryBrowser.MinimumSize = new System.Drawing.Size(23, 23);
			summaryBrowser.Name = StringTable.GetText563();
			summaryBrowser.Size = new System.Drawing.Size(335, 358);
			summaryBrowser.TabIndex = 0;
			summaryBrowser.WebBrowserShortcutsEnabled = false;
			summaryBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(OnSummaryNavigating);
			summaryBrowser.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(OnSummaryPreviewKeyDown);
			// 
			// compareTab
			// 
			compareTab.Controls.Add(compareBrowser);
			compareTab.Location = new System.Drawing.Point(4, 27);
			compareTab.Name = StringTable.GetText564();
			compareTab.Padding = new System.Windows.Forms.Padding(3);
			compareTab.Size = new System.Drawing.Size(336, 366);
			compareTab.TabIndex = 2;
			compareTab.Text = StringTable.GetText565();
			compareTab.UseVisualStyleBackColor = true;
			// 
			// compareBrowser
			// 
			compareBrowser.AllowWebBrowserDrop = false;
			compareBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			compareBrowser.IsWebBrowserContextMenuEnabled = false;
			compareBrowser.Location = new System.Drawing.Point(0, 0);
			compareBrowser.Margin = new System.Windows.Forms.Padding(0);
			compareBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			compareBrowser.Name = StringTable.GetText566();
			compareBrowser.Size = new System.Drawing.Size(334, 363);
			compareBrowser.TabIndex = 25;
			compareBrowser.WebBrowserShortcutsEnabled = false;
			// 
			// optionsTab
			// 
			optionsTab.Controls.Add(optionsBrowser);
			optionsTab.Font = new System.Drawing.Font(StringTable.GetText29(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			optionsTab.Location = new System.Drawing.Point(4, 27);
			optionsTab.Margin = new System.Windows.Forms.Padding(0);
			optionsTab.Name = StringTable.GetText567();
			optionsTab.Size = new System.Drawing.Size(546, 407);
			optionsTab.TabIndex = 3;
			optionsTab.Text = StringTable.GetText568();
			optionsTab.UseVisualStyleBackColor = true;
			// 
			// optionsBrowser
			// 
			optionsBrowser.AllowWebBrowserDrop = false;
			optionsBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			optionsBrowser.IsWebBrowserContextMenuEnabled = false;
			optionsBrowser.Location = new System.Drawing.Point(0, 0);
			optionsBrowser.Margin = new System.Windows.Forms.Padding(0);
			optionsBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			optionsBrowser.Name = StringTable.GetText569();
			optionsBrowser.Size = new System.Drawing.Size(546, 407);
			optionsBrowser.TabIndex = 0;
			optionsBrowser.WebBrowserShortcutsEnabled = false;
			// 
			// aboutTab
			// 
			aboutTab.Controls.Add(versionLabel);
			aboutTab.Controls.Add(aboutLogo);
			aboutTab.Controls.Add(aboutSubtitleLabel);
			aboutTab.Controls.Add(aboutTitleLabel);
			aboutTab.Controls.Add(aboutLink);
			aboutTab.Controls.Add(aboutLabel3);
			aboutTab.Controls.Add(aboutLabel2);
			aboutTab.Controls.Add(aboutLabel1);
			aboutTab.Controls.Add(aboutStatusLabel);
			aboutTab.Controls.Add(aboutLabel6);
			aboutTab.Controls.Add(aboutLabel5);
			aboutTab.Controls.Add(aboutLabel4);
			aboutTab.Font = new System.Drawing.Font(StringTable.GetText29(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			aboutTab.Location = new System.Drawing.Point(4, 27);
			aboutTab.Margin = new System.Windows.Forms.Padding(0);
			aboutTab.Name = StringTable.GetText570();
			aboutTab.Size = new System.Drawing.Size(546, 407);
			aboutTab.TabIndex = 4;
			aboutTab.Text = StringTable.GetText571();
			aboutTab.UseVisualStyleBackColor = true;
			// 
			// versionLabel
			// 
			versionLabel.AutoSize = true;
			versionLabel.Location = new System.Drawing.Point(164, 16);
			versionLabel.Name = StringTable.GetText572();
			versionLabel.Size = new System.Drawing.Size(48, 15);
			versionLabel.TabIndex = 32;
			versionLabel.Text = StringTable.GetText573();
			// 
			// aboutLogo
			// 
			aboutLogo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			aboutLogo.Image = AppResources.LoadBitmap();
			aboutLogo.Location = new System.Drawing.Point(7, 72);
			aboutLogo.Name = StringTable.GetText574();
			aboutLogo.Size = new System.Drawing.Size(363, 60);
			aboutLogo.TabIndex = 31;
			aboutLogo.TabStop = false;
			// 
			// aboutSubtitleLabel
			// 
			aboutSubtitleLabel.AutoSize = true;
			aboutSubtitleLabel.Location = new System.Drawing.Point(3, 44);
			aboutSubtitleLabel.Name = StringTable.GetText575();
			aboutSubtitleLabel.Size = new System.Drawing.Size(82, 15);
			aboutSubtitleLabel.TabIndex = 30;
			aboutSubtitleLabel.Text = StringTable.GetText576();
			// 
			// aboutTitleLabel
			// 
			aboutTitleLabel.AutoSize = true;
			aboutTitleLabel.Location = new System.Drawing.Point(3, 16);
			aboutTitleLabel.Name = StringTable.GetText577();
			aboutTitleLabel.Size = new System.Drawing.Size(132, 15);
			aboutTitleLabel.TabIndex = 29;
			aboutTitleLabel.Text = StringTable.GetText509();
			// 
			// aboutLink
			// 
			aboutLink.AutoSize = true;
			aboutLink.Location = new System.Drawing.Point(3, 265);
			aboutLink.Name = StringTable.GetText578();
			aboutLink.Size = new System.Drawing.Size(142, 15);
			aboutLink.TabIndex = 28;
			aboutLink.TabStop = true;
			aboutLink.Text = StringTable.GetText579();
			aboutLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(OnLinkClicked);
			// 
			// aboutLabel3
			// 
			aboutLabel3.AutoSize = true;
			aboutLabel3.Location = new System.Drawing.Point(3, 238);
			aboutLabel3.Name = StringTable.GetText580();
			aboutLabel3.Size = new System.Drawing.Size(167, 15);
			aboutLabel3.TabIndex = 27;
			aboutLabel3.Text = StringTable.GetText581();
			// 
			// aboutLabel2
			// 
			aboutLabel2.AutoSize = true;
			aboutLabel2.Location = new System.Drawing.Point(3, 210);
			aboutLabel2.Name = StringTable.GetText582();
			aboutLabel2.Size = new System.Drawing.Size(149, 15);
			aboutLabel2.TabIndex = 26;
			aboutLabel2.Text = StringTable.GetText583();
			// 
			// aboutLabel1
			// 
			aboutLabel1.AutoSize = true;
			aboutLabel1.Location = new System.Drawing.Point(3, 182);
			aboutLabel1.Name = StringTable.GetText584();
			aboutLabel1.Size = new System.Drawing.Size(81, 15);
			aboutLabel1.TabIndex = 25;
			aboutLabel1.Text = StringTable.GetText585();
			// 
			// aboutStatusLabel
			// 
			aboutStatusLabel.AutoSize = true;
			aboutStatusLabel.Location = new System.Drawing.Point(3, 155);
			aboutStatusLabel.Name = StringTable.GetText586();
			aboutStatusLabel.Size = new System.Drawing.Size(52, 15);
			aboutStatusLabel.TabIndex = 23;
			aboutStatusLabel.Text = StringTable.GetText587();
			// 
			// aboutLabel6
			// 
			aboutLabel6.AutoSize = true;
			aboutLabel6.Location = new System.Drawing.Point(3, 366);
			aboutLabel6.Name = StringTable.GetText588();
			aboutLabel6.Size = new System.Drawing.Size(232, 15);
			aboutLabel6.TabIndex = 17;
			aboutLabel6.Text = StringTable.GetText589();
			// 
			// aboutLabel5
			// 
			aboutLabel5.AutoSize = true;
			aboutLabel5.Location = new System.Drawing.Point(3, 338);
			aboutLabel5.Name = StringTable.GetText590();
			aboutLabel5.Size = new System.Drawing.Size(74, 15);
			aboutLabel5.TabIndex = 16;
			aboutLabel5.Text = StringTable.GetText591();
			// 
			// aboutLabel4
			// 
			aboutLabel4.AutoSize = true;
			aboutLabel4.Location = new System.Drawing.Point(3, 310);
			aboutLabel4.Name = StringTable.GetText592();
			aboutLabel4.Size = new System.Drawing.Size(108, 15);
			aboutLabel4.TabIndex = 15;
			aboutLabel4.Text = StringTable.GetText593();
			// 
			// loadWorker
			// 
			loadWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(OnLoadWork);
			// 
			// updateWorker
			// 
			updateWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(OnUpdateWork);
			// 
			// MainForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(7.0f, 15.0f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(577, 462);
			Controls.Add(mainTabs);
			DoubleBuffered = true;
			Font = new System.Drawing.Font(StringTable.GetText29(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			Icon = (System.Drawing.Icon)resources.GetObject(StringTable.GetText594());
			MinimumSize = new System.Drawing.Size(593, 500);
			Name = StringTable.GetText595();
			Opacity = 0.0;
			Text = StringTable.GetText509();
			FormClosing += new System.Windows.Forms.FormClosingEventHandler(OnFormClosing);
			mainTabs.ResumeLayout(false);
			welcomeTab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)welcomeLogo).EndInit();
			projectsTab.ResumeLayout(false);
			projectSplit.Panel1.ResumeLayout(false);
			projectSplit.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)projectSplit).EndInit();
			projectSplit.ResumeLayout(false);
			whereUsedTab.ResumeLayout(false);
			detailsSplit.Panel1.ResumeLayout(false);
			detailsSplit.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)detailsSplit).EndInit();
			detailsSplit.ResumeLayout(false);
			detailTabs.ResumeLayout(false);
			summaryTab.ResumeLayout(false);
			summaryTab.PerformLayout();
			((System.ComponentModel.ISupportInitialize)summaryLogo).EndInit();
			detailsTab.ResumeLayout(false);
			compareTab.ResumeLayout(false);
			optionsTab.ResumeLayout(false);
			aboutTab.ResumeLayout(false);
			aboutTab.PerformLayout();
			((System.ComponentModel.ISupportInitialize)aboutLogo).EndInit();
			ResumeLayout(false);
		}

		#endregion

		#region Web Browser Navigation

		/// <summary>
		/// Injects HTML string to web browser
		/// </summary>
		private void LoadHtml(string htmlString)
		{
			//Don't allow the load to run more than once at a time
			if (navigating)
			{
				// A call made while a load is in progress is dropped, not queued.
				return;
			}

			// The browser first navigates to a fixed address and waits. The document is then
			// emptied, DocumentText is assigned, and it waits again until the new content has
			// loaded. HandleNavigation lets only that fixed address through.
			navigating = true;

			summaryBrowser.Navigate(StringTable.GetText596());
			WaitForBrowser();
			summaryBrowser.Document.Write(string.Empty);
			summaryBrowser.DocumentText = htmlString;
			WaitForBrowser();

			navigating = false;

			ClearCachedHtml();
		}

		private void ClearCachedHtml()
		{
			cachedHtml = string.Empty;
		}

		/// <summary>
		/// Wait until the web browser has finished navigation
		/// </summary>
		private void WaitForBrowser()
		{
			// Pumps the message loop until the document and its body exist, then until ReadyState
			// is Complete. Other UI events, including user input, run during these loops.
			if (summaryBrowser == null || summaryBrowser.IsDisposed)
			{
				return;
			}

			while (summaryBrowser.Document == null || summaryBrowser.Document.Body == null)
			{
				Application.DoEvents();
			}

			while (summaryBrowser.ReadyState != WebBrowserReadyState.Complete)
			{
				Application.DoEvents();
			}
		}

		/// <summary>
		/// Run a copy command in the summary web browser
		/// </summary>
		private void CopySelection()
		{
			summaryBrowser.Document.ExecCommand(StringTable.GetText597(), false, null);
		}

		/// <summary>
		/// Get HTML element of a line by its number
		/// </summary>
		private HtmlElement GetLineElement(int position)
		{
			// Line elements are looked up by a string-table prefix followed by the line number.
			return summaryBrowser.Document.GetElementById(StringTable.GetText598() + position);
		}

		/// <summary>
		/// Scroll to the HTML element of a line
		/// </summary>
		private void ScrollToLine(int position)
		{
			var element = GetLineElement(position);
			if (element != null)
			{
				element.ScrollIntoView(true);
			}
		}

		/// <summary>
		/// Highlight the HTML element of a line
		/// </summary>
		public void HighlightLine(int position)
		{
			var element = GetLineElement(position);
			if (element != null)
			{
				element.Style = StringTable.GetText599();
			}
		}

		/// <summary>
		/// Replace the content of a line
		/// </summary>
		private void SetLineHtml(int position, string html)
		{
			var element = GetLineElement(position);
			if (element != null)
			{
				element.InnerHtml = html;
			}
		}

		/// <summary>
		/// Show lines in the summary web browser
		/// </summary>
		public void ShowLines(string[] lines, int position)
		{
			StringBuilder content = new StringBuilder();
			content.AppendLine(StringTable.GetText42());
			content.AppendLine(StringTable.GetText43());
			content.AppendLine(StringTable.GetText44());
			content.AppendLine(StringTable.GetText46());
			content.AppendLine(StringTable.GetText600());
			content.AppendLine(StringTable.GetText81());
			content.AppendLine(StringTable.GetText601());
			content.AppendLine(StringTable.GetText602());
			content.AppendLine(StringTable.GetText603());
			content.AppendLine(StringTable.GetText69());
			content.AppendLine(StringTable.GetText604());
			content.AppendLine(StringTable.GetText82());
			// The font name and size come from settings and go into the page through a format
			// fragment.
			content.AppendFormat(StringTable.GetText605(), Program.GetSettings().FontName, Program.GetSettings().FontPoints.ToString());
			int count = 0;
			foreach (string line in lines)
			{
				// Each line is rendered by the diff index with its absolute line number and its
				// index within this block.
				content.Append(GetDiffIndex().RenderBlock(line, position, count));
				position += 1;
				count += 1;
			}

			content.AppendLine(StringTable.GetText111());
			content.AppendLine(StringTable.GetText112());

			//Display in frame
			LoadHtml(content.ToString());
		}

		/// <summary>
		/// Scroll to a position a little above the line
		/// </summary>
		public void ScrollNearLine(int lineNumber)
		{
			if (lineNumber > 20)
			{
				ScrollToLine(lineNumber - 11);
				return;
			}

			ScrollToLine(0);
		}

		#region Window Theming

		/// <summary>
		/// Disable theming on form or control
		/// </summary>
		public static void DisableTheme(Control visualForm)
		{
			// Reading Handle creates the window handle if it does not exist yet.
			SendMessage(visualForm.Handle, ThemeMessage, false, 0);
		}

		/// <summary>
		/// Enable theming on form or control
		/// </summary>
		public static void EnableTheme(Control visualForm)
		{
			SendMessage(visualForm.Handle, ThemeMessage, true, 0);

			//Refresh control in case border disappears
			visualForm.Invalidate(true);
		}

		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		private static extern int SendMessage(IntPtr hwnd, int message, bool wParam, int lParam);

		#endregion

		/// <summary>
		/// Remove tags from HTML content, keeping line breaks
		/// </summary>
		private string StripTags(string htmlSource)
		{
			// Copies the characters outside tags into a buffer as long as the input. A tag whose
			// upper-case text contains the GetText606 marker adds a CR LF pair, except for the
			// first such tag, so no line break comes before the first line.
			char[] text = new char[htmlSource.Length];
			int textLength = 0;
			bool inTag = false;
			int tagStart = 0;
			bool pastFirstLine = false;
			for (int i = 0; i < htmlSource.Length; i++)
			{
				char character = htmlSource[i];
				if (character == '<')
				{
					inTag = true;
					tagStart = i;
				}
				else if (character == '>')
				{
					inTag = false;
					if (htmlSource.Substring(tagStart, i - tagStart + 1).ToUpper().IndexOf(StringTable.GetText606()) >= 0)
					{
						if (pastFirstLine)
						{
							text[textLength] = '\r';
							textLength += 1;
							text[textLength] = '\n';
							textLength += 1;
						}

						pastFirstLine = true;
					}
				}
				else if (!inTag)
				{
					text[textLength] = character;
					textLength += 1;
				}
			}

			return new string(text, 0, textLength);
		}

		/// <summary>
		/// Copy selected text to clipboard
		/// </summary>
		private void CopyToClipboard()
		{
			// The selected HTML comes from a page script, and any script failure leaves the string
			// empty so nothing is copied. Tags are removed before entities are decoded, so decoded
			// '<' characters are not mistaken for tags.
			string strHtml = string.Empty;
			try
			{
				strHtml = (string)summaryBrowser.Document.InvokeScript(StringTable.GetText607());
			}
			catch
			{
			}

			if (strHtml.Length > 0)
			{
				strHtml = StripTags(strHtml);
				strHtml = WebUtility.HtmlDecode(strHtml);

				//Copy to clipboard
				Clipboard.Clear();
				DataObject data = new DataObject();
				data.SetData(DataFormats.Text, strHtml);
				Clipboard.SetDataObject(data);
			}
		}

		/// <summary>
		/// Select all text in the web browser
		/// </summary>
		private void SelectAll()
		{
			// Failures of the select-all command are ignored.
			try
			{
				summaryBrowser.Document.ExecCommand(StringTable.GetText608(), true, null);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Replace spaces outside of tags
		/// </summary>
		private string EncodeSpaces(string htmlText)
		{
			// Example: in "<span a>x y</span>" the space inside the tag is kept, and the one
			// between x and y is replaced with the GetText609 text.
			StringBuilder html = new StringBuilder();
			bool htmlMode = false;

			foreach (char character in htmlText)
			{
				if (character == '<')
				{
					htmlMode = true;
				}

				if (character == '>')
				{
					htmlMode = false;
				}

				if (character == ' ' && !htmlMode)
				{
					html.Append(StringTable.GetText609());
				}
				else
				{
					html.Append(character);
				}
			}

			return html.ToString();
		}

		/// <summary>
		/// Leading whitespace of the first text beyond that of the second
		/// </summary>
		private string GetIndent(string aText, string bText)
		{
			// TrimStart with an empty array trims all leading white space. Example: 6 leading
			// characters against 2 returns the first 4 characters of aText, and a difference of
			// zero or less returns empty.
			int aLeadingSpaces = aText.Length - aText.TrimStart(new char[] { }).Length;
			int bLeadingSpaces = bText.Length - bText.TrimStart(new char[] { }).Length;
			aLeadingSpaces -= bLeadingSpaces;
			if (aLeadingSpaces <= 0)
			{
				return string.Empty;
			}

			return aText.Substring(0, aLeadingSpaces);
		}

		/// <summary>
		/// Expand a line with the lines it refers to
		/// </summary>
		private void ExpandLine(int position, int beginLine, int endLine, string key)
		{
			// Reads the referenced lines and sets the diff index range before rendering them. An
			// empty range leaves the page unchanged.
			var lines = objectIndex.ReadLines(beginLine, endLine);
			if (lines.Length == 0)
			{
				return;
			}

			GetDiffIndex().ReadRange(beginLine, endLine);

			var element = GetLineElement(position);

			var indent = GetIndent(element.InnerText, lines[0]);

			// The key inside the line gets the GetText610 prefix, which CollapseLine later
			// removes.
			element.InnerHtml = EncodeSpaces(element.InnerHtml.Replace(key, StringTable.GetText610() + key));

			List<string> renderedLines = new List<string>();
			var lineNumber = beginLine;
			foreach (var line in lines)
			{
				// Each inserted line is indented by how much more the clicked line is indented
				// than the first inserted line.
				renderedLines.Add(EncodeSpaces(indent + GetDiffIndex().RenderLine(line, lineNumber)));
				lineNumber += 1;
			}

			//Create spacer
			var topSpacer = summaryBrowser.Document.CreateElement(StringTable.GetText611());
			topSpacer.InnerHtml = StringTable.GetText193();
			element.AppendChild(topSpacer);

			//Add lines
			foreach (var renderedLine in renderedLines)
			{
				var lineElement = summaryBrowser.Document.CreateElement(StringTable.GetText611());
				lineElement.InnerHtml = renderedLine;
				lineElement.Style = StringTable.GetText612();
				element.AppendChild(lineElement);
			}

			//Create spacer
			var bottomSpacer = summaryBrowser.Document.CreateElement(StringTable.GetText611());
			bottomSpacer.InnerHtml = StringTable.GetText193();
			element.AppendChild(bottomSpacer);
		}

		/// <summary>
		/// Collapse an expanded line
		/// </summary>
		private void CollapseLine(int position, string key)
		{
			// Drops everything from the GetText613 marker onward, then replaces GetText610 inside
			// the key with GetText1. The key is the whole navigation text after its prefix was
			// removed.
			var element = GetLineElement(position);

			//Remove expanded part
			var html = element.InnerHtml;
			var footerIndex = html.IndexOf(StringTable.GetText613());
			if (footerIndex >= 0)
			{
				html = html.Substring(0, footerIndex);
			}

			html = html.Replace(key, key.Replace(StringTable.GetText610(), StringTable.GetText1()));

			element.InnerHtml = EncodeSpaces(html);
		}

		/// <summary>
		/// Capture certain key press events for web control
		/// </summary>
		private void HandleKey(PreviewKeyDownEventArgs keyPress)
		{
			//Copy
			if (keyPress.Control && keyPress.KeyCode == Keys.C)
			{
				CopyToClipboard();
			}

			//Select all
			if (keyPress.Control && keyPress.KeyCode == Keys.A)
			{
				SelectAll();
			}
		}

		/// <summary>
		/// Capture certain URLs for web control
		/// </summary>
		private void HandleNavigation(WebBrowserNavigatingEventArgs navigation)
		{
			var url = navigation.Url.ToString();
			if (url != StringTable.GetText596())
			{
				//Cancel navigation
				navigation.Cancel = true;

				url = url.Replace(StringTable.GetText614(), string.Empty);
				var parts = url.Split(new char[] { 'W' });

				if (parts.Length == 3)
				{
					ExpandLine(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]), url);
				}

				if (parts.Length == 4 && parts[0] == StringTable.GetText615())
				{
					CollapseLine(int.Parse(parts[1]), url);
				}
			}
		}

		#endregion

		#region Nested Types

		/// <summary>
		/// Carries input and results between a start method on the UI thread and its worker. Each
		/// flow uses only some fields, and a blank Error means success.
		/// </summary>
		public class WorkItem
		{
			public string Error;
			public string License;
			public string Name;
			public string TempFolder;
			public string TargetFolder;
		}

		/// <summary>
		/// Builds text by subtracting each Offsets entry from the Values entry at the same index
		/// and appending the resulting char, so both arrays must have the same length.
		/// </summary>
		private class ValueTable
		{
			public static string Decode()
			{
				StringBuilder text = new StringBuilder();
				for (int index = 0; index < Values.Length; index++)
				{
					int value = Values[index] - Offsets[index];
					text.Append((char)value);
				}

				return text.ToString();
			}

			private static int[] Values = new int[] { 79, 130, 107, 119, 122, 118, 111, 42, 77, 121, 119, 122, 107, 120, 131 };
			private static int[] Offsets = new int[] { 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10 };
		}

		#endregion

		#region Designer generated code

		/// <summary>
		/// Designer container disposed in Dispose; InitializeComponent creates the fields below.
		/// </summary>
		private System.ComponentModel.IContainer components;
		internal HiddenTabControl detailTabs;
		private GuidedSplitContainer detailsSplit;
		private DoubleBufferedTreeView detailsTree;
		private TabPage summaryTab;
		private TabPage detailsTab;
		private Label summaryLabel;
		private Label summaryNoteLabel;
		private Label summaryHintLabel;
		private PictureBox summaryLogo;
		private ToolStripMenuItem firstMenuItem;
		private ToolStripMenuItem secondMenuItem;
		private WebBrowser summaryBrowser;
		private TabPage compareTab;
		private TabControl mainTabs;
		private TabPage welcomeTab;
		private TabPage projectsTab;
		private TabPage whereUsedTab;
		private TabPage optionsTab;
		private TabPage aboutTab;
		private Label aboutLabel6;
		private Label aboutLabel5;
		private Label aboutLabel4;
		private LinkLabel aboutLink;
		private Label aboutLabel3;
		private Label aboutLabel2;
		private Label aboutLabel1;
		private Label aboutStatusLabel;
		private Label versionLabel;
		private PictureBox aboutLogo;
		private Label aboutSubtitleLabel;
		private Label aboutTitleLabel;
		private FontDialog fontDialog;
		private GuidedSplitContainer projectSplit;
		private TableLayoutPanel projectTable;
		private ScriptableBrowser projectBrowser;
		private ScriptableBrowser welcomeBrowser;
		private ScriptableBrowser optionsBrowser;
		/// <summary>
		/// Started together with updateWorker in StartLoadWorker. Its DoWork handler is OnLoadWork.
		/// </summary>
		private System.ComponentModel.BackgroundWorker loadWorker;
		private ScriptableBrowser compareBrowser;
		/// <summary>
		/// Its DoWork handler, OnUpdateWork, can end the process once an update has started.
		/// </summary>
		private System.ComponentModel.BackgroundWorker updateWorker;
		private PictureBox welcomeLogo;

		#endregion
	}
}
