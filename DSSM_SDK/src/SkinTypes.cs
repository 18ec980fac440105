namespace DSSM_SDK
{
    /// <summary>
    /// Values of PluginSettings.SkinType. 0: the skin is one file, and Open and
    /// Save take its path. Any other value: the skin is a folder, and Open and
    /// Save take the folder.
    /// </summary>
    public static class SkinTypes
    {
        /// <summary>
        /// A folder of pictures that holds a .skn of the folder's name (M3 Kaura).
        /// </summary>
        public const int ARGB_NDS = 2;
    }

    /// <summary>
    /// Skin types of the MoonShell2 .skn package.
    /// </summary>
    public static class A8Type
    {
        /// <summary>
        /// The skin is one .skn file.
        /// </summary>
        public const int A8_Default = 0;
    }
}
