namespace App
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Entry point. Also holds the settings that MainForm.Initialize loads and the log it opens,
	/// so the other classes reach both without a reference to the form.
	/// </summary>
	internal static class Program
	{
		private static Settings settings;

		private static LogWriter log;

		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}

		public static Settings GetSettings()
		{
			return settings;
		}

		public static void SetSettings(Settings value)
		{
			settings = value;
		}

		public static LogWriter GetLog()
		{
			return log;
		}

		public static void SetLog(LogWriter value)
		{
			log = value;
		}
	}
}
