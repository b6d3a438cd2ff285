/*
 * Supplies the program's text through 54 static getters backed by one byte array. The static
 * constructor transforms EncodedBytes in place once. Each getter then returns its slot in
 * CachedStrings or, while that slot is null, calls Decode with its own slot number, byte offset
 * and byte length; Decode turns that span into a string and stores it. The spans lie end to end,
 * each starting where the previous one ends, from 0 up to 976. The same getters provide file
 * names, the download address, command-line values, installer arguments, control names and visible
 * text.
 */
namespace Localization {
	using System.Runtime.InteropServices;
	using System.Text;

	/// <summary>
	/// The class has only static members, so these layout and character-set settings affect no
	/// instance data.
	/// </summary>
	[StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
	internal class Strings {
		/// <summary>
		/// Filled and transformed by the static constructor before any getter reads it; after that,
		/// the shown code only reads it.
		/// </summary>
		internal static byte[] EncodedBytes;
		
		/// <summary>
		/// One slot per getter, indices 0 to 53; null means the slot has not been decoded yet.
		/// </summary>
		internal static string[] CachedStrings;
		
		/// <summary>
		/// startIndex and length count bytes, not characters, because UTF-8 can use several bytes
		/// per character; the result is cached under index so later calls skip decoding.
		/// </summary>
		private static string Decode(int index, int startIndex, int length)	{
			string result = Encoding.UTF8.GetString(EncodedBytes, startIndex, length);
			CachedStrings[index] = result;
			return result;
		}

		public static string InstallFolderName() {
			// Slot 0 covers bytes 0 to 13.
			return Strings.CachedStrings[0] ?? Strings.Decode(0, 0, 14);
		}
	
		public static string MainExecutableName() {
			// Starts at 14, where slot 0's 14 bytes end; every later getter follows the same rule,
			// so start plus length gives the next start, for example 34 + 14 = 48 for slot 3.
			return Strings.CachedStrings[1] ?? Strings.Decode(1, 14, 20);
		}
		
		public static string StatusChecking() {
			return Strings.CachedStrings[2] ?? Strings.Decode(2, 34, 14);
		}
		
		public static string RemoteVersionUrl() {
			// MainForm.Download passes this to WebRequest.Create, so these 64 bytes must form an
			// address that WebRequest accepts.
			return Strings.CachedStrings[3] ?? Strings.Decode(3, 48, 64);
		}
		
		public static string PackageFileName() {
			// Appended to the download folder both as the file Download writes and as
			// ZipExtractor.SourcePath, so both refer to the same file.
			return Strings.CachedStrings[4] ?? Strings.Decode(4, 112, 26);
		}

		public static string DownloadFailedMessage() {
			return Strings.CachedStrings[5] ?? Strings.Decode(5, 138, 40);
		}

		public static string StatusDone() {
			// Used both as status text and as the value MainForm compares button1.Text with on
			// close, so changing it changes both.
			return Strings.CachedStrings[6] ?? Strings.Decode(6, 178, 2);
		}

		public static string BackupFileName() {
			// This and PendingFileName are the two names that Cleanup and MainForm_Shown rename
			// between in the application folder.
			return Strings.CachedStrings[7] ?? Strings.Decode(7, 180, 16);
		}

		public static string PendingFileName() {
			return Strings.CachedStrings[8] ?? Strings.Decode(8, 196, 13);
		}
		
		public static string InstallerFileName() {
			// Names the extracted output, which MainForm then runs and, after a zero exit code,
			// deletes.
			return Strings.CachedStrings[9] ?? Strings.Decode(9, 209, 26);
		}
		
		public static string ExitCodeMessageFormat() {
			// Formatted with string.Format, with the installer's exit code as its only argument.
			return Strings.CachedStrings[10] ?? Strings.Decode(10, 235, 30);
		}
		
		public static string VersionMismatchMessage() {
			return Strings.CachedStrings[11] ?? Strings.Decode(11, 265, 24);
		}
		
		public static string UpdateFailedMessage() {
			return Strings.CachedStrings[12] ?? Strings.Decode(12, 289, 44);
		}
		
		public static string InstallerArguments() {
			// Passed unchanged as the installer's command-line arguments.
			return Strings.CachedStrings[13] ?? Strings.Decode(13, 333, 77);
		}
		
		public static string TitleText() {
			// One of the three texts SetDefaultText writes back after clearing all labels;
			// NoticeText and InstalledVersionLabelText are the other two.
			return Strings.CachedStrings[14] ?? Strings.Decode(14, 410, 42);
		}
		
		public static string NoticeText() {
			return Strings.CachedStrings[15] ?? Strings.Decode(15, 452, 28);
		}
		
		public static string InstalledVersionLabelText() {
			return Strings.CachedStrings[16] ?? Strings.Decode(16, 480, 43);
		}
		
		public static string SilentModeArgument() {
			// This one and the next two, matched exactly against every command-line argument, make
			// CheckArgument throw with ArgumentErrorMessage.
			return Strings.CachedStrings[17] ?? Strings.Decode(17, 523, 6);
		}

		public static string DebugArgument() {
			return Strings.CachedStrings[18] ?? Strings.Decode(18, 529, 6);
		}
		
		public static string UnattendedArgument() {
			return Strings.CachedStrings[19] ?? Strings.Decode(19, 535, 6);
		}

		public static string ArgumentErrorMessage() {
			return Strings.CachedStrings[20] ?? Strings.Decode(20, 541, 23);
		}

		public static string SilentModeValue() {
			// Compared with argument 1 only after ToUpper has been applied to that argument.
			return Strings.CachedStrings[21] ?? Strings.Decode(21, 564, 6);
		}

		public static string FontFamilyName() {
			// Font family for the group box and most labels, always at 9 points.
			return Strings.CachedStrings[22] ?? Strings.Decode(22, 570, 5);
		}

		public static string InfoGroupName() {
			return Strings.CachedStrings[23] ?? Strings.Decode(23, 575, 9);
		}

		public static string InfoGroupTitle() {
			return Strings.CachedStrings[24] ?? Strings.Decode(24, 584, 6);
		}

		public static string DownloadValueName() {
			return Strings.CachedStrings[25] ?? Strings.Decode(25, 590, 10);
		}

		public static string PlaceholderText() {
			// Initial text of the value labels, which status strings later replace or
			// SetDefaultText clears.
			return Strings.CachedStrings[26] ?? Strings.Decode(26, 600, 3);
		}

		public static string DownloadCaptionName() {
			return Strings.CachedStrings[27] ?? Strings.Decode(27, 603, 6);
		}

		public static string DownloadCaptionText() {
			return Strings.CachedStrings[28] ?? Strings.Decode(28, 609, 5);
		}

		public static string CurrentVersionValueName() {
			return Strings.CachedStrings[29] ?? Strings.Decode(29, 614, 15);
		}

		public static string InstalledVersionValueName() {
			return Strings.CachedStrings[30] ?? Strings.Decode(30, 629, 19);
		}

		public static string CurrentVersionCaptionName() {
			return Strings.CachedStrings[31] ?? Strings.Decode(31, 648, 6);
		}

		public static string CurrentVersionCaptionText() {
			return Strings.CachedStrings[32] ?? Strings.Decode(32, 654, 11);
		}

		public static string InstalledVersionCaptionName() {
			return Strings.CachedStrings[33] ?? Strings.Decode(33, 665, 11);
		}

		public static string InstalledVersionCaptionText() {
			return Strings.CachedStrings[34] ?? Strings.Decode(34, 676, 15);
		}

		public static string ResultLabelName() {
			// Control names such as this one only set the Name property and are never shown on
			// screen.
			return Strings.CachedStrings[35] ?? Strings.Decode(35, 691, 13);
		}

		public static string TitleLabelName() {
			return Strings.CachedStrings[36] ?? Strings.Decode(36, 704, 11);
		}

		public static string TitleLabelText() {
			return Strings.CachedStrings[37] ?? Strings.Decode(37, 715, 45);
		}

		public static string InstallStateLabelName() {
			return Strings.CachedStrings[38] ?? Strings.Decode(38, 760, 17);
		}

		public static string LocalStateLabelName() {
			return Strings.CachedStrings[39] ?? Strings.Decode(39, 777, 13);
		}

		public static string InstallCaptionName() {
			return Strings.CachedStrings[40] ?? Strings.Decode(40, 790, 6);
		}

		public static string InstallCaptionText() {
			return Strings.CachedStrings[41] ?? Strings.Decode(41, 796, 12);
		}

		public static string LocalCaptionName() {
			return Strings.CachedStrings[42] ?? Strings.Decode(42, 808, 6);
		}

		public static string LocalCaptionText() {
			return Strings.CachedStrings[43] ?? Strings.Decode(43, 814, 8);
		}

		public static string NoticeLabelName() {
			return Strings.CachedStrings[44] ?? Strings.Decode(44, 822, 11);
		}

		public static string NoticeLabelText() {
			return Strings.CachedStrings[45] ?? Strings.Decode(45, 833, 40);
		}

		public static string CloseButtonName() {
			return Strings.CachedStrings[46] ?? Strings.Decode(46, 873, 10);
		}

		public static string CloseButtonText() {
			return Strings.CachedStrings[47] ?? Strings.Decode(47, 883, 6);
		}

		public static string IconResourceName() {
			// Key passed to the form's ComponentResourceManager to load the window icon.
			return Strings.CachedStrings[48] ?? Strings.Decode(48, 889, 10);
		}

		public static string FormName() {
			return Strings.CachedStrings[49] ?? Strings.Decode(49, 899, 5);
		}

		public static string FormTitle() {
			return Strings.CachedStrings[50] ?? Strings.Decode(50, 904, 10);
		}

		public static string NullPathMessage() {
			// Slots 51 to 53 hold the messages ZipExtractor.Extract throws for an empty source
			// path, an empty destination path and a bad header.
			return Strings.CachedStrings[51] ?? Strings.Decode(51, 914, 20);
		}

		public static string NullVersionMessage() {
			return Strings.CachedStrings[52] ?? Strings.Decode(52, 934, 25);
		}

		public static string InvalidZipMessage() {
			// The last span covers bytes 959 to 975, so decoding needs at least 976 bytes in
			// EncodedBytes.
			return Strings.CachedStrings[53] ?? Strings.Decode(53, 959, 17);
		}
		
		/// <summary>
		/// Runs once, before the first access to any static member, so every getter sees the
		/// transformed bytes; a second pass would undo the change, because XOR with the same values
		/// reverses itself.
		/// </summary>
		static Strings() {
			// Sized to match the 54 getters, slots 0 to 53.
			Strings.CachedStrings = new string[54];
			Strings.EncodedBytes = new byte[]{
			237, 239, 252, 137, 231, 251, 140, 238, 205, 205, 211, 212, 202, 211, 227, 225, 238, 236, 208, 220, 204,
			218, 233, 206, 215, 215, 224, 221, 195, 196, 154, 208, 242, 238, 248, 229, 235, 238, 255, 232, 162, 244, 225,
			232, 242, 169, 170, 171, 242, 239, 236, 233, 164, 176, 179, 234, 229, 228, 190, 242, 228, 248, 247, 250, 142,
			130, 132, 140, 140, 150, 152, 136, 145, 205, 131, 142, 139, 200, 180, 151, 149, 156, 138, 152, 147, 146, 211,
			142, 151, 135, 133, 129, 177, 179, 160, 162, 162, 174, 186, 172, 155, 188, 169, 169, 146, 175, 181, 178, 232,
			189, 173, 181, 134, 168, 189, 173, 171, 175, 155, 153, 134, 132, 184, 180, 164, 178, 129, 166, 79, 79, 120,
			69, 91, 92, 2, 87, 75, 83, 100, 78, 81, 73, 72, 74, 91, 95, 24, 95, 95, 86, 80, 88, 86, 29, 16, 127, 89, 23, 125,
			91, 126, 110, 122, 103, 107, 123, 44, 110, 109, 109, 110, 100, 101, 115, 109, 106, 116, 53, 87, 114, 89, 91,
			72, 72, 98, 119, 113, 101, 115, 88, 120, 113, 68, 14, 16, 12, 41, 43, 56, 56, 18, 7, 1, 21, 3, 73, 1, 29, 31, 39,
			11, 28, 10, 10, 12, 58, 54, 39, 39, 25, 19, 5, 17, 32, 57, 46, 44, 25, 34, 58, 63, 99, 39, 59, 37, 8, 40, 52, 48,
			36, 54, 55, 57, 45, 55, 48, 50, 125, 52, 50, 57, 61, 51, 51, 122, 117, 233, 196, 204, 204, 142, 212, 156, 208, 140,
			234, 206, 210, 210, 198, 200, 201, 219, 207, 209, 214, 208, 159, 207, 200, 209, 208, 213, 194, 197, 209, 193, 217,
			164, 194, 230, 250, 250, 238, 224, 225, 227, 247, 233, 238, 232, 167, 226, 228, 243, 247, 253, 253, 176, 191,
			202, 248, 224, 224, 249, 254, 248, 183, 240, 252, 142, 203, 134, 134, 154, 207, 143, 133, 131, 141, 135, 132,
			200, 200, 178, 160, 168, 162, 171, 176, 178, 186, 178, 169, 210, 220, 179, 189, 185, 164, 177, 180, 154, 155,
			132, 128, 141, 142, 152, 132, 141, 141, 147, 225, 233, 129, 139, 151, 153, 158, 155, 149, 145, 140, 153, 156,
			130, 131, 156, 152, 149, 150, 128, 156, 101, 101, 123, 9, 1, 97, 99, 127, 103, 112, 116, 96, 116, 115, 101, 117,
			106, 119, 113, 122, 127, 107, 117, 114, 124, 96, 119, 117, 98, 23, 125, 88, 122, 100, 122, 125, 46, 102, 127,
			45, 114, 98, 114, 117, 38, 104, 98, 37, 93, 95, 76, 57, 73, 119, 121, 111, 119, 51, 69, 98, 115, 115, 52, 69, 6,
			30, 27, 71, 39, 27, 76, 14, 3, 13, 14, 14, 18, 71, 6, 0, 90, 9, 13, 23, 94, 12, 8, 28, 28, 23, 17, 29, 25, 25, 17,
			91, 26, 39, 45, 40, 61, 42, 108, 40, 58, 38, 35, 52, 50, 34, 100, 2, 30, 15, 120, 14, 54, 58, 46, 56, 114, 6, 35,
			52, 50, 119, 4, 57, 223, 216, 136, 192, 192, 220, 216, 200, 195, 199, 142, 142, 227, 245, 246, 234, 232, 148,
			253, 203, 204, 208, 206, 146, 215, 193, 194, 222, 196, 242, 204, 214, 239, 251, 252, 224, 225, 225, 172, 236,
			241, 163, 242, 228, 247, 242, 225, 246, 238, 254, 252, 183, 177, 204, 200, 220, 192, 199, 209, 227, 255, 246,
			248, 242, 152, 132, 157, 153, 172, 128, 148, 220, 183, 147, 132, 128, 146, 130, 136, 132, 152, 158, 148, 172,
			144, 133, 149, 141, 210, 211, 208, 157, 151, 149, 145, 153, 253, 158, 166, 179, 167, 191, 160, 172, 160, 166,
			172, 151, 163, 181, 183, 172, 181, 181, 150, 188, 171, 179, 189, 191, 183, 191, 134, 180, 164, 164, 189, 186,
			68, 106, 67, 93, 91, 74, 64, 65, 78, 66, 66, 68, 74, 17, 106, 64, 77, 27, 78, 92, 76, 76, 85, 82, 92, 95, 81, 83,
			83, 91, 110, 80, 99, 103, 109, 58, 77, 122, 126, 127, 103, 109, 116, 33, 112, 98, 118, 118, 115, 116, 118, 117,
			127, 125, 121, 113, 87, 97, 119, 116, 116, 121, 125, 102, 6, 10, 10, 12, 2, 53, 9, 4, 14, 6, 81, 32, 70, 9, 1, 18,
			90, 13, 29, 11, 13, 22, 19, 19, 82, 28, 22, 81, 49, 51, 32, 85, 29, 35, 45, 59, 43, 111, 57, 62, 39, 39, 96, 40,
			53, 103, 37, 51, 59, 50, 52, 56, 60, 51, 57, 115, 62, 50, 50, 52, 58, 30, 58, 38, 222, 202, 196, 197, 207, 219,
			197, 194, 204, 207, 193, 195, 195, 203, 224, 202, 205, 213, 212, 214, 223, 219, 208, 220, 208, 214, 220, 133,
			255, 217, 199, 193, 235, 231, 228, 232, 250, 230, 227, 227, 238, 226, 226, 228, 234, 180, 192, 234, 237, 245,
			244, 246, 255, 251, 240, 252, 240, 246, 252, 203, 243, 254, 248, 240, 216, 172, 172, 189, 206, 186, 156, 137,
			131, 151, 133, 193, 145, 142, 136, 137, 218, 159, 151, 142, 144, 147, 147, 156, 150, 211, 145, 159, 146, 215,
			157, 155, 185, 191, 169, 165, 162, 239, 165, 185, 236, 161, 181, 181, 178, 168, 170, 128, 180, 191, 189, 154,
			191, 177, 191, 184, 190, 247, 164, 185, 191, 164, 250, 156, 73, 68, 70, 111, 65, 93, 65, 28, 101, 103, 116, 1,
			115, 87, 64, 68, 78, 94, 119, 75, 87, 88, 85, 83, 18, 117, 89, 93, 83, 23, 90, 90, 126, 43, 123, 108, 122, 33, 72,
			104, 113, 119, 105, 111, 103, 115, 109, 106, 116, 59, 94, 112, 114, 122, 60, 115, 125, 103, 48, 98, 115, 99, 58,
			93, 15, 10, 12, 12, 28, 79, 2, 2, 22, 67, 6, 14, 19, 9, 0, 75};
			
			// Each byte is XORed with its own index and with 170, and the int result is cast back
			// to byte, so only the low 8 bits of the index matter. For example, at index 300
			// (0x12C) the low byte is 44, and 44 XOR 170 = 134, so that byte is XORed with 134.
			for (int i=0; i< Strings.EncodedBytes.Length; i++) {
			  Strings.EncodedBytes[i] = (byte) (Strings.EncodedBytes[i]^i^170);
			}
		}
	}
}
