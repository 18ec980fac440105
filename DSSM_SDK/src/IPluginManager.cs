using System;

namespace DSSM_SDK
{
    /// <summary>
    /// Handles the Plugin Manager's side of the interface.
    /// </summary>
    public interface IPluginManager
    {
        /// <summary>
        /// If the skin uses TreeViews, set the XML.
        /// </summary>
        void SetTreeNodes(Guid GUID, string Xml);

        /// <summary>
        /// Sets the INI file xml for the specified mode.
        /// </summary>
        void SetINIFile(Guid GUID, string Name, string Xml);

        /// <summary>
        /// Create modes.
        /// </summary>
        void CreateModes(Guid GUID, int Count);

        /// <summary>
        /// Select mode. This is not like the Initialize procedure and it actually does get run after initalization.
        /// </summary>
        void SelectMode(Guid GUID, int Mode);
    }
}
