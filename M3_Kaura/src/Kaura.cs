/*
 * Maps a fixed tree of named, fixed-size bitmap slots to and from a skin folder. The constructor
 * builds TreeXml. Initialize parses that tree into TreeFile entries and hands them to a new
 * KauraSkin, whose Items array backs every other override, so Initialize must run before Open,
 * Save, ImportFile and the rest. Slots listed in InternalFilenames keep raw 16-bit pixels in a
 * MemoryStream and are packed, in that list's order, into one .skn file after a 512-byte lead-in.
 * Every other slot keeps an Image object and is stored as its own .bmp file in the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Linq;
using DSSM_SDK;

namespace M3_Kaura
{	
	public class Kaura : Plugin
	{
		/// <summary>
		/// Assigned only in Initialize and null until then, so every override that reaches through
		/// it depends on Initialize having run.
		/// </summary>
		KauraSkin Skin;

		public Kaura()
		{
			CreateTreeXml();
		}

		/// <summary>
		/// Builds the slot tree read by both SetTreeNodes and GetTreeFilenames. Group elements only
		/// nest; each Item gives a file name and a pixel size. For internal slots, Width and Height
		/// also fix how many bytes the slot takes in the .skn file. The tree holds 48 Items, one
		/// for each entry of KauraSkin.Items, and their document order becomes the index order
		/// there.
		/// </summary>
		public void CreateTreeXml()
		{
			TreeXml = "<Items>\r\n";
			TreeXml += "  <Backgrounds>\r\n";
			TreeXml += "    <Item Name='MainBG' File='MainBG.bmp' Type='Image' Width='256' Height='256'/>\r\n";
			TreeXml += "    <Item Name='SubBG' File='SubBG.bmp' Type='Image' Width='256' Height='256'/>\r\n";
			TreeXml += "    <Item Name='SubBG2' File='SubBG2.bmp' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "    <Item Name='FuncBG' File='FuncBG.bmp' Type='Image' Width='256' Height='256'/>\r\n";
			TreeXml += "    <Item Name='FileListBG' File='FileListBG.bmp' Type='Image' Width='256' Height='256'/>\r\n";
			TreeXml += "    <Item Name='INFO_256x88' File='INFO_256x88.bmp' Type='Image' Width='256' Height='88'/>\r\n";
			TreeXml += "  </Backgrounds>\r\n";
			TreeXml += "  <Controls>\r\n";
			TreeXml += "    <Item Name='Calender' File='Calender.bmp' Type='Image' Width='112' Height='112'/>\r\n";
			TreeXml += "    <Item Name='OutLine' File='OutLine.bmp' Type='Image' Width='16' Height='16'/>\r\n";
			TreeXml += "    <Item Name='Panel - Normal' File='Panel - Normal.bmp' Type='Image' Width='189' Height='45'/>\r\n";
			TreeXml += "    <Item Name='Panel - Press Off' File='Panel - Press Off.bmp' Type='Image' Width='189' Height='45'/>\r\n";
			TreeXml += "    <Item Name='Panel - Press On' File='Panel - Press On.bmp' Type='Image' Width='189' Height='45'/>\r\n";
			TreeXml += "    <Item Name='Scroll8x32' File='Scroll8x32.bmp' Type='Image' Width='8' Height='32'/>\r\n";
			TreeXml += "    <Item Name='NDS_CheckBox_Off' File='NDS_CheckBox_Off.bmp' Type='Image' Width='13' Height='13'/>\r\n";
			TreeXml += "    <Item Name='NDS_CheckBox_On' File='NDS_CheckBox_On.bmp' Type='Image' Width='13' Height='13'/>\r\n";
			TreeXml += "    <Item Name='NDS_RadioButton_Off' File='NDS_RadioButton_Off.bmp' Type='Image' Width='13' Height='13'/>\r\n";
			TreeXml += "    <Item Name='NDS_RadioButton_On' File='NDS_RadioButton_On.bmp' Type='Image' Width='13' Height='13'/>\r\n";
			TreeXml += "    <Clock>\r\n";
			TreeXml += "      <Item Name='Clock' File='Clock.bmp' Type='Image' Width='96' Height='96'/>\r\n";
			TreeXml += "      <Item Name='Clock_Hour' File='Clock_Hour.bmp' Type='Image' Width='64' Height='64'/>\r\n";
			TreeXml += "      <Item Name='Clock_Minute' File='Clock_Minute.bmp' Type='Image' Width='64' Height='64'/>\r\n";
			TreeXml += "      <Item Name='Clock_Second' File='Clock_Second.bmp' Type='Image' Width='64' Height='64'/>\r\n";
			TreeXml += "    </Clock>\r\n";
			TreeXml += "  </Controls>\r\n";
			TreeXml += "  <Icons>\r\n";
			TreeXml += "    <Item Name='Sample' File='Sample.bmp' Type='Image' Width='48' Height='48'/>\r\n";
			TreeXml += "    <Item Name='BackupRTS_On' File='BackupRTS_On.bmp' Type='Image' Width='48' Height='48'/>\r\n";
			TreeXml += "    <Item Name='BackupRTS_Off' File='BackupRTS_Off.bmp' Type='Image' Width='48' Height='48'/>\r\n";
			TreeXml += "    <Item Name='CheatList_On' File='CheatList_On.bmp' Type='Image' Width='48' Height='48'/>\r\n";
			TreeXml += "    <Item Name='CheatList_Off' File='CheatList_Off.bmp' Type='Image' Width='48' Height='48'/>\r\n";
			TreeXml += "    <Item Name='DSGBALink_On' File='DSGBALink_On.bmp' Type='Image' Width='48' Height='48'/>\r\n";
			TreeXml += "    <Item Name='DSGBALink_Off' File='DSGBALink_Off.bmp' Type='Image' Width='48' Height='48'/>\r\n";
			TreeXml += "    <Item Name='SelectCheatDB_On' File='SelectCheatDB_On.bmp' Type='Image' Width='48' Height='48'/>\r\n";
			TreeXml += "    <Item Name='SelectCheatDB_Off' File='SelectCheatDB_Off.bmp' Type='Image' Width='48' Height='48'/>\r\n";
			TreeXml += "    <Item Name='Load' File='Load.bmp' Type='Image' Width='16' Height='16'/>\r\n";
			TreeXml += "    <Item Name='FileList' File='FileList.bmp' Type='Image' Width='32' Height='512'/>\r\n";
			TreeXml += "    <Item Name='Func' File='Func.bmp' Type='Image' Width='16' Height='64'/>\r\n";
			TreeXml += "    <Item Name='M3 Sakura Icon - Normal' File='M3 Sakura Icon - Normal.bmp' Type='Image' Width='95' Height='47'/>\r\n";
			TreeXml += "    <Item Name='M3 Sakura Icon - Press On' File='M3 Sakura Icon - Press On.bmp' Type='Image' Width='95' Height='47'/>\r\n";
			TreeXml += "    <Item Name='M3 Sakura Icon - Press Off' File='M3 Sakura Icon - Press Off.bmp' Type='Image' Width='95' Height='47'/>\r\n";
			TreeXml += "    <Item Name='TouchPod Icon - Normal' File='TouchPod Icon - Normal.bmp' Type='Image' Width='95' Height='47'/>\r\n";
			TreeXml += "    <Item Name='TouchPod Icon - Press On' File='TouchPod Icon - Press On.bmp' Type='Image' Width='95' Height='47'/>\r\n";
			TreeXml += "    <Item Name='TouchPod Icon - Press Off' File='TouchPod Icon - Press Off.bmp' Type='Image' Width='95' Height='47'/>\r\n";
			TreeXml += "    <Item Name='DS Icon - Normal' File='DS Icon - Normal.bmp' Type='Image' Width='21' Height='21'/>\r\n";
			TreeXml += "    <Item Name='DS Icon - Press On' File='DS Icon - Press On.bmp' Type='Image' Width='21' Height='21'/>\r\n";
			TreeXml += "    <Item Name='DS Icon - Press Off' File='DS Icon - Press Off.bmp' Type='Image' Width='21' Height='21'/>\r\n";
			TreeXml += "  </Icons>\r\n";
			TreeXml += "  <NDS>\r\n";
			TreeXml += "    <Item Name='NDS_Cheats' File='NDS_Cheats.bmp' Type='Image' Width='128' Height='77'/>\r\n";
			TreeXml += "    <Item Name='NDS_Help' File='NDS_Help.bmp' Type='Image' Width='128' Height='30'/>\r\n";
			TreeXml += "    <Item Name='NDS_PlayMode' File='NDS_PlayMode.bmp' Type='Image' Width='128' Height='47'/>\r\n";
			TreeXml += "    <Item Name='NDS_RTS' File='NDS_RTS.bmp' Type='Image' Width='256' Height='63'/>\r\n";
			TreeXml += "    <Item Name='NDS_Settings' File='NDS_Settings.bmp' Type='Image' Width='256' Height='56'/>\r\n";
			TreeXml += "    <Item Name='NDS_SR1' File='NDS_SR1.bmp' Type='Image' Width='256' Height='30'/>\r\n";
			TreeXml += "    <Item Name='NDS_SR2' File='NDS_SR2.bmp' Type='Image' Width='256' Height='30'/>\r\n";
			TreeXml += "  </NDS>\r\n";
			TreeXml += "</Items>";
		}

		/// <summary>
		/// Walks the nodes depth-first in document order, adding one TreeFile per Item element and
		/// descending into any other node, so the list follows the tree from top to bottom. For
		/// example, the six Backgrounds items come before anything under Controls, and the four
		/// Clock items follow NDS_RadioButton_On.
		/// </summary>
		void GetTreeFilenamesRecursive(List<TreeFile> Files, XmlNodeList List)
		{
			foreach (XmlNode Item in List)
			{
				if (Item.Name == "Item")
				{
					TreeFile t = new TreeFile();
					t.Filename = Item.Attributes["File"].InnerText;
					t.Width = int.Parse(Item.Attributes["Width"].InnerText);
					t.Height = int.Parse(Item.Attributes["Height"].InnerText);

					Files.Add(t);
				}
				else
					GetTreeFilenamesRecursive(Files, Item.ChildNodes);
			}
		}

		/// <summary>
		/// The skin file takes its name from the last folder segment: saving to Skins\Pink writes
		/// Pink.skn inside that folder, the same name LoadFromFolder looks for.
		/// </summary>
		public override void Save(string Name)
		{
			DirectoryInfo Dir = new DirectoryInfo(Name);
			Skin.Save(Name, Dir.Name);
		}

		/// <summary>
		/// Unlike ExtractFile and ClearFile, Name is matched here without its extension, because
		/// .bmp is appended before comparing. Only the first matching slot is replaced.
		/// </summary>
		public override void ImportFile(string Name, string Filename)
		{
			for (int i = 0; i < Skin.Items.Length; i++)
			{
				if (Skin.Items[i].Filename == Name + ".bmp")
				{
					Skin.Import(i, Filename);
					break;
				}
			}
		}

		/// <summary>
		/// Name must be the full file name. An internal slot holds encoded pixels, so it is decoded
		/// into a temporary bitmap, which is saved and then disposed. Any other slot already holds
		/// a Bitmap, which is written directly and kept.
		/// </summary>
		public override void ExtractFile(string Name, string Filename)
		{
			for (int i = 0; i < Skin.Items.Length; i++)
			{
				if (Skin.Items[i].Filename == Name)
				{
					if (Skin.Items[i].Data.GetType() == typeof(System.IO.MemoryStream))
					{
						System.Drawing.Image img = Skin.GetImage(Skin.Items[i].Filename);
						img.Save(Filename, System.Drawing.Imaging.ImageFormat.Bmp);
						img.Dispose(); img = null;
					}
					else if (Skin.Items[i].Data.GetType() == typeof(System.Drawing.Bitmap))
					{ ((Bitmap)Skin.Items[i].Data).Save(Filename, System.Drawing.Imaging.ImageFormat.Bmp); }

					break;
				}
			}
		}

		/// <summary>
		/// Passes each slot's own file name to ClearFile, which searches the array again for that
		/// name.
		/// </summary>
		public override void Clear()
		{
			for (int i = 0; i < Skin.Items.Length; i++)
				ClearFile(Skin.Items[i].Filename);
		}

		/// <summary>
		/// Only Data whose exact type is MemoryStream or Bitmap is disposed and set to null.
		/// Filename, Width and Height stay, so ImportFile or Open can fill the slot again.
		/// </summary>
		public override void ClearFile(string Name)
		{
			for (int i = 0; i < Skin.Items.Length; i++)
			{
				if (Skin.Items[i].Filename == Name)
				{
                    if (Skin.Items[i].Data != null)
                    {
                        if (Skin.Items[i].Data.GetType() == typeof(System.IO.MemoryStream))
                        {
                            ((System.IO.MemoryStream)Skin.Items[i].Data).Dispose();
                            // Items holds structs, so the change must go through the array index;
                            // assigning to a local copy would leave the slot unchanged.
                            Skin.Items[i].Data = null;
                        }
                        else if (Skin.Items[i].Data.GetType() == typeof(System.Drawing.Bitmap))
                        {
                            ((System.Drawing.Bitmap)Skin.Items[i].Data).Dispose();
                            Skin.Items[i].Data = null;
                        }
                    }
				}
			}
		}



		public override System.Drawing.Image GetImage(string Name)
		{
			return Skin.GetImage(Name);
		}

		public override bool IsFileValid(string Name)
		{
			return Skin.IsValid(Name);
		}


		/// <summary>
		/// Parses TreeXml again on every call and returns the flattened Item list. The root must be
		/// an Items element, as CreateTreeXml produces.
		/// </summary>
		public List<TreeFile> GetTreeFilenames()
		{
			XmlDocument xml = new XmlDocument();
			xml.LoadXml(TreeXml);

			List<TreeFile> Files = new List<TreeFile>();
			GetTreeFilenamesRecursive(Files, xml.SelectSingleNode("/Items").ChildNodes);

			return Files;
		}

		public override void Open(string Name)
		{
			// Loads into the existing Skin, so slots with no file in the folder keep whatever they
			// held before.
			Skin.LoadFromFolder(Name);
		}

		/// <summary>
		/// The tree and settings are set first. A new KauraSkin then replaces any skin loaded
		/// earlier, and its slots are named and sized from the tree.
		/// </summary>
		public override void Initialize()
		{
			SetTreeNodes(TreeXml);
			Settings.Name = "M3 Kaura";
			Settings.CanExtract = true;
			Settings.CanExtractRaw = false;
			Settings.SkinType = 2;
			// Gives the dialog filter "M3 Kaura Skin|*.skn", matching the extension KauraSkin.Save
			// writes.
			Settings.Filter = Settings.Name + " Skin|*.skn";

			Skin = new KauraSkin();
			Skin.Init(GetTreeFilenames());
		}
	}




	/// <summary>
	/// Holds the skin's slots and converts between their in-memory form and the files on disk.
	/// </summary>
	public class KauraSkin
	{
		public const string Signature = "Created using DS Skin Maker by Solnonex";
        /// <summary>
        /// Slots stored inside the .skn file rather than as loose .bmp files, named without an
        /// extension. This order is the order of blocks in the file, used by both Save and
        /// LoadFromFolder, so reordering or inserting entries makes existing .skn files load into
        /// the wrong slots.
        /// </summary>
        string[] InternalFilenames = new string[] {  "MainBG", "SubBG", "FuncBG", "FileListBG", 
                                                     "Clock", "Calender",
                                                     "DS Icon - Normal", "DS Icon - Press On", "DS Icon - Press Off",
                                                     "Panel - Press Off", "Panel - Normal", "Panel - Press On",
                                                     "M3 Sakura Icon - Press Off", "M3 Sakura Icon - Normal", "M3 Sakura Icon - Press On",
                                                     "TouchPod Icon - Press Off", "TouchPod Icon - Normal", "TouchPod Icon - Press On"};

		/// <summary>
		/// One element per tree Item, filled by Init. Data is a MemoryStream for internal slots, an
		/// Image for the others, or null when the slot is empty.
		/// </summary>
		public SkinItem[] Items = new SkinItem[48];
		public KauraSkin()
		{
		}

		/// <summary>
		/// Copies names and sizes by index, so Items[i] matches the i-th Item of the tree; Data is
		/// left as it was.
		/// </summary>
		public void Init(List<TreeFile> List)
		{
			for (int i = 0; i < List.Count; i++)
			{
				Items[i].Filename = List[i].Filename;
				Items[i].Width = List[i].Width;
				Items[i].Height = List[i].Height;
			}
		}

        /// <summary>
        /// Decodes Width*Height little-endian 16-bit values from the start of the stream into a
        /// 32-bit ARGB bitmap. Red sits in bits 0-4, green in 5-9, blue in 10-14, and bit 15 is an
        /// on/off alpha. For example, 0x801F gives red 31, green 0, blue 0 and alpha set, which is
        /// written as the bytes B=0, G=0, R=248, A=255. A null stream returns a 1x1 bitmap.
        /// </summary>
        public System.Drawing.Image LoadB15(MemoryStream Stream, int Width, int Height)
        {
            if (Stream == null) return new Bitmap(1, 1);
            // Rewinds because the stream's position may have been left at its end by an earlier
            // write or read.
            Stream.Position = 0;
            BinaryReader r = new BinaryReader(Stream);

            Bitmap b = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
            BitmapData d = b.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            // A running offset works because the 32bpp stride is exactly Width*4, so rows lie back
            // to back with no padding.
            int offset = 0;

            for (int y = 0; y < Height; y++)
                for (int x = 0; x < Width; x++)
                {
                    uint val = r.ReadUInt16();

                    int alpha = ((val & 0x00008000) > 0) ? 1 : 0;
                    val -= 0x00008000; // remove alpha

                    // Each field is taken from the top by shifting, then subtracted back out so
                    // that only the lower fields remain.
                    byte blue = (byte)(val >> 10);
                    val -= (uint)(blue << 10);

                    byte green = (byte)(val >> 5);
                    val -= (uint)(green << 5);

                    byte Red = (byte)(val);

                    // Multiplying the 5-bit values by 8 maps 0-31 onto 0-248, so full intensity
                    // comes back as 248 rather than 255.
                    blue *= 8;
                    green *= 8;
                    Red *= 8;

                    System.Runtime.InteropServices.Marshal.WriteByte(d.Scan0, offset++, blue);
                    System.Runtime.InteropServices.Marshal.WriteByte(d.Scan0, offset++, green);
                    System.Runtime.InteropServices.Marshal.WriteByte(d.Scan0, offset++, Red);
                    System.Runtime.InteropServices.Marshal.WriteByte(d.Scan0, offset++, (byte)(alpha * 255));
                }

            b.UnlockBits(d);
            return b;
        }

        /// <summary>
        /// Appends one 16-bit value per pixel at the stream's current position, the reverse of
        /// LoadB15. Each channel is divided by 8, dropping its low three bits. Bit 15 is set only
        /// when alpha is exactly 255, so a partly transparent pixel is stored as fully transparent.
        /// For example, opaque red (255,0,0) becomes 31 + 32768 = 0x801F.
        /// </summary>
        public void WriteB15(MemoryStream mem, Image Image)
        {
            Bitmap b = (Bitmap)Image;
            BinaryWriter w = new BinaryWriter(mem);

            // Requesting Format32bppArgb makes LockBits hand back B, G, R, A bytes whatever the
            // source's own pixel format.
            BitmapData d = b.LockBits(new Rectangle(0, 0, Image.Width, Image.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            int pos = 0;

            for (int y = 0; y < Image.Height; y++)
                for (int x = 0; x < Image.Width; x++)
                {
                    byte Blue = (byte)(Marshal.ReadByte(d.Scan0, pos++) / 8);
                    byte Green = (byte)(Marshal.ReadByte(d.Scan0, pos++) / 8);
                    byte Red = (byte)(Marshal.ReadByte(d.Scan0, pos++) / 8);
                    byte Alpha = (byte)(Marshal.ReadByte(d.Scan0, pos++));

                    uint value = 0;
                    value += (uint)(Red << 0);
                    value += (uint)(Green << 5);
                    value += (uint)(Blue << 10);
                    value += (uint)((Alpha == 255) ? 32768 : 0);

                    w.Write((ushort)value);
                }

            b.UnlockBits(d);
        }

		public Image GetImage(string Name)
		{
            // The slot lookup ignores case and any extension: "MainBG" and "mainbg.BMP" both match
            // MainBG.bmp.
            Name = RemoveExtension(Name);
            string Filename = Name + ".bmp";

            for (int i = 0; i < Items.Length; i++)
                if (Items[i].Filename.ToUpper() == Filename.ToUpper())
                {
                    // Internal slots are decoded afresh on every call, so the caller gets a new
                    // bitmap. Other slots return the stored Bitmap object itself, which is shared
                    // with the slot.
                    if (InternalFilenames.Contains(Name))
                        return LoadB15((MemoryStream)Items[i].Data, Items[i].Width, Items[i].Height);
                    else
                    {
                        if (Items[i].Data == null)
                            return new Bitmap(1, 1);

                        return (Bitmap)Items[i].Data;
                    }
                }

			// Returned when no slot has that name.
			return null;
		}

		/// <summary>
		/// Stores the loaded file in the slot's own form. An internal slot gets a new MemoryStream
		/// of encoded pixels, and the loaded image is disposed. Any other slot keeps the loaded
		/// Image as its Data.
		/// </summary>
		public void Import(int Index, string Filename)
		{
            Image b = Image.FromFile(Filename);

            if (InternalFilenames.Contains(RemoveExtension(Items[Index].Filename)))
            {
                Items[Index].Data = new MemoryStream();
                WriteB15((MemoryStream)Items[Index].Data, b);
                b.Dispose();
            }
            else
                Items[Index].Data = b;
		}


		/// <summary>
		/// Cuts at the last dot: "Panel - Normal.bmp" gives "Panel - Normal" and "a.b.bmp" gives
		/// "a.b". A name without a dot comes back unchanged.
		/// </summary>
		public static string RemoveExtension(string Filename)
		{
			for (int i = Filename.Length - 1; i >= 0; i--)
			{
				if (Filename[i] == '.')
				{
					return Filename.Substring(0, i);
				}
			}
			return Filename;
		}

		/// <summary>
		/// Writes the loose images first, then the .skn file. The .skn layout is a 32-byte header,
		/// a 480-byte signature block, then one block per InternalFilenames entry in that order.
		/// Each block is the slot's stored stream, which LoadFromFolder expects to be
		/// Width*Height*2 bytes; for MainBG at 256x256 that is 131072 bytes.
		/// </summary>
		public void Save(string Folder, string Name)
		{
            Directory.CreateDirectory(Folder);

            for (int i = 0; i < Items.Length; i++)
            {
                // Only non-internal slots that hold data become .bmp files.
                if (!InternalFilenames.Contains(RemoveExtension(Items[i].Filename)) && Items[i].Data != null)
                {
                    Image img = (Image)Items[i].Data;
                    // The image goes to a .tmp name first. It is disposed before the old file is
                    // deleted and the .tmp file is renamed into its place.
                    using (FileStream FS = new FileStream(Folder + "\\" + Items[i].Filename + ".tmp", FileMode.Create)) img.Save(FS, ImageFormat.Bmp);
                    img.Dispose(); img = null;
                    GC.Collect();
                    File.Delete(Folder + "\\" + Items[i].Filename);
                    File.Move(Folder + "\\" + Items[i].Filename + ".tmp", Folder + "\\" + Items[i].Filename);
                    // The slot is refilled from an in-memory copy of the new file's bytes, so Data
                    // keeps no handle on the file and the next save can delete and replace it
                    // again.
                    Items[i].Data = Image.FromStream(new MemoryStream(File.ReadAllBytes(Folder + "\\" + Items[i].Filename)));
                }
            }

			using (FileStream f = new FileStream(Folder + "\\" + Name + ".skn", FileMode.Create))
			{
				// Written as is; these 32 bytes plus the 480-byte signature block make up the 512
				// bytes LoadFromFolder skips.
				byte[] Header = new byte[] { 8, 20, 1, 255, 31, 252, 31, 128, 255, 255, 0, 128, 0, 252, 31, 128, 19, 128, 57, 231, 0, 252, 0, 128, 31, 128, 12, 128, 0, 128, 255, 255 };
				f.Write(Header, 0, Header.Length);

				byte[] SignatureBlock = new byte[480];
				// Each character becomes one byte and the rest of the block stays zero, so the
				// signature must fit within 480 characters.
				for (int i = 0; i < Signature.Length; i++)
					SignatureBlock[i] = (byte)Signature[i];
				f.Write(SignatureBlock, 0, SignatureBlock.Length);


                // The outer loop fixes the block order. The inner loop finds the slot with that
                // name, ignoring its extension, and stops at the first match, so each name writes
                // one block.
                for (int i = 0; i < InternalFilenames.Length; i++)
                    for (int j = 0; j < Items.Length; j++)
                    {
                        if (RemoveExtension(Items[j].Filename) == InternalFilenames[i])
                        {
                            MemoryStream stream = (MemoryStream)Items[j].Data;
                            // An item not in the skin keeps its place in the file, with transparent pixels
                            if (stream == null) stream = new MemoryStream(new byte[Items[j].Width * Items[j].Height * 2]);
                            byte[] Buffer = new byte[stream.Length];
                            stream.Position = 0;
                            stream.Read(Buffer, 0, Buffer.Length);
                            f.Write(Buffer, 0, Buffer.Length);
                            break;
                        }
                    }
			}
		}

		/// <summary>
		/// True only when the first slot with exactly this file name, extension included, holds
		/// data. An unknown name gives false.
		/// </summary>
		public bool IsValid(string Name)
		{
			for (int i = 0; i < Items.Length; i++)
				if (Items[i].Filename == Name)
					return (Items[i].Data != null);

			return false;
		}

		/// <summary>
		/// Loads every slot whose .bmp is present in the folder as an in-memory image, then fills
		/// the internal slots from the folder's .skn file. Those overwrite any loose .bmp loaded
		/// for the same slot. Slots with no file keep their previous Data.
		/// </summary>
		public void LoadFromFolder(string Folder)
		{
			for (int i = 0; i < Items.Length; i++)
				if (File.Exists(Folder + "\\" + Items[i].Filename))
				{
					Items[i].Data = Image.FromStream(new MemoryStream(File.ReadAllBytes(Folder + "\\" + Items[i].Filename)));
				}

			DirectoryInfo Dir = new DirectoryInfo(Folder);
			string file = Folder + "\\" + Dir.Name + ".skn";

			// Without the .skn file, the loose images stay loaded but the internal slots are not
			// read.
			if (!File.Exists(file))
			{
				MessageBox.Show("Invalid Kaura skin folder.");
				return;
            }

            FileStream stream = new FileStream(file, FileMode.Open);
            // Skips the 32-byte header and 480-byte signature block that Save writes: 256 * 2 =
            // 512.
            stream.Position = 256 * 2;

            for (int i = 0; i < InternalFilenames.Length; i++)
                for (int j = 0; j < Items.Length; j++)
                {
                    if (InternalFilenames[i] + ".bmp" == Items[j].Filename)
                    {
                        // The block size comes from the slot's size in the tree; Calender at
                        // 112x112 gives 25088 bytes. It must match what Save wrote, or every later
                        // block is read from the wrong place.
                        byte[] bytes = new byte[Items[j].Width * Items[j].Height * 2];
                        stream.Read(bytes, 0, bytes.Length);

                        // Each slot gets its own rewound MemoryStream, which LoadB15 and Save read
                        // later.
                        MemoryStream s = new MemoryStream();
                        s.Write(bytes, 0, bytes.Length);
                        s.Position = 0;
                        Items[j].Data = s;

                        break;
                    }
                }

            stream.Close(); stream.Dispose();
		}

		/// <summary>
		/// Because this is a struct, changes must be made through Items[i], not through a copied
		/// value.
		/// </summary>
		public struct SkinItem
		{
			public string Filename;
			public object Data;
			public int Width, Height;
		}
	}
}
