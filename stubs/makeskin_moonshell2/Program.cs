// Stand-in for makeskin_moonshell2.exe, MoonShell2's own skin packer, which cannot be had here.
// Written from its caller, Moonshell2Skin.Save, and from the reader of what it makes,
// Moonshell2Skin.LoadFromFile: "makeskin_moonshell2 Package Folder" packs every file of the
// folder into a type.5 skin package, .png files as .tgf, .bmp files as .b15, others as they are.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;

namespace makeskin_moonshell2
{
    class Program
    {
        static void Main(string[] Args)
        {
            string[] Files = Directory.GetFiles(Args[1]);
            Array.Sort(Files, StringComparer.Ordinal);
            List<string> Names = new List<string>();
            List<byte[]> Data = new List<byte[]>(), Packed = new List<byte[]>();
            foreach (string Filename in Files)
            {
                string Extension = Path.GetExtension(Filename).ToUpper();
                if (Extension == ".PNG")
                {
                    Names.Add(Path.GetFileNameWithoutExtension(Filename) + ".tgf");
                    Data.Add(WriteTGF(Filename));
                } else if (Extension == ".BMP")
                {
                    Names.Add(Path.GetFileNameWithoutExtension(Filename) + ".b15");
                    Data.Add(WriteB15(Filename));
                } else
                {
                    Names.Add(Path.GetFileName(Filename));
                    Data.Add(File.ReadAllBytes(Filename));
                }
                Packed.Add(Deflate(Data[Data.Count - 1]));
            }

            using (BinaryWriter Writer = new BinaryWriter(File.Create(Args[0])))
            {
                WriteString(Writer, "Skin files package for MoonShell2 type.5\0\0");
                Writer.Write(Names.Count);
                Writer.Write(0);
                // Offsets count from the end of the two numbers above
                int Offset = 16 * Names.Count + 5;
                foreach (string Name in Names)
                {
                    Offset += Name.Length + 2;
                }
                for (int i = 0; i < Names.Count; i++)
                {
                    Writer.Write(Offset);
                    Writer.Write(Data[i].Length);
                    Writer.Write(Packed[i].Length);
                    Writer.Write(0);
                    Offset += Packed[i].Length;
                }
                foreach (string Name in Names)
                {
                    WriteString(Writer, Name);
                }
                Writer.Write(new byte[3]);
                Writer.Write((short)0);
                foreach (byte[] Block in Packed)
                {
                    Writer.Write(Block);
                }
            }
        }

        /// <summary>
        /// A string as LoadFromFile's ReadString reads it: a length byte, the characters, a zero byte.
        /// </summary>
        static void WriteString(BinaryWriter Writer, string Text)
        {
            Writer.Write((byte)Text.Length);
            foreach (char Character in Text)
            {
                Writer.Write((byte)Character);
            }
            Writer.Write((byte)0);
        }

        static byte[] Deflate(byte[] Data)
        {
            MemoryStream Output = new MemoryStream();
            using (DeflateStream Stream = new DeflateStream(Output, CompressionMode.Compress, true))
            {
                Stream.Write(Data, 0, Data.Length);
            }
            return (Output.ToArray());
        }

        /// <summary>
        /// Writes a picture's width and height, and returns its pixels as 32-bit ARGB, row by row.
        /// </summary>
        static int[] ReadPixels(string Filename, BinaryWriter Writer)
        {
            using (Bitmap Picture = new Bitmap(Filename))
            {
                int[] Pixels = new int[Picture.Width * Picture.Height];
                BitmapData Data = Picture.LockBits(new Rectangle(0, 0, Picture.Width, Picture.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                Marshal.Copy(Data.Scan0, Pixels, 0, Pixels.Length);
                Picture.UnlockBits(Data);
                Writer.Write((short)Picture.Width);
                Writer.Write((short)Picture.Height);
                return (Pixels);
            }
        }

        /// <summary>
        /// A pixel's colour in 15 bits: bit 15 set, blue in bits 10-14, green in 5-9, red in 0-4.
        /// </summary>
        static ushort Color15(int Pixel)
        {
            return ((ushort)(0x8000 | (Pixel & 0xF8) << 7 | (Pixel >> 8 & 0xF8) << 2 | (Pixel >> 19 & 0x1F)));
        }

        /// <summary>
        /// A pixel's alpha as a TGF stores it: 31 - A / 8, 31 being transparent.
        /// </summary>
        static byte StoredAlpha(int Pixel)
        {
            return ((byte)(31 - (Pixel >> 24 & 0xFF) / 8));
        }

        /// <summary>
        /// TGF: width, height, then runs of up to 255 pixels of one alpha: the stored alpha, the count,
        /// and the run's colours unless it is transparent.
        /// </summary>
        static byte[] WriteTGF(string Filename)
        {
            MemoryStream Stream = new MemoryStream();
            BinaryWriter Writer = new BinaryWriter(Stream);
            int[] Pixels = ReadPixels(Filename, Writer);
            int Count;
            for (int Start = 0; Start < Pixels.Length; Start += Count)
            {
                byte Alpha = StoredAlpha(Pixels[Start]);
                for (Count = 1; Count < 255 && Start + Count < Pixels.Length && StoredAlpha(Pixels[Start + Count]) == Alpha; Count++)
                {
                }
                Writer.Write(Alpha);
                Writer.Write((byte)Count);
                for (int i = 0; Alpha < 31 && i < Count; i++)
                {
                    Writer.Write(Color15(Pixels[Start + i]));
                }
            }
            return (Stream.ToArray());
        }

        /// <summary>
        /// B15: width, height, a zero int, then every pixel's colour.
        /// </summary>
        static byte[] WriteB15(string Filename)
        {
            MemoryStream Stream = new MemoryStream();
            BinaryWriter Writer = new BinaryWriter(Stream);
            int[] Pixels = ReadPixels(Filename, Writer);
            Writer.Write(0);
            foreach (int Pixel in Pixels)
            {
                Writer.Write(Color15(Pixel));
            }
            return (Stream.ToArray());
        }
    }
}
