using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace DSSM_SDK
{
	/// <summary>
	/// Basic plugin class that can be derived from to make plugins that handle
	/// the generic Xml format.
	/// Handles neccessary communication with plugin manager and allocated memory for plugin in plugin
	/// </summary>
	public class BasicPlugin : Plugin
	{
		/// <summary>
		/// One entry per mode, indexed by Plugin.Mode. Every method below reads Modes[Mode], so
		/// CreateModes has to have run first.
		/// </summary>
		public Mode [] Modes;

		public BasicPlugin()
		{

		}

		/// <summary>
		/// Creates a set amount of modes for a plugin
		/// </summary>
		/// <param name="Count">Amount of modes to create</param>
		public override void CreateModes(int Count)
		{
			// Replaces the whole array, so file lists and templates of earlier modes are dropped.
			Modes = new Mode[Count];
			for (int i = 0; i < Count; i++)
			{
				Modes[i] = new Mode();
				Modes[i].INIFiles = new List<INIFile>();
			}
			base.CreateModes(Count);
		}

		/// <summary>
		/// Sets the master TreeView XML data in the manager
		/// </summary>
		/// <param name="Xml">XML Tree View data</param>
		public override void SetTreeNodes(string Xml)
		{
			// Kept locally as well, because CreateFileList reads it back from the mode.
			Modes[Mode].TreeXml = Xml;
			base.SetTreeNodes(Xml);
		}

		/// <summary>
		/// Register an INIFile to the plugin so it can be loaded
		/// by default
		/// </summary>
		/// <param name="Filename">Name of INI</param>
		/// <param name="DefaultString">Default INI string to be parsed</param>
		public void RegisterINI(string Filename, string DefaultString)
		{
			// Filename must equal a tree File entry for LoadINI to use this template. If a name is
			// registered twice, a file read from disk uses the first template, while defaults come
			// from the last.
			INIFile Pair = new INIFile();
			Pair.Filename = Filename;
			Pair.DefaultString = DefaultString;
			Modes[Mode].INIFiles.Add(Pair);
			SetINIFile(Filename, DefaultString);
		}

		/// <summary>
		/// Loads INI file
		/// </summary>
		/// <param name="Name">File name</param>
		/// <returns>XML representation of file</returns>
		public override XmlDocument LoadINI(string Name)
		{
			// Name is the full tree file name, including any directory, compared case-sensitively.
			// An unknown name gives null.
			for (int i = 0; i < Modes[Mode].FileList.Length; i++)
			{
				if (Modes[Mode].FileList[i].Filename == Name)
				{
					if (GetExtension(Modes[Mode].FileList[i].Filename).ToUpper() == "INI")
					{
						MemoryStream Stream = (MemoryStream)Modes[Mode].FileList[i].Data;
						// Nothing has been opened or imported for this file, so the template
						// defaults are returned. The result is an empty document when no template
						// is registered for the name.
						if (Stream == null)
						{
							XmlDocument DefaultDoc = new XmlDocument();
							for (int j = 0; j < Modes[Mode].INIFiles.Count; j++)
							{
								if (Modes[Mode].INIFiles[j].Filename == Name)
								{
									DefaultDoc.LoadXml(Modes[Mode].INIFiles[j].DefaultString);
								}
							}
							return (DefaultDoc);
						}
						byte[] Buffer = new byte[Stream.Length];
						Stream.Position = 0;
						Stream.Read(Buffer, 0, Buffer.Length);
						string Data = "";
						for (int j = 0; j < Buffer.Length; j++)
						{
							// Bytes of 128 and above are dropped, so non-ASCII characters in
							// values disappear. Every other byte becomes the char with the same
							// code.
							if (Buffer[j] < 128)
							{
								Data += (char)Buffer[j];
							}
						}

						for (int j = 0; j < Modes[Mode].INIFiles.Count; j++)
						{
							if (Modes[Mode].INIFiles[j].Filename == Name)
							{
								return (CreateXmlFromINI(Data, Modes[Mode].INIFiles[j].DefaultString));
							}
						}
					} else {

						// Any extension other than INI is parsed as XML, with each byte mapped
						// straight to a char.
						MemoryStream Stream = (MemoryStream)Modes[Mode].FileList[i].Data;
						if (Stream == null)
						{
							XmlDocument DefaultDoc = new XmlDocument();
							for (int j = 0; j < Modes[Mode].INIFiles.Count; j++)
							{
								if (Modes[Mode].INIFiles[j].Filename == Name)
								{
									DefaultDoc.LoadXml(Modes[Mode].INIFiles[j].DefaultString);
								}
							}
							return (DefaultDoc);
						}
						byte[] Buffer = new byte[Stream.Length];
						Stream.Position = 0;
						Stream.Read(Buffer, 0, Buffer.Length);
						string Data = "";
						for (int j = 0; j < Buffer.Length; j++)
						{
							Data += (char)Buffer[j];
						}
						XmlDocument NewDoc = new XmlDocument();
						NewDoc.LoadXml(Data);
						XmlDocument CurrentDoc = new XmlDocument();
						for (int j = 0; j < Modes[Mode].INIFiles.Count; j++)
						{
							if (Modes[Mode].INIFiles[j].Filename == Name)
							{
								CurrentDoc.LoadXml(Modes[Mode].INIFiles[j].DefaultString);
								break;
							}
						}

						// Add any keys that don't exist
						foreach (XmlNode Section in NewDoc.SelectSingleNode("/").ChildNodes)
						{
							// Section is the document's root element here, and Item is each of its
							// children, matched by element name to a template section.
							foreach (XmlNode Item in Section.ChildNodes)
							{
								// A comment, or a section that the plug-in doesn't know, is left out
								XmlNode Defaults = (Item.NodeType == XmlNodeType.Element) ? CurrentDoc.SelectSingleNode("/INI/" + Item.Name) : null;
								if (Defaults == null)
								{
									continue;
								}
								foreach (XmlNode Old in Defaults.ChildNodes)
								{
									// Attribute form sets each template item whose Name equals an
									// attribute name, and attributes with no matching item are
									// ignored. Without attributes, the element text is written
									// into every item of that section, which is the single-entry
									// form ConvertXml produces.
									if (Item.Attributes.Count > 0)
									{
										for (int n = 0; n < Item.Attributes.Count; n++)
										{
											if (Old.Attributes["Name"].InnerText == Item.Attributes[n].Name)
											{
												Old.Attributes["Default"].InnerText = Item.Attributes[n].InnerText;
											}
										}
									} else {
										Old.Attributes["Default"].InnerText = Item.InnerText;
									}
								}
							}
						}
						return (CurrentDoc);
					}
				}
			}
			return (null);
		}

		/// <summary>
		/// Converts XML docume to an XML file
		/// </summary>
		/// <param name="Xml">Xml Document</param>
		/// <returns>XML file in string form</returns>
		public string ConvertXml(XmlDocument Xml)
		{
			// The template root must carry a Name attribute, because it becomes the output's root
			// element name.
			string Data = "<!-- Created using DS Skin Maker by Solnonex -->\r\n\r\n";
			string Processing = Xml.SelectSingleNode("INI").Attributes["Name"].InnerText;

			// First process root
			Data += ("<" + Processing + ">\r\n");
			foreach (XmlNode Node in Xml.SelectSingleNode("INI").ChildNodes)
			{
				// Check for a defines section
				bool Attribute = true;
				// Sections are written as attributes unless they carry Attribute='0'.
				if (Node.Attributes["Attribute"] != null)
				{
					Attribute = (Node.Attributes["Attribute"].InnerText != "0");
				}

				// If the node is default
				// process items as attributes
				if (Attribute)
				{
					Data += ("  <" + Node.Name + " ");
					foreach (XmlNode Child in Node.ChildNodes)
					{
						Data += (Child.Attributes["Name"].InnerText + "='" + Child.Attributes["Default"].InnerText + "' ");
					}
					Data += ("/>\r\n");
				} else {

					// Do single embedded text entry
					// Add Node
					Data += ("  <" + Node.Name + ">");
					// The single-entry form writes only the first item's Default, so such a
					// section needs at least one item.
					Data += Node.ChildNodes[0].Attributes["Default"].InnerText;
					Data += ("</" + Node.Name + ">\r\n");
				}
			}
			Data += ("</" + Processing + ">");
			return (Data);
		}

		/// <summary>
		/// Called to create an INI file
		/// </summary>
		/// <param name="Name">Name of INI file</param>
		/// <param name="Xml">XML Document that contains INI data</param>
		public override void CreateINIFile(string Name, XmlDocument Xml)
		{
			string Data = "";
			// The extension test ignores case. Any extension other than INI or XML leaves Data
			// empty, so an empty file replaces the stored data.
			if (GetExtension(Name).ToUpper() == "INI")
			{
				Data = CreateINIFromXml(Xml);
			}

			if (GetExtension(Name).ToUpper() == "XML")
			{
				Data = ConvertXml(Xml);
			}

			// Convert to bytearray
			byte[] Buffer = new byte[Data.Length];
			for (int i = 0; i < Buffer.Length; i++)
			{
				// Each char keeps only its low 8 bits. This pairs with LoadINI reading one byte
				// per char.
				Buffer[i] = (byte)Data[i];
			}

			// Put data into Mode
			for (int i = 0; i < Modes[Mode].FileList.Length; i++)
			{
				if (Modes[Mode].FileList[i].Filename == Name)
				{
					// The old stream is disposed before it is replaced. Every entry with this name
					// receives the new bytes.
					if (Modes[Mode].FileList[i].Data != null)
					{
						((MemoryStream)Modes[Mode].FileList[i].Data).Dispose();
						Modes[Mode].FileList[i].Data = null;
						GC.Collect();
					}
					Modes[Mode].FileList[i].Data = new MemoryStream();
					((MemoryStream)Modes[Mode].FileList[i].Data).Write(Buffer, 0, Buffer.Length);
				}
			}
		}

		/// <summary>
		/// Create a list of files using a files list from a tree
		/// </summary>
		public void CreateFileList()
		{
			// One entry per tree file, all with Data null, so every file starts unloaded and
			// LoadINI falls back to defaults.
			List <string>Files = GetTreeFilenames(Modes[Mode].TreeXml);
			Modes[Mode].FileList = new ImageFile[Files.Count];

			//Go through each suspected file and see if it exists
			for (int i = 0; i < Files.Count; i++)
			{
				Modes[Mode].FileList[i].Filename = Files[i];
				Modes[Mode].FileList[i].Data = null;
			}
		}

		/// <summary>
		/// Creates directories for a filename
		/// </summary>
		/// <param name="Path">Filename with paths</param>
		public void CreatePath(string Path)
		{
			// Creates only the directory part before the last backslash, with any parents. A name
			// with no backslash after its first character creates nothing.
			for (int i = Path.Length - 1; i > 0; i--)
			{
				if (Path[i] == '\\')
				{
					Path = Path.Substring(0, i);
					if (!Directory.Exists(Path))
					{
						Directory.CreateDirectory(Path);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Saves all files of the current mode into a skin directory.
		/// Images are written in the format of their extension.
		/// </summary>
		/// <param name="Name">Path of the skin directory</param>
		public override void Save(string Name)
		{
			// Entries whose Data is null are skipped, so no file is written for them and any
			// existing file is left as it is.
			for (int i = 0; i < Modes[Mode].FileList.Length; i++)
			{
				CreatePath(Name + "\\" + Modes[Mode].FileList[i].Filename);

				// Image
				if (Modes[Mode].FileList[i].Data != null)
				{
					// Images are written to a ".tmp" file first, and the image is disposed before
					// the target is deleted. An image loaded with Image.FromFile keeps its source
					// file locked until disposed, and that source may be the target.
					if (Modes[Mode].FileList[i].Data.GetType() == typeof(System.Drawing.Bitmap))
					{
						string Extension = GetExtension(Modes[Mode].FileList[i].Filename);

						if (Extension.ToUpper() == "BMP")
						{
							Image Img = (Image)Modes[Mode].FileList[i].Data;
							// BMP files are always saved as 16-bit 555 pixels. The clone is saved,
							// and the source is disposed.
							Bitmap Bmp = ((Bitmap)Img).Clone(new Rectangle(0, 0, Img.Width, Img.Height), System.Drawing.Imaging.PixelFormat.Format16bppRgb555);
							Img.Dispose();
							Img = Bmp;
							using (FileStream FS = new FileStream(Name + "\\" + Modes[Mode].FileList[i].Filename + ".tmp", FileMode.Create)) Img.Save(FS, System.Drawing.Imaging.ImageFormat.Bmp);
							Img.Dispose(); 
							Img = null;
							GC.Collect();
							File.Delete(Name + "\\" + Modes[Mode].FileList[i].Filename);
							File.Move(Name + "\\" + Modes[Mode].FileList[i].Filename + ".tmp", Name + "\\" + Modes[Mode].FileList[i].Filename);
							// Reloaded from an in-memory copy so the saved file stays unlocked.
							// The stream is left open because the image keeps reading from it.
							Modes[Mode].FileList[i].Data = Image.FromStream(new MemoryStream(File.ReadAllBytes(Name + "\\" + Modes[Mode].FileList[i].Filename)));
						}

						// A bitmap whose extension is not BMP, PNG or GIF is not written.
						if (Extension.ToUpper() == "PNG")
						{
							Image Img = (Image)Modes[Mode].FileList[i].Data;
							using (FileStream FS = new FileStream(Name + "\\" + Modes[Mode].FileList[i].Filename + ".tmp", FileMode.Create)) Img.Save(FS, System.Drawing.Imaging.ImageFormat.Png);
							Img.Dispose(); 
							Img = null;
							GC.Collect();
							File.Delete(Name + "\\" + Modes[Mode].FileList[i].Filename);
							File.Move(Name + "\\" + Modes[Mode].FileList[i].Filename + ".tmp", Name + "\\" + Modes[Mode].FileList[i].Filename);
							Modes[Mode].FileList[i].Data = Image.FromStream(new MemoryStream(File.ReadAllBytes(Name + "\\" + Modes[Mode].FileList[i].Filename)));
						}

						if (Extension.ToUpper() == "GIF")
						{
							Image Img = (Image)Modes[Mode].FileList[i].Data;
							using (FileStream FS = new FileStream(Name + "\\" + Modes[Mode].FileList[i].Filename + ".tmp", FileMode.Create)) Img.Save(FS, System.Drawing.Imaging.ImageFormat.Gif);
							Img.Dispose();
							Img = null;
							GC.Collect();
							File.Delete(Name + "\\" + Modes[Mode].FileList[i].Filename);
							File.Move(Name + "\\" + Modes[Mode].FileList[i].Filename + ".tmp", Name + "\\" + Modes[Mode].FileList[i].Filename);
							Modes[Mode].FileList[i].Data = Image.FromStream(new MemoryStream(File.ReadAllBytes(Name + "\\" + Modes[Mode].FileList[i].Filename)));
						}
					}

					// File
					if (Modes[Mode].FileList[i].Data.GetType() == typeof(MemoryStream))
					{
						MemoryStream Stream = (MemoryStream)Modes[Mode].FileList[i].Data;
						FileStream FS = new FileStream(Name + "\\" + Modes[Mode].FileList[i].Filename, FileMode.Create);
						byte[] Buffer = new byte[Stream.Length];
						Stream.Position = 0;
						Stream.Read(Buffer, 0, Buffer.Length);
						FS.Write(Buffer, 0, Buffer.Length);
						FS.Close();
						FS.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Get extension of a file
		/// </summary>
		/// <param name="Filename">File to extract extension</param>
		/// <returns>File extension</returns>
		public static string GetExtension(string Filename)
		{
			// Returns the text after the last '.', or the whole name when there is none. For
			// example, "calendar\clock_colon.bmp" gives "bmp", and "README" gives "README".
			for (int i = Filename.Length - 1; i >= 0; i--)
			{
				if (Filename[i] == '.')
				{
					return (Filename.Substring(i + 1, Filename.Length - i - 1));
				}
			}
			return (Filename);
		}

		/// <summary>
		/// Remove extension from filename
		/// </summary>
		/// <param name="Filename">File to remove extension from</param>
		/// <returns>Filename without extension</returns>
		public static string RemoveExtension(string Filename)
		{
			// For example, "calendar\clock_colon.bmp" gives "calendar\clock_colon".
			for (int i = Filename.Length - 1; i >= 0; i--)
			{
				if (Filename[i] == '.')
				{
					return (Filename.Substring(0, i));
				}
			}
			return (Filename);
		}

		/// <summary>
		/// Clears an imported tree
		/// </summary>
		public override void Clear()
		{
			// Frees the data, but the file list itself is kept.
			for (int i = 0; i < Modes[Mode].FileList.Length; i++) ClearFile(Modes[Mode].FileList[i].Filename);
		}

		/// <summary>
		/// Clears a single file
		/// </summary>
		/// <param name="Name">File to clear</param>
		public override void ClearFile(string Name)
		{
			for (int i = 0; i < Modes[Mode].FileList.Length; i++)
			{
				if (Modes[Mode].FileList[i].Filename == Name)
				{
					if (Modes[Mode].FileList[i].Data != null)
					{
						// Only Bitmap and MemoryStream data are disposed and set to null. Data of
						// any other type is left in place.
						if (Modes[Mode].FileList[i].Data.GetType() == typeof(Bitmap))
						{
							((Bitmap)Modes[Mode].FileList[i].Data).Dispose();
							Modes[Mode].FileList[i].Data = null;
						} else
						{
							if (Modes[Mode].FileList[i].Data.GetType() == typeof(MemoryStream))
							{
								((MemoryStream)Modes[Mode].FileList[i].Data).Dispose();
								Modes[Mode].FileList[i].Data = null;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Imports a file into the skin
		/// </summary>
		/// <param name="Name">Name of file to import over</param>
		/// <param name="Filename">Filename of file to use for imported file</param>
		public override void ImportFile(string Name, string Filename)
		{
			for (int i = 0; i < Modes[Mode].FileList.Length; i++)
			{
				// Name is the bare name, without directory or extension. Only the first matching
				// entry is used, and the method returns even when the extension is not handled,
				// leaving that entry as it was.
				if (RemovePath(RemoveExtension(Modes[Mode].FileList[i].Filename)) == Name)
				{
					FileInfo Info = new FileInfo(Filename);
					// Image.FromFile keeps the source file locked until the image is disposed.
					if (Info.Extension.ToUpper() == ".BMP" || Info.Extension.ToUpper() == ".PNG" || Info.Extension.ToUpper() == ".GIF")
					{
						ClearFile(Modes[Mode].FileList[i].Filename);
						Modes[Mode].FileList[i].Data = Image.FromFile(Filename);
					}
					if (Info.Extension.ToUpper() == ".INI" || Info.Extension.ToUpper() == ".MP3" || Info.Extension.ToUpper() == ".XML")
					{
						ClearFile(Modes[Mode].FileList[i].Filename);
						FileStream FS = new FileStream(Filename, FileMode.Open);
						byte[] Data = new byte[FS.Length];
						FS.Read(Data, 0, Data.Length);
						FS.Close();
						FS.Dispose();
						Modes[Mode].FileList[i].Data = new MemoryStream();
						((MemoryStream)Modes[Mode].FileList[i].Data).Write(Data, 0, Data.Length);
					}
					return;
				}
			}
		}

		/// <summary>
		/// Gets an image from the plugin
		/// </summary>
		/// <param name="Name">Name of image to get</param>
		/// <returns>Image object</returns>
		public override System.Drawing.Image GetImage(string Name)
		{
			for (int i = 0; i < Modes[Mode].FileList.Length; i++)
			{
				// Unknown or unloaded names give a 1x1 placeholder, never null. A loaded image is
				// returned as the stored object itself, not a copy.
				if (RemovePath(RemoveExtension(Modes[Mode].FileList[i].Filename)) == Name)
				{
					if (Modes[Mode].FileList[i].Data == null)
					{
						return (new Bitmap(1, 1));
					}
					return ((Image)Modes[Mode].FileList[i].Data);
				}
			}
			return (new Bitmap(1, 1));
		}

		/// <summary>
		/// Gets a memory stream of files
		/// </summary>
		/// <param name="Name">Name of file to get</param>
		/// <returns>Returns a memory stream of a non-image file</returns>
		public override MemoryStream GetStream(string Name)
		{
			for (int i = 0; i < Modes[Mode].FileList.Length; i++)
			{
				if (RemovePath(RemoveExtension(Modes[Mode].FileList[i].Filename)) == Name)
				{
					// Gives null for unknown names and for files that are not loaded.
					return ((MemoryStream)Modes[Mode].FileList[i].Data);
				}
			}
			return (null);
		}

		/// <summary>
		/// Checks if a file is valid
		/// </summary>
		/// <param name="Name">Name of file</param>
		/// <returns>True if file is valid, false if not</returns>
		public override bool IsFileValid(string Name)
		{
			for (int i = 0; i < Modes[Mode].FileList.Length; i++)
			{
				if (Modes[Mode].FileList[i].Filename == Name)
				{
					// Matches the full file name, unlike GetImage and GetStream, which use the
					// bare name.
					return (Modes[Mode].FileList[i].Data != null);
				}
			}
			return (false);
		}

		/// <summary>
		/// Removes the path from a filename
		/// </summary>
		/// <param name="Filename">Filename to strip</param>
		/// <returns>Stripped filename</returns>
		public string RemovePath(string Filename)
		{
			// Strips everything up to the first backslash only. For example, "a\b\c" gives "b\c".
			int Index = Filename.IndexOf('\\');
			if (Index > -1)
			{
				return (Filename.Substring(Index + 1, Filename.Length - Index - 1));
			} else return (Filename);
		}

		/// <summary>
		/// Program open skin maker based on a directory
		/// </summary>
		/// <param name="Name">Path to skin</param>
		public override void Open(string Name)
		{
			// The loop makes one extra pass (i equal to Length) for files in the skin directory
			// itself. Subdirectories are searched one level deep, and files not in the tree are
			// ignored.
			string [] Directories = Directory.GetDirectories(Name);
			for (int i = 0; i <= Directories.Length; i++)
			{
				string [] Files = null;
				string Path = "";
				if (i == Directories.Length)
				{
					Files = Directory.GetFiles(Name);
				} else {
					Files = Directory.GetFiles(Directories[i]);
					DirectoryInfo Dir = new DirectoryInfo(Directories[i]);
					Path = Dir.Name + "\\";
				}

				for (int j = 0; j < Files.Length; j++)
				{
					FileInfo Info = new FileInfo(Files[j]);
					for (int k = 0; k < Modes[Mode].FileList.Length; k++)
					{
						if (Modes[Mode].FileList[k].Filename.ToUpper() == Path.ToUpper() + Info.Name.ToUpper())
						{
							if (Info.Extension.ToUpper() == ".BMP" || Info.Extension.ToUpper() == ".PNG" || Info.Extension.ToUpper() == ".GIF")
							{
								Modes[Mode].FileList[k].Data = Image.FromFile(Files[j]);
							} else
							{
								// Files with any other extension are not loaded.
								if (Info.Extension.ToUpper() == ".MP3" || Info.Extension.ToUpper() == ".INI" || Info.Extension.ToUpper() == ".XML")
								{
									FileStream FS = new FileStream(Files[j], FileMode.Open);
									byte[] Data = new byte[FS.Length];
									FS.Read(Data, 0, Data.Length);
									FS.Close();
									FS.Dispose();
									Modes[Mode].FileList[k].Data = new MemoryStream();
									((MemoryStream)Modes[Mode].FileList[k].Data).Write(Data, 0, Data.Length);
								}
							}
							break;
						}
					}
				}
			}
		}

		public override void Initialize()
		{
		}
	}
}
