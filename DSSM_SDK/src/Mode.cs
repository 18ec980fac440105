using System.Collections.Generic;

namespace DSSM_SDK
{
    /// <summary>
    /// Describes a mode in the manager.
    /// </summary>
    public struct Mode
    {
        /// <summary>
        /// Treeview data
        /// </summary>
        public string TreeXml;

        /// <summary>
        /// File list.
        /// </summary>
        public ImageFile[] FileList;

        /// <summary>
        /// List of ini files for this mode.
        /// </summary>
        public List<INIFile> INIFiles;
    }
}
