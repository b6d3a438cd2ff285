/*
 * Runs an update step in a Windows Forms window. When the program is started with the expected
 * first argument, it reads the product version of an executable that sits next to this program. It
 * then downloads a package into a folder under the user's Personal folder, unpacks its first entry
 * with ZipExtractor, runs the result with fixed arguments, and reads the version again. All of
 * this work runs on the UI thread inside the Shown handler, so Application.DoEvents calls let the
 * status labels repaint between blocking steps. Before the install, a file in the application
 * folder is renamed to a backup name, and Cleanup renames it back whenever its first name is free.
 * If the version changed, the button text is set to the "done" string, and the close handler uses
 * that text to decide whether to start the executable.
 */
namespace App
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Windows.Forms;
	using Localization;

	public class MainForm : Form
	{
		private IContainer components;

		private GroupBox groupBox1;

		private Label label7;

		private Label label9;

		private Label label11;

		private Label label10;

		private Label label4;

		private Label label3;

		private Label label1;

		private Button button1;

		private Label label13;

		private Label label12;

		private Label label14;

		private Label label16;

		private Label label15;

		private Label label17;

		/// <summary>
		/// Folder for the downloaded and extracted files; names are appended to it by plain string
		/// concatenation, so any path separator must come from the appended name.
		/// </summary>
		private string bridavanPath;

		private string GetApplicationPath()
		{
			return AppDomain.CurrentDomain.BaseDirectory;
		}

		public MainForm()
		{
			this.bridavanPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Strings.InstallFolderName());
			this.InitializeComponent();
		}

		private void MainForm_Shown(object sender, EventArgs e)
		{
			// When the first argument does not match, CheckArgument has already reset the labels,
			// and the form just waits to be closed; some arguments make CheckArgument throw
			// instead.
			if (!this.CheckArgument())
			{
				return;
			}

			Application.DoEvents();
			// FileVersionInfo.GetVersionInfo throws for a missing file, so the executable must
			// already exist; this value is compared with the one read after the install.
			this.label14.Text = this.GetVersion(this.GetApplicationPath() + Strings.MainExecutableName());
			Application.DoEvents();
			this.label7.Text = Strings.StatusChecking();
			Application.DoEvents();
			// Download returns false rather than throwing, and nothing has been renamed yet, so
			// returning here leaves the application folder untouched.
			if (!this.Download(Strings.RemoteVersionUrl(), this.bridavanPath + Strings.PackageFileName()))
			{
				this.label11.Text = Strings.DownloadFailedMessage();
				this.label11.ForeColor = Color.Red;
				return;
			}

			this.label7.Text = Strings.StatusDone();
			this.label17.Text = Strings.StatusChecking();
			Application.DoEvents();
			this.Extract();
			this.label17.Text = Strings.StatusDone();
			// File.Delete does not throw for a missing file; it clears the backup name so that the
			// File.Move below, which fails when its destination exists, can succeed.
			File.Delete(this.GetApplicationPath() + Strings.BackupFileName());
			File.Move(this.GetApplicationPath() + Strings.PendingFileName(), this.GetApplicationPath() + Strings.BackupFileName());
			this.label9.Text = Strings.StatusChecking();
			Application.DoEvents();
			// Blocks until the installer exits; only exit code 0 counts as success.
			int exitCode = this.ExecuteProcess(this.bridavanPath + Strings.InstallerFileName());
			if (exitCode != 0)
			{
				this.label11.Text = string.Format(Strings.ExitCodeMessageFormat(), exitCode);
				this.label11.ForeColor = Color.Red;
				// Renames the backup back under its first name, because nothing has taken that
				// name during the failed install.
				this.Cleanup();
				return;
			}

			this.label9.Text = Strings.StatusDone();
			Application.DoEvents();
			// On success, Cleanup restores the backup only if the installer did not create a new
			// file under the first name.
			this.Cleanup();
			File.Delete(this.bridavanPath + Strings.InstallerFileName());
			File.Delete(this.bridavanPath + Strings.PackageFileName());
			this.label15.Text = this.GetVersion(this.GetApplicationPath() + Strings.MainExecutableName());
			Application.DoEvents();
			// A version that differs after the install counts as success; setting button1.Text to
			// StatusDone also serves as the flag MainForm_FormClosed checks before launching the
			// executable.
			if (this.label14.Text != this.label15.Text)
			{
				this.label11.Text = Strings.VersionMismatchMessage();
				this.button1.Text = Strings.StatusDone();
				return;
			}

			// An unchanged version is reported as a failed update.
			this.label11.Text = Strings.UpdateFailedMessage();
			this.label11.ForeColor = Color.Red;
		}

		/// <summary>
		/// Streams the response body into fileName and returns true; any exception makes it return
		/// false, and a partly written file can remain.
		/// </summary>
		private bool Download(string sourceURL, string fileName)
		{
			bool result = true;
			Stream responseStream = null;
			Stream fileStream = null;
			WebResponse webResponse = null;

			try
			{
				WebRequest webRequest = WebRequest.Create(sourceURL);
				if (webRequest != null)
				{
					webResponse = webRequest.GetResponse();
					if (webResponse != null)
					{
						responseStream = webResponse.GetResponseStream();
						fileStream = File.Create(fileName);
						byte[] buffer = new byte[1024];
						int read;
						// Copies in 1024-byte chunks; the last Read returns 0, the matching
						// zero-length Write does nothing, and the loop then ends.
						do
						{
							read = responseStream.Read(buffer, 0, buffer.Length);
							fileStream.Write(buffer, 0, read);
						}
						while (read > 0);
					}
				}
			}
			catch
			{
				result = false;
			}
			finally
			{
				if (webResponse != null)
				{
					webResponse.Close();
				}

				if (responseStream != null)
				{
					responseStream.Close();
				}

				if (fileStream != null)
				{
					fileStream.Close();
				}
			}

			return result;
		}

		private string GetVersion(string filename)
		{
			return FileVersionInfo.GetVersionInfo(filename).ProductVersion;
		}

		private void Extract()
		{
			ZipExtractor extractor = new ZipExtractor();
			extractor.SourcePath = this.bridavanPath + Strings.PackageFileName();
			extractor.DestinationPath = this.bridavanPath + Strings.InstallerFileName();
			extractor.Extract();
		}

		/// <summary>
		/// Starts command with InstallerArguments and waits on the calling thread, so the window
		/// does not repaint until the process exits.
		/// </summary>
		private int ExecuteProcess(string command)
		{
			Process process = new Process();
			process.StartInfo.FileName = command;
			process.StartInfo.Arguments = Strings.InstallerArguments();
			process.Start();
			process.WaitForExit();
			int exitCode = process.ExitCode;
			process.Dispose();
			return exitCode;
		}

		/// <summary>
		/// Launch failures are swallowed, so closing the form never fails because of this call.
		/// </summary>
		private void StartApp()
		{
			try
			{
				Process process = new Process();
				process.StartInfo.FileName = this.GetApplicationPath() + Strings.MainExecutableName();
				process.Start();
				process.Dispose();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Restores the backup only when the first name is free and the backup exists, so calling
		/// this repeatedly on failure, success and close does no harm.
		/// </summary>
		private void Cleanup()
		{
			if (!File.Exists(this.GetApplicationPath() + Strings.PendingFileName()) && File.Exists(this.GetApplicationPath() + Strings.BackupFileName()))
			{
				File.Move(this.GetApplicationPath() + Strings.BackupFileName(), this.GetApplicationPath() + Strings.PendingFileName());
			}
		}

		private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			this.Cleanup();
			// The button text equals StatusDone only after MainForm_Shown has seen a version
			// change.
			if (this.button1.Text == Strings.StatusDone())
			{
				this.StartApp();
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Searches depth-first: each child's nested labels are added before the child itself, so
		/// labels inside groupBox1 are found as well.
		/// </summary>
		private System.Collections.Generic.List<Control> getAllLabels(Control container)
		{
			System.Collections.Generic.List<Control> list = new System.Collections.Generic.List<Control>();
			foreach (Control control in container.Controls)
			{
				list.AddRange(this.getAllLabels(control));
				if (control is Label)
				{
					list.Add(control);
				}
			}

			return list;
		}

		/// <summary>
		/// Clears every label, captions included, and then refills only the title, the notice and
		/// the installed-version caption.
		/// </summary>
		private void SetDefaultText()
		{
			foreach (Control current in this.getAllLabels(this))
			{
				current.Text = string.Empty;
			}

			this.label10.Text = Strings.TitleText();
			this.label1.Text = Strings.NoticeText();
			this.label12.Text = Strings.InstalledVersionLabelText();
		}

		private bool CheckArgument()
		{
			// Any of these three values anywhere on the command line aborts with an exception; the
			// match is exact and case-sensitive.
			if (Enumerable.Contains<string>(Environment.GetCommandLineArgs(), Strings.SilentModeArgument()) || Enumerable.Contains<string>(Environment.GetCommandLineArgs(), Strings.DebugArgument()) || Enumerable.Contains<string>(Environment.GetCommandLineArgs(), Strings.UnattendedArgument()))
			{
				throw new Exception(Strings.ArgumentErrorMessage());
			}

			string[] commandLineArgs = Environment.GetCommandLineArgs();
			// Index 0 holds the program path, so index 1 is the first user argument; it is
			// upper-cased before the comparison, so a value containing lower-case letters can
			// never match.
			bool result = commandLineArgs.Length >= 2 && commandLineArgs[1].ToUpper() == Strings.SilentModeValue();
			if (!result)
			{
				this.SetDefaultText();
			}

			return result;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-style layout; it also wires button1.Click, FormClosed and Shown, so the update
		/// flow can start only after this runs.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(MainForm));
			this.groupBox1 = new GroupBox();
			this.label17 = new Label();
			this.label16 = new Label();
			this.label15 = new Label();
			this.label14 = new Label();
			this.label13 = new Label();
			this.label12 = new Label();
			this.label11 = new Label();
			this.label10 = new Label();
			this.label9 = new Label();
			this.label7 = new Label();
			this.label4 = new Label();
			this.label3 = new Label();
			this.label1 = new Label();
			this.button1 = new Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.groupBox1.Controls.Add(this.label17);
			this.groupBox1.Controls.Add(this.label16);
			this.groupBox1.Controls.Add(this.label15);
			this.groupBox1.Controls.Add(this.label14);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Font = new Font(Strings.FontFamilyName(), 9f);
			this.groupBox1.Location = new Point(12, 12);
			this.groupBox1.Name = Strings.InfoGroupName();
			this.groupBox1.Size = new Size(301, 261);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = Strings.InfoGroupTitle();
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Font = new Font(Strings.FontFamilyName(), 9f);
			this.label17.Location = new Point(114, 145);
			this.label17.Name = Strings.DownloadValueName();
			this.label17.Size = new Size(16, 15);
			this.label17.TabIndex = 5;
			this.label17.Text = Strings.PlaceholderText();
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Font = new Font(Strings.FontFamilyName(), 9f);
			this.label16.Location = new Point(6, 145);
			this.label16.Name = Strings.DownloadCaptionName();
			this.label16.Size = new Size(38, 15);
			this.label16.TabIndex = 4;
			this.label16.Text = Strings.DownloadCaptionText();
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new Point(114, 208);
			this.label15.Name = Strings.CurrentVersionValueName();
			this.label15.Size = new Size(16, 15);
			this.label15.TabIndex = 11;
			this.label15.Text = Strings.PlaceholderText();
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new Point(114, 86);
			this.label14.Name = Strings.InstalledVersionValueName();
			this.label14.Size = new Size(16, 15);
			this.label14.TabIndex = 10;
			this.label14.Text = Strings.PlaceholderText();
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new Point(6, 208);
			this.label13.Name = Strings.CurrentVersionCaptionName();
			this.label13.Size = new Size(75, 15);
			this.label13.TabIndex = 9;
			this.label13.Text = Strings.CurrentVersionCaptionText();
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new Point(6, 86);
			this.label12.Name = Strings.InstalledVersionCaptionName();
			this.label12.Size = new Size(91, 15);
			this.label12.TabIndex = 8;
			this.label12.Text = Strings.InstalledVersionCaptionText();
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new Point(6, 236);
			this.label11.Name = Strings.ResultLabelName();
			this.label11.Size = new Size(16, 15);
			this.label11.TabIndex = 7;
			this.label11.Text = Strings.PlaceholderText();
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Font = new Font(Strings.FontFamilyName(), 9f);
			this.label10.Location = new Point(6, 27);
			this.label10.Name = Strings.TitleLabelName();
			this.label10.Size = new Size(261, 15);
			this.label10.TabIndex = 6;
			this.label10.Text = Strings.TitleLabelText();
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Font = new Font(Strings.FontFamilyName(), 9f);
			this.label9.Location = new Point(114, 168);
			this.label9.Name = Strings.InstallStateLabelName();
			this.label9.Size = new Size(16, 15);
			this.label9.TabIndex = 5;
			this.label9.Text = Strings.PlaceholderText();
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Font = new Font(Strings.FontFamilyName(), 9f);
			this.label7.Location = new Point(114, 122);
			this.label7.Name = Strings.LocalStateLabelName();
			this.label7.Size = new Size(16, 15);
			this.label7.TabIndex = 4;
			this.label7.Text = Strings.PlaceholderText();
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new Font(Strings.FontFamilyName(), 9f);
			this.label4.Location = new Point(6, 168);
			this.label4.Name = Strings.InstallCaptionName();
			this.label4.Size = new Size(67, 15);
			this.label4.TabIndex = 3;
			this.label4.Text = Strings.InstallCaptionText();
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new Font(Strings.FontFamilyName(), 9f);
			this.label3.Location = new Point(6, 122);
			this.label3.Name = Strings.LocalCaptionName();
			this.label3.Size = new Size(63, 15);
			this.label3.TabIndex = 2;
			this.label3.Text = Strings.LocalCaptionText();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new Font(Strings.FontFamilyName(), 9f);
			this.label1.Location = new Point(6, 55);
			this.label1.Name = Strings.NoticeLabelName();
			this.label1.Size = new Size(225, 15);
			this.label1.TabIndex = 0;
			this.label1.Text = Strings.NoticeLabelText();
			// 
			// button1
			// 
			this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.button1.Font = new Font(Strings.FontFamilyName(), 9f);
			this.button1.Location = new Point(238, 279);
			this.button1.Name = Strings.CloseButtonName();
			this.button1.Size = new Size(75, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = Strings.CloseButtonText();
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.button1_Click);

			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(325, 307);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.groupBox1);
			this.Icon = (Icon)componentResourceManager.GetObject(Strings.IconResourceName());
			this.MinimumSize = new Size(341, 330);
			this.Name = Strings.FormName();
			this.Text = Strings.FormTitle();
			this.FormClosed += new FormClosedEventHandler(this.MainForm_FormClosed);
			this.Shown += new EventHandler(this.MainForm_Shown);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
