namespace DSSM_SDK
{
    public class PluginSettings
    {
        public string Name;
        public int SkinType;
        public string Filter;
        public bool CanExtract = false;
        public bool CanExtractRaw = false;
        public string[] Modes = null;
        public string[] ToolMenuItems = null;
    }
}
