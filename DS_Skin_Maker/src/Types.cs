/*
 * Plain data structs: a rectangle with a mode string and two integers, and a filename with its
 * image.
 */
using System.Drawing;
using System.Xml.Serialization;

namespace DS_Skin_Maker
{
    public struct HitZone
    {
        public Rectangle Rect;
        public string Mode;
        public int Highlight, MouseOver;
    }

    public struct PreviewImage
    {
        public string Filename;
        public Image Image;
    }
}
