using System.Linq;
using System.Drawing;
using System.IO;
using System.Xml;

namespace DSSM_SDK
{
    /// <summary>
    /// Describes a plugin that handles unique game data
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// Sets the mode (Skin) you are currently using.
        /// </summary>
        void SelectMode(int Mode);

        /// <summary>
        /// Initializes the plugin. It must return the plugin settings.
        /// </summary>
        PluginSettings Initialize(IPluginManager Manager);

        /// <summary>
        /// Gets an image.
        /// </summary>
        System.Drawing.Image GetImage(string Name);

        /// <summary>
        /// Gets a stream.
        /// </summary>
        System.IO.MemoryStream GetStream(string Name);

        /// <summary>
        /// Retrieves wether this file is valid or not.
        /// </summary>
        bool IsFileValid(string Name);

        /// <summary>
        /// Imports a file as raw.
        /// </summary>
        void ImportFile(string Name, string Filename);

        /// <summary>
        /// Exports the file as PNG.
        /// </summary>
        void ExtractFile(string Name, string Filename);

        /// <summary>
        /// Exports the file as raw.
        /// </summary>
        void ExtractRawFile(string Name, string Filename);

        /// <summary>
        /// Clears the specified file from memory.
        /// </summary>
        void ClearFile(string Name);

        /// <summary>
        /// Creates an XML configuration file for the manager to use.
        /// </summary>
        void CreateINIFile(string Name, XmlDocument Xml);

        /// <summary>
        /// Saves all files (including INI files) to disk.
        /// </summary>
        void Save(string Name);

        /// <summary>
        /// Opens all files (including INI files), and applies data to disk.
        /// </summary>
        void Open(string Name);

        /// <summary>
        /// Clears the entire plugin. It can no longer be used after this is called.
        /// </summary>
        void Clear();

        /// <summary>
        /// Activates a specified tool in the tool menu.
        /// </summary>
        void ActivateTool(string Name);

        /// <summary>
        /// Loads an XML ini file with the specified name.
        /// </summary>
        XmlDocument LoadINI(string Name);
    }
}
