using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace DSSM_SDK
{
	/// <summary>
	/// Base plugin that forwards calls to the manager, keyed by the concrete type's GUID. Manager
	/// stays null until Initialize(IPluginManager) runs, so every manager call depends on that
	/// happening first.
	/// </summary>
	public class Plugin : IPlugin
	{
		/// <summary>
		/// A link to the Skin Maker plugin interface
		/// </summary>
		private IPluginManager Manager;

		/// <summary>
		/// The mode the plugin will operate in for this session. This is Mode 0
		/// by default.
		/// </summary>
		public int Mode;
		
		/// <summary>
		/// The state that will be passed through to the Skin Maker
		/// </summary>
		public PluginSettings Settings = new PluginSettings();

		/// <summary>
		/// Master XML Tree View list
		/// </summary>
		public string TreeXml = "";

		/// <summary>
		/// Set this to true if you want the Skin Maker to change underscores to
		/// spaces in INI sections.
		/// Example : The_Keys_of_Enlightenment becomes "The Keys of Enlightenment"
		/// </summary>
		public bool UnderlineRemove = true;

		/// <summary>
		/// Plugin constructor
		/// </summary>
		public Plugin()
		{

		}

		/// <summary>
		/// Called by the Skin Maker to receive an image
		/// </summary>
		/// <param name="Name">Name of the image</param>
		/// <returns>Image object. Return null if not found.</returns>
		public virtual Image GetImage(string Name)
		{
			return (null);
		}

		/// <summary>
		/// Sets the master TreeView XML data in the manager
		/// Required when a skin is loaded without with a custom Master tree
		/// </summary>
		/// <param name="Xml">XML Tree View data</param>
		public virtual void SetTreeNodes(string Xml)
		{
			// Keyed by the GUID of the derived type, not Plugin's own.
			Manager.SetTreeNodes(GetType().GUID, Xml);
		}

		/// <summary>
		/// Sets the INI file for customization related to an image
		/// </summary>
		/// <param name="Name">Name of image</param>
		/// <param name="Xml">Xml INI file content</param>
		public void SetINIFile(string Name, string Xml)
		{
			Manager.SetINIFile(GetType().GUID, Name, Xml);
		}

		/// <summary>
		/// Extracts filenames from xml data
		/// </summary>
		/// <param name="Files">Generic list to store filenames</param>
		/// <param name="List">Current top-level of xml tree</param>
		private void GetTreeFilenamesRecursive(List <string> Files, XmlNodeList List)
		{
			// Any element named Item counts as a file and its children are not searched. Other
			// nodes are searched recursively. Duplicate File values are kept.
			foreach (XmlNode Node in List)
			{
				if (Node.Name == "Item")
				{
					// An Item element must carry a File attribute.
					Files.Add(Node.Attributes["File"].InnerText);
				} else
				{
					GetTreeFilenamesRecursive(Files, Node.ChildNodes);
				}
			}
		}
		
		/// <summary>
		/// Returns a list of files used by a tree view
		/// </summary>
		/// <param name="TreeXml">Xml tree list</param>
		/// <returns>List of filenames</returns>
		public List <string> GetTreeFilenames(string TreeXml)
		{
			XmlDocument Doc = new XmlDocument();
			Doc.LoadXml(TreeXml);

			List<string> Files = new List<string>();
			// The tree's root element must be <Items>.
			GetTreeFilenamesRecursive(Files, Doc.SelectSingleNode("/Items").ChildNodes);
			
			return(Files);
		}

		/// <summary>
		/// Called by the Skin Maker to check for validity of a file
		/// </summary>
		/// <param name="Name">Name of file/image</param>
		/// <returns>True if file is valid</returns>
		public virtual bool IsFileValid(string Name)
		{
			return (false);
		}

		/// <summary>
		/// Imports a file into the skin
		/// </summary>
		/// <param name="Name">Name of file to import over</param>
		/// <param name="Filename">Filename of file to use for imported file</param>
		public virtual void ImportFile(string Name, string Filename)
		{

		}

		/// <summary>
		/// Clears an imported tree
		/// </summary>
		/// <param name="Name">Name of file to clear</param>
		public virtual void ClearFile(string Name)
		{

		}

		/// <summary>
		/// Creates a set amount of modes for a plugin
		/// </summary>
		/// <param name="Count">Amount of modes to create</param>
		public virtual void CreateModes(int Count)
		{
			Manager.CreateModes(GetType().GUID, Count);
		}

		/// <summary>
		/// Selects a mode for the current plugin session. Mode 0 by default.
		/// </summary>
		/// <param name="Mode">Mode to activate</param>
		public void SelectMode(int Mode)
		{
			Manager.SelectMode(GetType().GUID, Mode);
			// The local Mode changes only after the manager has been told.
			this.Mode = Mode;
		}

		/// <summary>
		/// Initializes the plugin
		/// </summary>
		/// <param name="Manager">Plugin manager callback interface</param>
		/// <returns>Settings of the plugin</returns>
		public PluginSettings Initialize(IPluginManager Manager)
		{
			// Constructor was called when the DLL was loaded so we have to
			// duplicate a few steps here
			this.Manager = Manager;
			// Manager has to be set before these calls, and both run before the derived
			// Initialize, so that code sees Modes[0] selected.
			CreateModes(1);
			SelectMode(0);

			// Plugin should copy the callback interface somewhere so it can use it later

			// Plugin uses this to let the Skin Maker know about it's capabilities.
			// The plugin can also do other stuff here like load graphics so it doesn't have
			// to do it during the rest of its lifetime.
			Initialize();

			return (Settings);
		}

		/// <summary>
		/// Called to save graphic files.
		/// This is pretty straight-forward for an image file, but:
		/// For other things (skinfiles, ini, etc.), it'd be best to save the data
		/// to the appropriate file, use a different program to manipulate it
		/// (Skinedit), then copy it back into the data variable. This way the user
		/// loses nothing when going back and forth.
		/// </summary>
		/// <param name="Name">Name of file to save</param>
		/// <param name="Filename">Path to save file as</param>
		public virtual void ExtractFile(string Name, string Filename)
		{
			
		}

		/// <summary>
		/// Save a file in it's original format e.g. "Arrow_Moving.png"
		/// </summary>
		/// <param name="Name">Name of file</param>
		/// <param name="Filename">Path and filename of destination</param>
		public virtual void ExtractRawFile(string Name, string Filename)
		{

		}

		/// <summary>
		/// Called to create an INI file
		/// </summary>
		public virtual void CreateINIFile(string Name, XmlDocument Xml)
		{
			
		}

		/// <summary>
		/// Converts XML data contents to an INI file
		/// </summary>
		/// <param name="Xml">XML Document to convert from</param>
		/// <returns>A string of data representing an INI file</returns>
		public string CreateINIFromXml(XmlDocument Xml)
		{
			// A null document gives an empty string.
			if (Xml == null)
			{
				return ("");
			}
			string Value = "; Created using DS Skin Maker by Solnonex\r\n";
						
			foreach(XmlNode Node in Xml.SelectSingleNode("/INI").ChildNodes)
			{
				string DefaultString;

				// _Settings holds keys that come before any header, and they are written without
				// one. Reaching it restarts the output with a '#' line, so it must be the first
				// section or the sections before it are dropped.
				if (Node.Name != "_Settings")
				{
					// For example, user_name is written as "[user name]".
					DefaultString = Node.Name.Replace('_', ' ');
					if (UnderlineRemove == false)
					{
						DefaultString = Node.Name;
					}

					Value += "\r\n[" + DefaultString + "]\r\n\r\n";
				} else {
					Value = "# Created using DS Skin Maker by Solnonex\r\n";
				}

				foreach(XmlNode ItemNode in Node.ChildNodes)
				{
					// Each item gives one "Name=Default" line, for example "x=22".
					Value += (ItemNode.Attributes["Name"].InnerText + "=" + ItemNode.Attributes["Default"].InnerText + "\r\n");
				}
			}
			return (Value);
		}

		/// <summary>
		/// Creates XML data from the contents of an INI file
		/// </summary>
		/// <param name="INIFile">INI string to derive values from</param>
		/// <param name="OriginalXml">Original Xml to copy data from</param>
		/// <returns>Xml file updated with new values</returns>
		public XmlDocument CreateXmlFromINI(string INIFile, string OriginalXml)
		{
			// The template is used only to look up Type. The result holds only keys found in both
			// the file and the template, in file order. Template keys missing from the file are
			// not in the result.
			XmlDocument Xml = new XmlDocument();
			Xml.LoadXml(OriginalXml);
			string CurrentString = "";
			string XmlString = "<INI>";
			string Category = "";
			bool FoundCategory = false;

			// Take data from file and place it into the inifile.Sections list
			for (int i = 0; i < INIFile.Length; i++)
			{
				// Lines are built one char at a time, so a last line without a newline is still
				// processed.
				CurrentString += INIFile[i];
				// Found a line, or the last one - process it
				if (CurrentString[CurrentString.Length - 1] == '\n' || i == INIFile.Length - 1)
				{
					CurrentString = CurrentString.Trim();
					// Only process lines with information
					if (CurrentString != "")
					{
						// Only process lines that aren't comments
						if (CurrentString[0] != ';' && CurrentString.Length >= 2 && CurrentString.Substring(0, 2) != "//" && CurrentString[0] != '#')
						{
							// Check for a category
							if (CurrentString[0] == '[')
							{
								// End the last section
								if (Category != "")
								{
									XmlString += "</" + Category.Replace(' ', '_') + ">\r\n";
								} else if (FoundCategory)
								{
									// or the settings before the first section
									XmlString += "</_Settings>\r\n";
									FoundCategory = false;
								}
								// Get new section name
								Category = CurrentString.Substring(1, CurrentString.Length - 2);
								XmlString += "<" + Category.Replace(' ', '_') + ">\r\n";
							} else {
								// Get item data
								string[] Split = CurrentString.Split('=');
								if (Split.Length > 2)
								{
									string[] OldSplit = new string[2];
									for (int q = 2; q < Split.Length; q++)
									{
										Split[1] += (" = " + Split[q]);
									}
									OldSplit[0] = Split[0];
									OldSplit[1] = Split[1];
									Split = OldSplit;
								}
								if (Split.Length == 2)
								{
									Split[0] = Split[0].Trim();
									Split[1] = Split[1].Trim();
									// Escaped so the value fits inside the single-quoted Default
									// attribute.
									Split[1] = Split[1].Replace("&", "&amp;").Replace("'", "&apos;").Replace("<", "&lt;").Replace(">", "&gt;");
									string Type = "";

									try
									{
										// First try to see if the item already exists in a category
										if (Category != "")
										{
											// A section missing from the template makes
											// SelectSingleNode return null, and the resulting
											// NullReferenceException skips the item. A key missing
											// from the section leaves Type empty, so the item is
											// also skipped.
											foreach (XmlNode Node in Xml.SelectSingleNode("/INI/" + Category.Replace(' ', '_')).ChildNodes)
											{
												if (Node.Attributes["Name"].InnerText == Split[0])
												{
													Type = Node.Attributes["Type"].InnerText;
													break;
												}
											}
										} else {
											// See if it exists in the default root
											if (XmlString == "<INI>")
											{
												// We need to create settings
												Category = "";
												FoundCategory = true;
												XmlString += "<_Settings>\r\n";
											}

											foreach (XmlNode Node in Xml.SelectSingleNode("/INI/_Settings").ChildNodes)
											{
												if (Node.Attributes["Name"].InnerText == Split[0])
												{
													Type = Node.Attributes["Type"].InnerText;
													break;
												}
											}
										}
										// If we found a valid type in the original file
										if (Type != "")
										{
											XmlString += "<Item Name='" + Split[0] + "' Type='" + Type + "' Default='" + Split[1] + "'/>";
										}
									} catch (NullReferenceException)
									{
										// If things aren't lookin' right, ignore any invalid
										// categories, or user-tampered files
									}
								}
							}
						}
						CurrentString = "";
					}
				}
			}
			// Closes whichever section is still open at the end of the file.
			if (FoundCategory)
			{
				Category = "_Settings";
			}
			if (Category != "")
			{
				XmlString += "</" + Category.Replace(' ', '_') + ">\r\n";
			}
			XmlString += "</INI>";
			// Replaces the template contents with the rebuilt document.
			Xml.LoadXml(XmlString);
			return (Xml);
		}

		/// <summary>
		/// Gets a memory stream of files
		/// </summary>
		/// <param name="Name">Name of file to get</param>
		/// <returns>Returns a memory stream of a non-image file</returns>
		public virtual MemoryStream GetStream(string Name)
		{
			return (null);
		}

		/// <summary>
		/// Called when the user has selected this plugin in the Tool menu.
		/// </summary>
		/// <param name="Name">Name of plugin to be activated</param>
		public virtual void ActivateTool(string Name)
		{

		}

		/// <summary>
		/// Load plugin's image.xml data manually (during initialization only!)
		/// eg: byte array Load("image.xml");
		/// </summary>
		public virtual void Initialize()
		{
			
		}

		/// <summary>
		/// Opens a skin directory and reads in graphics.
		/// Report errors and messages through plugin manager.
		/// Your program can be as shitty as you want.
		/// In the worst case scenario, the user saves a corrupt skin, and
		/// the more powerful Original DS Skin Maker tells them to fuck off.
		/// </summary>
		public virtual void Open(string Name)
		{
			
		}

		/// <summary>
		/// Makes sure all of the files are in the directory
		/// Called when the skin needs saving
		/// </summary>
		public virtual void Save(string Name)
		{
			
		}

		/// <summary>
		/// Prepares and clears data for the skin for a new skin.
		/// </summary>
		public virtual void Clear()
		{
			
		}

		/// <summary>
		/// Loads INI file
		/// </summary>
		/// <param name="Name">File name</param>
		/// <returns>XML representation of file</returns>
		public virtual XmlDocument LoadINI(string Name)
		{
			return (null);
		}
	}

	
}
