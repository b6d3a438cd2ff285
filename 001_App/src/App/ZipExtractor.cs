/*
 * Extracts only the first local entry of a ZIP file into DestinationPath. Extract checks both
 * paths and then calls ReadHeader, IsValidHeader, ParseHeader, ReadCompressedData, Decompress and
 * WriteOutput in that order. Each step reads fields the earlier steps filled in, so the steps
 * cannot be reordered or called on their own. The whole entry is held in memory twice, once
 * compressed and once uncompressed.
 */
namespace App
{
	using System;
	using System.IO;
	using System.IO.Compression;
	using System.Text;
	using Localization;

	public class ZipExtractor
	{
		private string sourcePath;

		private string destinationPath;

		private byte[] header;

		private byte[] compressedData;

		private byte[] uncompressedData;

		private int fileNameLength;

		private int extraFieldLength;

		private long compressedSize;

		private long uncompressedSize;

		private string fileName;

		private int dataOffset;

		/// <summary>
		/// Stored reversed: IsValidHeader compares header[i] with signature[3 - i], so the file
		/// must start with 0x50 0x4b 3 4, the ZIP local file header signature.
		/// </summary>
		private byte[] signature = new byte[]{
			4,
			3,
			0x4b,
			0x50
		};

		public string SourcePath
		{
			get
			{
				return this.sourcePath;
			}
			set
			{
				this.sourcePath = value;
			}
		}

		public string DestinationPath
		{
			get
			{
				return this.destinationPath;
			}
			set
			{
				this.destinationPath = value;
			}
		}

		/// <summary>
		/// Reads at most the first 300 bytes, so a file name that ends past that point makes
		/// ParseHeader throw.
		/// </summary>
		private void ReadHeader()
		{
			FileStream fileStream = File.OpenRead(this.SourcePath);
			long length = fileStream.Length;
			long maxLength = 300L;
			long headerLength = (length >= maxLength) ? maxLength : length;
			this.header = new byte[headerLength];
			fileStream.Read(this.header, 0, this.header.Length);
			fileStream.Close();
		}

		private bool IsValidHeader()
		{
			// 30 bytes is the fixed part of a local header, which ParseHeader reads from.
			if (this.header.Length < 30)
			{
				return false;
			}

			bool valid = true;
			for (int i = 0; i < 4; i++)
			{
				if (this.header[i] != this.signature[3 - i])
				{
					valid = false;
				}
			}

			return valid;
		}

		private void ParseHeader()
		{
			// Reads fixed local-header offsets; for example, a name length of 11 and an extra
			// length of 0 give dataOffset 30 + 11 + 0 = 41.
			this.fileNameLength = BitConverter.ToUInt16(this.header, 26);
			this.extraFieldLength = BitConverter.ToUInt16(this.header, 28);
			this.compressedSize = BitConverter.ToUInt32(this.header, 18);
			this.uncompressedSize = BitConverter.ToUInt32(this.header, 22);
			this.dataOffset = 30 + this.fileNameLength + this.extraFieldLength;
			this.fileName = Encoding.UTF8.GetString(this.header, 30, this.fileNameLength);
			// General-purpose flag bit 3 (value 8) means the local size fields may be zero, so the
			// sizes are taken from the central directory instead.
			if ((BitConverter.ToUInt16(this.header, 6) & 8) != 0)
			{
				// The sizes follow the data here; the entry in the central directory holds them too.
				byte[] file = File.ReadAllBytes(this.SourcePath);
				// Scans backwards, starting from the last place a 22-byte end-of-central-directory
				// record could begin, until its signature is found.
				int end = file.Length - 22;
				while (BitConverter.ToUInt32(file, end) != 0x06054b50)
				{
					end--;
				}

				// Offset 16 of that record gives the start of the central directory; the sizes are
				// read at offsets 20 and 24 of the first central entry, so only that entry is
				// used.
				int entry = BitConverter.ToInt32(file, end + 16);
				this.compressedSize = BitConverter.ToUInt32(file, entry + 20);
				this.uncompressedSize = BitConverter.ToUInt32(file, entry + 24);
			}
		}

		private void ReadCompressedData()
		{
			FileStream fileStream = File.OpenRead(this.SourcePath);
			// Reads compressedSize bytes starting at dataOffset; the buffer is 10 bytes longer,
			// and those extra bytes stay zero.
			this.compressedData = new byte[this.compressedSize + 10L];
			fileStream.Seek(this.dataOffset, SeekOrigin.Begin);
			fileStream.Read(this.compressedData, 0, (int) this.compressedSize);
			fileStream.Close();
		}

		private void Decompress()
		{
			// Compression method at header offset 8: 0 is copied as is, and every other value is
			// handed to DeflateStream.
			if (BitConverter.ToUInt16(this.header, 8) == 0)
			{
				// Stored, not compressed.
				this.uncompressedData = new byte[this.uncompressedSize];
				Buffer.BlockCopy(this.compressedData, 0, this.uncompressedData, 0, this.uncompressedData.Length);
				return;
			}

			MemoryStream memoryStream = new MemoryStream(this.compressedData);
			DeflateStream deflateStream = new DeflateStream(memoryStream, CompressionMode.Decompress);
			this.uncompressedData = new byte[this.uncompressedSize];
			int offset = 0;
			int read = 0;
			byte[] buffer = new byte[250000];
			// Output beyond uncompressedSize makes BlockCopy throw, so the size taken from the
			// header must match the data.
			do
			{
				read = deflateStream.Read(buffer, 0, buffer.Length);
				Buffer.BlockCopy(buffer, 0, this.uncompressedData, offset, read);
				offset += read;
			}
			while (read > 0);
			deflateStream.Close();
			memoryStream.Close();
		}

		private void WriteOutput()
		{
			using (FileStream fileStream = File.Create(this.DestinationPath))
			{
				fileStream.Write(this.uncompressedData, 0, this.uncompressedData.Length);
			}
		}

		/// <summary>
		/// Throws before touching any file if either path is null, empty or white space, and throws
		/// after ReadHeader if the signature check fails.
		/// </summary>
		public void Extract()
		{
			if (string.IsNullOrWhiteSpace(this.SourcePath))
			{
				throw new Exception(Strings.NullPathMessage());
			}

			if (string.IsNullOrWhiteSpace(this.DestinationPath))
			{
				throw new Exception(Strings.NullVersionMessage());
			}

			this.ReadHeader();
			if (!this.IsValidHeader())
			{
				throw new Exception(Strings.InvalidZipMessage());
			}

			this.ParseHeader();
			this.ReadCompressedData();
			this.Decompress();
			this.WriteOutput();
		}
	}
}
