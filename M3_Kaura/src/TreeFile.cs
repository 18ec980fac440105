/*
 * Holds one tree Item's file name and pixel size for KauraSkin.Init.
 */
namespace M3_Kaura
{
	public struct TreeFile
	{
		public string Filename;
		public int Width, Height;
	}
}
