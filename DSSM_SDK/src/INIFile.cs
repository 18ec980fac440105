namespace DSSM_SDK
{
    /// <summary>
    /// Describes an INI file.
    /// </summary>
    public struct INIFile
    {
        /// <summary>
        /// The filename of the INI file.
        /// </summary>
        public string Filename;

        /// <summary>
        /// The default INI string if it does not exist.
        /// </summary>
        public string DefaultString;
    }
}
