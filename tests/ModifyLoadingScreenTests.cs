/*
 * Checks that SaveLoadingScreen turns a 64 by 48 PNG into a 256 by 192 BMP whose centre pixel
 * keeps the picture's colour.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;
using DSTwo;

public class ModifyLoadingScreenTests
{
    [Fact]
    public void SavesThePictureAsA256By192Bmp()
    {
        string Folder = Skins.NewFolder(), Saved = Path.Combine(Folder, "loading.bmp");
        ModifyLoadingScreen.SaveLoadingScreen(Skins.Picture(Path.Combine(Folder, "picture.png"), 64, 48, Color.FromArgb(0, 128, 248), ImageFormat.Png), Saved);
        using (Bitmap Picture = new Bitmap(Saved))
        {
            // Formats are compared by Guid, as RawFormat need not be the same object as
            // ImageFormat.Bmp.
            Assert.Equal(ImageFormat.Bmp.Guid, Picture.RawFormat.Guid);
            Assert.Equal(new Size(256, 192), Picture.Size);
            Assert.Equal(Color.FromArgb(0, 128, 248), Picture.GetPixel(128, 96));
        }
    }
}
