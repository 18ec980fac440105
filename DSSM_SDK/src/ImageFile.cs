namespace DSSM_SDK
{
    /// <summary>
    /// Describes an image file.
    /// </summary>
    public struct ImageFile
    {
        /// <summary>
        /// The filename of the image.
        /// </summary>
        public string Filename;

        /// <summary>
        /// This is the image data.
        /// </summary>
        public object Data;
    }
}
