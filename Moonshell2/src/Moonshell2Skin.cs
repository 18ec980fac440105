/*
 * Holds a fixed set of skin entries in memory and converts them between a compressed package, two
 * 15-bit image encodings (B15 and TGF) and ordinary bitmaps. Init must name every slot first,
 * because loading, importing, lookup and saving all match slots by case-insensitive filename.
 * LoadFromFile inflates each package entry into the matching slot's Data stream. GetImage decodes
 * a slot by its extension, and Import encodes an image, or copies an INI file, back into a slot
 * through WriteB15 or WriteTGF. Save stages every filled slot as PNG, BMP or raw INI, runs an
 * external packer and moves its output over the target file.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.IO;
using System.IO.Compression;
using System.Drawing;
using ComponentAce.Compression.Libs.zlib;
using System.Diagnostics;
using System.Collections.Generic;

namespace Moonshell2
{
	public class Moonshell2Skin
	{
		/// <summary>
		/// Fixed at 137 slots; GetImage(string) and Save treat a slot whose Data is null as absent.
		/// </summary>
		public SkinItem[] Items = new SkinItem[137];
		/// <summary>
		/// One entry: the extension of Filename decides how Data is decoded, and LoadFromFile fills
		/// Width and Height from the first two 16-bit values of the inflated data.
		/// </summary>
		public struct SkinItem
		{
			public string Filename;
			public MemoryStream Data;
			public int Width;
			public int Height;
		}

		/// <summary>
		/// Shared by DecompressBlock and CompressBlock, which set it up again on each call, so the
		/// two must not run at the same time.
		/// </summary>
		private ZStream zstream = new ZStream();

		public Moonshell2Skin()
		{
		}

		/// <summary>
		/// Reads one length byte, that many bytes each widened to a char, then a byte that must be
		/// zero or InvalidDataException is thrown. Example: bytes 03 41 42 43 00 give "ABC".
		/// </summary>
		private string ReadString(BinaryReader br)
		{
			byte Length = br.ReadByte();
			string Result = "";
			for(int i = 0; i < Length; i++)
			{
				Result += (char)br.ReadByte();
			}
			byte Zero = br.ReadByte();
			if(Zero != 0)
			{
				throw new InvalidDataException("There has been an error reading the skin.");
			}
			return Result;
		}

		/// <summary>
		/// Collects bytes up to a carriage return, then drops that byte and the one after it (the
		/// LF that WriteString puts after CR). At end of stream it stops and returns what it has.
		/// </summary>
		private string ReadString(BinaryReader br, bool TextFormat)
		{
			string Result = "";
			while(br.BaseStream.Position < br.BaseStream.Length)
			{
				char c = (char)br.ReadByte();
				if(c == '\r')
				{
					br.ReadByte();
					break;
				}
				Result += c;
			}
			return Result;
		}

		/// <summary>
		/// Names the first TItems.Count slots in order; more than 137 names throws
		/// IndexOutOfRangeException. A slot left unnamed makes the name-matching loops elsewhere
		/// throw NullReferenceException when they call ToUpper on it.
		/// </summary>
		public void Init(List<string> TItems)
		{
			for(int i = 0; i < TItems.Count; i++)
			{
				Items[i].Filename = TItems[i];
			}
		}

		/// <summary>
		/// Returns the text after the last dot, so "bg.b15" gives "b15" and "a." gives an empty
		/// string. A name with no dot comes back whole.
		/// </summary>
		public static string GetExtension(string Filename)
		{
			for(int i = Filename.Length - 1; i >= 0; i--)
			{
				if(Filename[i] == '.')
				{
					return Filename.Substring(i + 1, Filename.Length - i - 1);
				}
			}
			return Filename;
		}

		/// <summary>
		/// Takes base-16 digits from the low end, prepending each one, then pads on the left with
		/// zeros up to Length; a longer result is not cut. Example: 200 % 16 = 8, and what is left,
		/// 12, gives C, so IntToHex(200, 2) is "C8". Zero or a negative n gives only padding, such
		/// as "00".
		/// </summary>
		public string IntToHex(int n, int Length)
		{
			string Result = "";
			while(n > 0)
			{
				int Remain = n % 16;
				n -= Remain;
				n /= 16;
				switch(Remain)
				{
					case 0: Result = "0" + Result; break;
					case 1: Result = "1" + Result; break;
					case 2: Result = "2" + Result; break;
					case 3: Result = "3" + Result; break;
					case 4: Result = "4" + Result; break;
					case 5: Result = "5" + Result; break;
					case 6: Result = "6" + Result; break;
					case 7: Result = "7" + Result; break;
					case 8: Result = "8" + Result; break;
					case 9: Result = "9" + Result; break;
					case 10: Result = "A" + Result; break;
					case 11: Result = "B" + Result; break;
					case 12: Result = "C" + Result; break;
					case 13: Result = "D" + Result; break;
					case 14: Result = "E" + Result; break;
					case 15: Result = "F" + Result; break;
				}
			}
			while(Result.Length < Length)
			{
				Result = "0" + Result;
			}
			return Result;
		}

		/// <summary>
		/// Six hex digits in red, green, blue order, for example (255, 0, 16) gives "FF0010"; alpha
		/// is dropped.
		/// </summary>
		public string ColorToString(Color Color)
		{
			return IntToHex(Color.R, 2) + IntToHex(Color.G, 2) + IntToHex(Color.B, 2);
		}

		/// <summary>
		/// Layout: 16-bit width, 16-bit height, four skipped bytes, then width*height 16-bit pixels
		/// row by row. Each row starts at y * Stride because 24-bit rows are padded to a multiple
		/// of four bytes.
		/// </summary>
		public Image LoadB15(MemoryStream Stream)
		{
			Stream.Position = 0;
			BinaryReader br = new BinaryReader(Stream);
			int w = br.ReadInt16();
			int h = br.ReadInt16();
			br.ReadInt32();
			Bitmap Result = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			System.Drawing.Imaging.BitmapData Data = Result.LockBits(new Rectangle(0, 0, w, h), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			int Pos = 0;
			for(int y = 0; y < h; y++)
			{
				Pos = y * Data.Stride;
				for(int x = 0; x < w; x++)
				{
					// Bit 15 of each pixel must be set. Once it is removed, bits 10-14 hold blue,
					// bits 5-9 green and bits 0-4 red, and each is multiplied by 8. Example:
					// 0xFFFF becomes 0x7FFF, giving 31 for every channel, written as 248.
					uint c = br.ReadUInt16();
					c -= 32768;
					byte B = (byte)(c >> 10);
					c -= ((uint)B << 10);
					byte G = (byte)(c >> 5);
					c -= ((uint)G << 5);
					byte R = (byte)c;
					B *= 8;
					G *= 8;
					R *= 8;
					// Format24bppRgb keeps the bytes in blue, green, red order in memory, so blue
					// is written first.
					Marshal.WriteByte(Data.Scan0, Pos++, B);
					Marshal.WriteByte(Data.Scan0, Pos++, G);
					Marshal.WriteByte(Data.Scan0, Pos++, R);
				}
			}
			Result.UnlockBits(Data);
			return Result;
		}

		/// <summary>
		/// Builds one assignment line per slot from its name, width and height, then copies the
		/// text to the Windows Forms clipboard, which needs an STA thread.
		/// </summary>
		public void ExportToCode()
		{
			string Result = "";
			for(int i = 0; i < Items.Length; i++)
			{
				Result += "\t\tFileList[" + i + "] = new TreeFile(\"" + Items[i].Filename + "\", FindNode(\"" + Items[i].Filename + "\"), " + Items[i].Width + ", " + Items[i].Height + ");\n";
			}
			System.Windows.Forms.Clipboard.SetText(Result);
		}

		/// <summary>
		/// Layout: 16-bit width and height, then runs until the end of the stream, each made of a
		/// code byte and a count byte. Pixels are written without a stride because 32-bit rows
		/// carry no padding.
		/// </summary>
		public Image LoadTGF(MemoryStream Stream)
		{
			Stream.Position = 0;
			BinaryReader br = new BinaryReader(Stream);
			int w = br.ReadInt16();
			int h = br.ReadInt16();
			Bitmap Result = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			System.Drawing.Imaging.BitmapData Data = Result.LockBits(new Rectangle(0, 0, w, h), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			int Pos = 0;
			while(Stream.Position < Stream.Length)
			{
				// Code k gives alpha (31 - k) * 8, so code 0 gives 248 and code 31 gives 0. A run
				// with alpha above zero carries count colours packed as in LoadB15. A code-31 run
				// carries no colour data and becomes transparent black. The two zero pad bytes
				// that WriteTGF may append decode as an empty run (alpha 248, count 0).
				byte a = (byte)((31 - br.ReadByte()) * 8);
				byte Count = br.ReadByte();
				if(a > 0)
				{
					for(int i = 0; i < Count; i++)
					{
						uint c = br.ReadUInt16();
						c -= 32768;
						byte B = (byte)(c >> 10);
						c -= ((uint)B << 10);
						byte G = (byte)(c >> 5);
						c -= ((uint)G << 5);
						byte R = (byte)c;
						B *= 8;
						G *= 8;
						R *= 8;
						Marshal.WriteByte(Data.Scan0, Pos++, B);
						Marshal.WriteByte(Data.Scan0, Pos++, G);
						Marshal.WriteByte(Data.Scan0, Pos++, R);
						Marshal.WriteByte(Data.Scan0, Pos++, a);
					}
				}
				else
				{
					for(int i = 0; i < Count; i++)
					{
						Marshal.WriteByte(Data.Scan0, Pos++, (byte)0);
						Marshal.WriteByte(Data.Scan0, Pos++, (byte)0);
						Marshal.WriteByte(Data.Scan0, Pos++, (byte)0);
						Marshal.WriteByte(Data.Scan0, Pos++, (byte)0);
					}
				}
			}
			Result.UnlockBits(Data);
			return Result;
		}

		/// <summary>
		/// The inverse of LoadTGF. LockBits converts the image to 32-bit ARGB, so Pos walks the
		/// pixels in a straight line four bytes at a time and steps back over each run when that
		/// run is written.
		/// </summary>
		public void WriteTGF(Image Image, int Index, string Filename)
		{
			Bitmap Bitmap = (Bitmap)Image;
			MemoryStream Stream = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(Stream);
			bw.Write((short)Image.Width);
			bw.Write((short)Image.Height);
			System.Drawing.Imaging.BitmapData Data = Bitmap.LockBits(new Rectangle(0, 0, Image.Width, Image.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			int Pos = 0;
			// CurrentAlpha is the code of the open run, Count is its length, and SamePixels counts
			// pixels since the last row boundary.
			byte CurrentAlpha = 0;
			int Count = 0;
			int SamePixels = 0;
			for(int y = 0; y < Image.Height; y++)
			{
				for(int x = 0; x < Image.Width; x++)
				{
					// Alpha maps to code 31 - alpha/8, so 255 gives 0, 100 gives 19, and anything
					// below 8 gives 31, which LoadTGF treats as transparent.
					byte Alpha = Marshal.ReadByte(Data.Scan0, Pos + 3);
					Pos += 4;
					Alpha = (byte)(31 - (Alpha / 8));
					// A run closes when the code changes, when a full row of pixels has passed (so
					// no run crosses rows), or at 255 pixels so the count fits in one byte. The
					// current pixel is not part of the closed run; it opens the next run with
					// Count = 1. The first pixel never closes a run because Count is still 0.
					if(Alpha != CurrentAlpha && Count > 0 || SamePixels == Image.Width || Count >= 255)
					{
						if(SamePixels == Image.Width)
						{
							SamePixels = 0;
						}
						// Pos already points past the current pixel, so stepping back Count + 1
						// pixels reaches the run's first pixel. Example: a run of 3 with Pos at 16
						// after the fourth pixel gives 16 - 12 - 4 = 0.
						if(Count > 0)
						{
							Pos -= Count * 4;
						}
						bw.Write(CurrentAlpha);
						bw.Write((byte)Count);
						Pos -= 4;
						// Only runs with a code below 31 store colours, matching LoadTGF. A
						// transparent run just moves Pos past its pixels.
						if(CurrentAlpha < 31)
						{
							for(int i = 0; i < Count; i++)
							{
								byte B = (byte)(Marshal.ReadByte(Data.Scan0, Pos++) / 8);
								byte G = (byte)(Marshal.ReadByte(Data.Scan0, Pos++) / 8);
								byte R = (byte)(Marshal.ReadByte(Data.Scan0, Pos++) / 8);
								byte A = Marshal.ReadByte(Data.Scan0, Pos++);
								uint c = ((uint)B << 10) | ((uint)G << 5) | R;
								c += 32768;
								bw.Write((ushort)c);
							}
						}
						else
						{
							Pos += 4 * Count;
						}
						// Steps over the current pixel again, so Pos is back where the loop
						// expects it.
						Pos += 4;
						Count = 1;
					}
					else
					{
						Count++;
					}
					SamePixels++;
					CurrentAlpha = Alpha;
				}
			}
			// Writes the last open run. Pos is at the end of the pixels here, so stepping back
			// Count pixels reaches its start.
			bw.Write(CurrentAlpha);
			bw.Write((byte)Count);
			Pos -= Count * 4;
			if(CurrentAlpha < 31)
			{
				for(int i = 0; i < Count; i++)
				{
					byte B = (byte)(Marshal.ReadByte(Data.Scan0, Pos++) / 8);
					byte G = (byte)(Marshal.ReadByte(Data.Scan0, Pos++) / 8);
					byte R = (byte)(Marshal.ReadByte(Data.Scan0, Pos++) / 8);
					byte A = Marshal.ReadByte(Data.Scan0, Pos++);
					uint c = ((uint)B << 10) | ((uint)G << 5) | R;
					c += 32768;
					bw.Write((ushort)c);
				}
			}
			// Every write has an even size, so one 16-bit zero is enough to reach a multiple of
			// four. Example: a 4-byte header plus one run of two coloured pixels is 4 + 2 + 4 = 10
			// bytes, which is padded to 12.
			if(Stream.Length % 4 != 0)
			{
				bw.Write((ushort)0);
			}
			Bitmap.UnlockBits(Data);
			Items[Index].Data = Stream;
		}

		/// <summary>
		/// Each pixel's alpha byte is read and dropped; colours are packed the same way as in
		/// WriteTGF.
		/// </summary>
		public void WriteB15(Image Image, int Index)
		{
			Bitmap Bitmap = (Bitmap)Image;
			MemoryStream Stream = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(Stream);
			bw.Write((short)Image.Width);
			bw.Write((short)Image.Height);
			// Four zero bytes fill the field that LoadB15 skips.
			bw.Write(0);
			System.Drawing.Imaging.BitmapData Data = Bitmap.LockBits(new Rectangle(0, 0, Image.Width, Image.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			int Pos = 0;
			for(int y = 0; y < Image.Height; y++)
			{
				for(int x = 0; x < Image.Width; x++)
				{
					byte B = (byte)(Marshal.ReadByte(Data.Scan0, Pos++) / 8);
					byte G = (byte)(Marshal.ReadByte(Data.Scan0, Pos++) / 8);
					byte R = (byte)(Marshal.ReadByte(Data.Scan0, Pos++) / 8);
					byte A = Marshal.ReadByte(Data.Scan0, Pos++);
					uint c = ((uint)B << 10) | ((uint)G << 5) | R;
					c += 32768;
					bw.Write((ushort)c);
				}
			}
			Bitmap.UnlockBits(Data);
			Items[Index].Data = Stream;
		}

		/// <summary>
		/// COLORTBL.INI is copied byte for byte, and its stream is left positioned at the end. Any
		/// other slot is encoded from the image file according to the slot's extension. A slot with
		/// an unknown extension keeps its old Data.
		/// </summary>
		public void Import(int Index, string Filename)
		{
			if(Items[Index].Filename.ToUpper() == "COLORTBL.INI")
			{
				FileStream fs = new FileStream(Filename, FileMode.Open);
				byte[] Buffer = new byte[fs.Length];
				fs.Read(Buffer, 0, Buffer.Length);
				fs.Close();
				fs.Dispose();
				Items[Index].Data = new MemoryStream();
				Items[Index].Data.Write(Buffer, 0, Buffer.Length);
			}
			else
			{
				Image Image = Image.FromFile(Filename);
				if(GetExtension(Items[Index].Filename).ToUpper() == "TGF")
				{
					WriteTGF(Image, Index, Items[Index].Filename);
				}
				else if(GetExtension(Items[Index].Filename).ToUpper() == "B15")
				{
					WriteB15(Image, Index);
				}
				Image.Dispose();
			}
		}

		/// <summary>
		/// Compares Filename plus .tgf, .b15 or .ini with the slot names, ignoring case, and acts
		/// on the first slot that matches; with no match nothing changes. The INI case ignores
		/// Image and reads Filename + ".ini" from disk.
		/// </summary>
		public void Import(string Filename, Image Image)
		{
			for(int i = 0; i < Items.Length; i++)
			{
				if((Filename + ".tgf").ToUpper() == Items[i].Filename.ToUpper())
				{
					WriteTGF(Image, i, Items[i].Filename);
					return;
				}
				else if((Filename + ".b15").ToUpper() == Items[i].Filename.ToUpper())
				{
					WriteB15(Image, i);
					return;
				}
				else if((Filename + ".ini").ToUpper() == Items[i].Filename.ToUpper())
				{
					FileStream fs = new FileStream(Filename + ".ini", FileMode.Open);
					byte[] Buffer = new byte[fs.Length];
					fs.Read(Buffer, 0, Buffer.Length);
					fs.Close();
					fs.Dispose();
					Items[i].Data = new MemoryStream();
					Items[i].Data.Write(Buffer, 0, Buffer.Length);
					return;
				}
			}
		}

		/// <summary>
		/// Chooses the decoder from the extension and returns null for any other extension. The
		/// slot's Data must be set, because only the name-based overload checks it.
		/// </summary>
		public Image GetImage(int Index)
		{
			string Extension = GetExtension(Items[Index].Filename).ToUpper();
			if(Extension == "B15")
			{
				return LoadB15(Items[Index].Data);
			}
			else if(Extension == "TGF")
			{
				return LoadTGF(Items[Index].Data);
			}
			else return null;
		}

		/// <summary>
		/// Keeps the text before the last dot, so "a.b.tgf" gives "a.b"; a name with no dot is
		/// returned whole.
		/// </summary>
		public static string RemoveExtension(string Filename)
		{
			for(int i = Filename.Length - 1; i >= 0; i--)
			{
				if(Filename[i] == '.')
				{
					return Filename.Substring(0, i);
				}
			}
			return Filename;
		}

		/// <summary>
		/// Matches the name without its extension, ignoring case, so "back" finds "BACK.B15". A
		/// matched slot with no data yields a blank 1x1 bitmap, and an unmatched name yields null.
		/// </summary>
		public Image GetImage(string Filename)
		{
			for(int i = 0; i < Items.Length; i++)
			{
				if(RemoveExtension(Items[i].Filename).ToUpper() == Filename.ToUpper())
				{
					if(Items[i].Data == null)
					{
						return new Bitmap(1, 1);
					}
					return GetImage(i);
				}
			}
			return null;
		}

		/// <summary>
		/// In binary form it writes a length byte, the characters and a zero byte, which the first
		/// ReadString reads back; in text form it writes the characters followed by CR LF.
		/// Characters pass through the writer's encoding, so the length byte is right only when
		/// every character is one byte and there are fewer than 256 of them.
		/// </summary>
		public void WriteString(BinaryWriter bw, string Str, bool TextFormat)
		{
			if(!TextFormat)
			{
				bw.Write((byte)Str.Length);
			}
			for(int i = 0; i < Str.Length; i++)
			{
				bw.Write(Str[i]);
			}

			if(!TextFormat)
			{
				bw.Write((byte)0);
			}
			else
			{
				bw.Write((byte)13);
				bw.Write((byte)10);
			}
		}

		/// <summary>
		/// Window bits -15 selects raw deflate with no zlib header or checksum. The data is
		/// inflated in one call into a buffer of exactly OutSize bytes, which is returned whole
		/// even when fewer bytes were produced.
		/// </summary>
		public byte[] DecompressBlock(byte[] b, int OutSize, int Size)
		{
			byte[] OutBuffer = new byte[OutSize];
			if(zstream.istate == null) zstream.istate = new ComponentAce.Compression.Libs.zlib.Inflate();
			zstream.inflateInit(-15);
			zstream.next_in_index = 0;
			zstream.next_out_index = 0;
			zstream.next_out = OutBuffer;
			zstream.avail_out = OutSize;
			zstream.avail_in = Size;
			zstream.next_in = b;
			zstream.inflate(zlibConst.Z_FULL_FLUSH);
			return OutBuffer;
		}

		/// <summary>
		/// Deflates Size bytes at the fastest level into a buffer of twice Size and returns only
		/// the bytes produced. Example: with Size 1000 and 1400 bytes of room left, the result has
		/// 2000 - 1400 = 600 bytes. The sync flush ends the output on a byte boundary without
		/// closing the stream.
		/// </summary>
		public byte[] CompressBlock(byte[] b, int OutSize, int Size)
		{
			byte[] OutBuffer = new byte[Size * 2];
			if(zstream.istate == null) zstream.dstate = new ComponentAce.Compression.Libs.zlib.Deflate();
			zstream.deflateInit(zlibConst.Z_BEST_SPEED, -15);
			zstream.next_in_index = 0;
			zstream.next_out_index = 0;
			zstream.next_out = OutBuffer;
			zstream.avail_out = Size * 2;
			zstream.avail_in = Size;
			zstream.next_in = b;
			zstream.deflate(zlibConst.Z_SYNC_FLUSH);
			int Length = Size * 2 - zstream.avail_out;
			byte[] Compressed = new byte[Length];
			for(int i = 0; i < Compressed.Length; i++)
			{
				Compressed[i] = OutBuffer[i];
			}
			return Compressed;
		}

		/// <summary>
		/// Stages every slot that has data in a Skin folder under the start-up directory, then runs
		/// the packer there, which is expected to leave Skin.skn beside that folder. TGF slots are
		/// saved as PNG and B15 slots as BMP, so alpha survives only for TGF.
		/// </summary>
		public void Save(string Filename)
		{
			System.IO.Directory.CreateDirectory(System.Windows.Forms.Application.StartupPath + "\\Skin");
			for(int i = 0; i < Items.Length; i++)
			{
				string Extension = GetExtension(Items[i].Filename).ToUpper();
				string Name = RemoveExtension(Items[i].Filename);
				if(Items[i].Data == null)
				{
					// Not in the skin: the packer leaves it out
					continue;
				}
				if(Extension == "INI")
				{
					byte[] b = new byte[Items[i].Data.Length];
					Items[i].Data.Position = 0;
					Items[i].Data.Read(b, 0, b.Length);
					FileStream fs = new FileStream(System.Windows.Forms.Application.StartupPath + "\\Skin\\" + Items[i].Filename, FileMode.Create);
					fs.Write(b, 0, b.Length);
					fs.Close();
					fs.Dispose();
				}
				else if(Extension == "TGF")
				{
					using (FileStream FS = new FileStream(System.Windows.Forms.Application.StartupPath + "\\Skin\\" + Name + ".png", FileMode.Create)) GetImage(i).Save(FS, System.Drawing.Imaging.ImageFormat.Png);
				}
				else if(Extension == "B15")
				{
					using (FileStream FS = new FileStream(System.Windows.Forms.Application.StartupPath + "\\Skin\\" + Name + ".bmp", FileMode.Create)) GetImage(i).Save(FS, System.Drawing.Imaging.ImageFormat.Bmp);
				}
			}

			// The list file carries the name MakeSkin.lst only while the packer runs, and the
			// finally block renames it back even if Process.Start throws. This move throws if
			// Moonshell2.lst is missing or MakeSkin.lst already exists.
			System.IO.File.Move(System.Windows.Forms.Application.StartupPath + "\\Moonshell2.lst", System.Windows.Forms.Application.StartupPath + "\\MakeSkin.lst");

			try
			{
				ProcessStartInfo psi = new ProcessStartInfo();
				psi.FileName = "makeskin_moonshell2.exe";
				psi.Arguments = "Skin.skn Skin";
				psi.WorkingDirectory = System.Windows.Forms.Application.StartupPath;
				Process p = Process.Start(psi);
				p.WaitForExit();
			}
			finally
			{
				System.IO.File.Move(System.Windows.Forms.Application.StartupPath + "\\MakeSkin.lst", System.Windows.Forms.Application.StartupPath + "\\Moonshell2.lst");
			}
			// The skin that is there is replaced only by one that the packer wrote
			if(System.IO.File.Exists(Filename) && System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\Skin.skn"))
			{
				System.IO.File.Delete(Filename);
			}

			// Directory.Delete without the recursive flag needs an empty folder, so the files are
			// removed first.
			string[] Files = System.IO.Directory.GetFiles(System.Windows.Forms.Application.StartupPath + "\\Skin\\");
			for(int i = 0; i < Files.Length; i++)
			{
				System.IO.File.Delete(Files[i]);
			}
			System.IO.Directory.Delete(System.Windows.Forms.Application.StartupPath + "\\Skin");

			// If the packer wrote no Skin.skn, the target was not deleted and this move throws,
			// leaving the old file in place.
			System.IO.File.Move(System.Windows.Forms.Application.StartupPath + "\\Skin.skn", Filename);
		}

		/// <summary>
		/// Case is ignored, and each character shifts the total up by one hex digit; any character
		/// outside 0-9 and A-F counts as 0. Example: "1f" gives 1 * 16 + 15 = 31, and "1G" gives
		/// 16.
		/// </summary>
		public int HexToInt(string Hex)
		{
			Hex = Hex.ToUpper();
			int Result = 0;
			for(int i = 0; i < Hex.Length; i++)
			{
				Result *= 16;
				switch(Hex[i])
				{
					case '0': Result += 0; break;
					case '1': Result += 1; break;
					case '2': Result += 2; break;
					case '3': Result += 3; break;
					case '4': Result += 4; break;
					case '5': Result += 5; break;
					case '6': Result += 6; break;
					case '7': Result += 7; break;
					case '8': Result += 8; break;
					case '9': Result += 9; break;
					case 'A': Result += 10; break;
					case 'B': Result += 11; break;
					case 'C': Result += 12; break;
					case 'D': Result += 13; break;
					case 'E': Result += 14; break;
					case 'F': Result += 15; break;
				}
			}
			return Result;
		}

		/// <summary>
		/// Reads the header string, the file count, a skipped 32-bit value, a 16-byte table entry
		/// per file, then the names. After an optional gap and a 16-bit value, the deflated blocks
		/// follow one after another in table order. Slots not found in the package keep any Data
		/// they already had.
		/// </summary>
		public void LoadFromFile(string Filename)
		{
			FileStream fs = new FileStream(Filename, FileMode.Open);
			BinaryReader br = new BinaryReader(fs);
			string Header = ReadString(br);
			int NumOfFiles = br.ReadInt32();
			br.ReadInt32();
			int StartPos = (int)fs.Position;
			int[] Offsets = new int[NumOfFiles];
			int[] InLen = new int[NumOfFiles];
			int[] DeflateLen = new int[NumOfFiles];
			int[] OutLen = new int[NumOfFiles];
			SkinItem[] PackageItems = new SkinItem[NumOfFiles];
			int Type = 0;
			for(int i = 0; i < NumOfFiles; i++)
			{
				// Each table entry holds an offset, the inflated size (used as the output size for
				// DecompressBlock), the deflated size (the number of bytes read from the file) and
				// one further length.
				Offsets[i] = br.ReadInt32() + StartPos;
				InLen[i] = br.ReadInt32();
				DeflateLen[i] = br.ReadInt32();
				OutLen[i] = br.ReadInt32();
			}
			for(int i = 0; i < NumOfFiles; i++)
			{
				PackageItems[i].Filename = ReadString(br);
			}

			// The two trailing zero characters belong to the length-prefixed header text. Type 5
			// has three extra bytes after the names.
			if(Header == "Skin files package for MoonShell2 type.5\0\0")
			{
				br.ReadBytes(3);
				Type = 5;
			}
			else if(Header == "Skin files package for MoonShell2 type.3\0\0")
			{
				Type = 3;
				// Type 3 names are rewritten (SCB to SCN, SCW to SCD, and one MP3 control image
				// renamed) so they can match the slot names.
				for(int i = 0; i < NumOfFiles; i++)
				{
					if(PackageItems[i].Filename.Substring(0, 3) == "SCB")
					{
						PackageItems[i].Filename = "SCN" + PackageItems[i].Filename.Substring(3, PackageItems[i].Filename.Length - 3);
					}
					if(PackageItems[i].Filename.Substring(0, 3) == "SCW")
					{
						PackageItems[i].Filename = "SCD" + PackageItems[i].Filename.Substring(3, PackageItems[i].Filename.Length - 3);
					}
					if(PackageItems[i].Filename == "MP3Cnt_p4_random.tgf")
					{
						PackageItems[i].Filename = "MP3Cnt_p4_shuffle.tgf";
					}
				}
			}

			// Any other header shows a message box and returns without changing any slot.
			if(Type == 0)
			{
				System.Windows.Forms.MessageBox.Show("File type could not be determined. Ensure you are opening a moonshell2 skin or type 3 or type 5.");
				fs.Close();
				fs.Dispose();
				return;
			}

			short ListLength = br.ReadInt16();
			for(int i = 0; i < NumOfFiles; i++)
			{
				bool Loaded = false;
				for(int j = 0; j < Items.Length; j++)
				{
					// If two entries share a name, the later one replaces the earlier one's data.
					if(Items[j].Filename.ToUpper() == PackageItems[i].Filename.ToUpper())
					{
						Loaded = true;
						byte[] Deflated = new byte[DeflateLen[i]];
						fs.Read(Deflated, 0, Deflated.Length);
						byte[] Inflated = DecompressBlock(Deflated, InLen[i], Deflated.Length);
						Items[j].Data = new MemoryStream(Inflated.Length);
						Items[j].Data.Write(Inflated, 0, Inflated.Length);
						Items[j].Data.Position = 0;

						// For B15 and TGF the first two 16-bit values are the image size; for an
						// INI entry they are just its first four bytes. The stream is then left at
						// position zero.
						BinaryReader ItemReader = new BinaryReader(Items[j].Data);
						Items[j].Width = ItemReader.ReadInt16();
						Items[j].Height = ItemReader.ReadInt16();

						Items[j].Data.Position = 0;
						break;
					}
				}
				// Unmatched entries are still read, so the next entry's data starts at the right
				// offset.
				if(!Loaded)
				{
					byte[] Deflated = new byte[DeflateLen[i]];
					fs.Read(Deflated, 0, Deflated.Length);
				}
			}
			fs.Close();
			fs.Dispose();
		}
	}
}
