using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using DSSM_SDK;

namespace DS_Skin_Maker
{
    /// <summary>
    /// The Skin Maker's side of one plug-in: records what the plug-in tells it
    /// about its modes, trees and settings files.
    /// </summary>
    public class PluginManager : IPluginManager
    {
        public IPlugin Plugin;
        public PluginSettings Settings;
        public Mode[] Modes;
        public int CurrentMode;

        public PluginManager(IPlugin Plugin)
        {
            this.Plugin = Plugin;
            // The plug-in gets this manager before Settings is assigned, so modes, trees and files
            // it reports during Initialize are recorded on this instance.
            Settings = Plugin.Initialize(this);
        }

        /// <summary>
        /// Creates a manager for each public, non-abstract plug-in class in the DLLs of a folder.
        /// </summary>
        /// <param name="Folder">Folder of plug-in DLLs</param>
        /// <returns>One manager a plug-in</returns>
        public static List<PluginManager> LoadPlugins(string Folder)
        {
            List<PluginManager> Plugins = new List<PluginManager>();
            string[] Files = Directory.GetFiles(Folder, "*.dll");
            // GetFiles has no fixed order, so sorting makes plug-ins load in file name order on
            // every run.
            Array.Sort(Files);
            foreach (string File in Files)
            {
                // An exception from loading a DLL, listing its types or running a plug-in
                // constructor propagates, and then no list is returned.
                foreach (Type Type in Assembly.LoadFrom(File).GetTypes())
                {
                    // IsPublic is false for nested types, so only top-level public classes count.
                    // Activator needs a public parameterless constructor on each.
                    if (Type.IsPublic && !Type.IsAbstract && typeof(IPlugin).IsAssignableFrom(Type))
                    {
                        Plugins.Add(new PluginManager((IPlugin)Activator.CreateInstance(Type)));
                    }
                }
            }
            return (Plugins);
        }

        /// <summary>
        /// The tree of the current mode.
        /// </summary>
        public string TreeXml
        {
            get
            {
                // Valid only after CreateModes, with CurrentMode inside Modes.
                return (Modes[CurrentMode].TreeXml);
            }
        }

        /// <summary>
        /// Gets the default settings XML of a file in the current mode.
        /// </summary>
        /// <param name="Name">File name</param>
        /// <returns>Settings XML, or null when the plug-in set none</returns>
        public string GetINIFile(string Name)
        {
            foreach (INIFile File in Modes[CurrentMode].INIFiles)
            {
                if (File.Filename == Name)
                {
                    return (File.DefaultString);
                }
            }
            // With a repeated name, the first one set wins.
            return (null);
        }

        public void CreateModes(Guid GUID, int Count)
        {
            // Replaces any earlier modes. Each mode starts with an empty file list and a null
            // tree.
            Modes = new Mode[Count];
            for (int i = 0; i < Count; i++)
            {
                Modes[i].INIFiles = new List<INIFile>();
            }
        }

        public void SelectMode(Guid GUID, int Mode)
        {
            // Stored as given. An index outside Modes fails only when Modes is next indexed.
            CurrentMode = Mode;
        }

        public void SetTreeNodes(Guid GUID, string Xml)
        {
            // Goes to the mode selected last, so SelectMode must come first.
            Modes[CurrentMode].TreeXml = Xml;
        }

        public void SetINIFile(Guid GUID, string Name, string Xml)
        {
            INIFile File = new INIFile();
            File.Filename = Name;
            File.DefaultString = Xml;
            // Appends even when the name is already there, and GetINIFile keeps returning the
            // first entry.
            Modes[CurrentMode].INIFiles.Add(File);
        }
    }
}
