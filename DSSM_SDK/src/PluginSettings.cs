namespace DSSM_SDK
{
    public class PluginSettings
    {
        public string Name;
        /// <summary>
        /// 0: the skin is one file, and Open and Save take its path. Any other
        /// value: the skin is a folder, and Open and Save take the folder.
        /// </summary>
        public int SkinType;
        public string Filter;
        /// <summary>
        /// Both extraction flags default to false, so a plugin that leaves them alone gets neither.
        /// </summary>
        public bool CanExtract = false;
        public bool CanExtractRaw = false;
        public string[] Modes = null;
        public string[] ToolMenuItems = null;
    }
}
