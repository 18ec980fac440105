/*
 * Builds Moonshell2-type skins in which every image item holds a picture whose colour is worked
 * out from its size, then checks saving through the external makeskin packer, reopening,
 * extracting and raw extraction. Saving needs the packer and its list beside the program and the
 * current directory set to the program's folder; the test sets both up and undoes them in finally,
 * since the current directory is shared by the whole process.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using DS_Skin_Maker;

public class Moonshell2Tests
{
    /// <summary>
    /// The same bin folder whose Plugins the forms load; the packer and its list are copied from
    /// here.
    /// </summary>
    static string Bin = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin");

    /// <summary>
    /// Imports a picture into every item of a new skin, coloured by its size; the first column of TGF items is transparent.
    /// </summary>
    static MainForm MakeSkin(string Type, string Folder)
    {
        MainForm Form = Skins.NewSkin(Type);
        XmlDocument Tree = new XmlDocument();
        Tree.LoadXml(Form.Current.TreeXml);
        foreach (XmlNode Item in Tree.SelectNodes("//Item[@Type='Image']"))
        {
            string File = Item.Attributes["File"].InnerText, Picture = Path.Combine(Folder, MainForm.GetKey(File) + ".png");
            int Width = int.Parse(Item.Attributes["Width"].InnerText), Height = int.Parse(Item.Attributes["Height"].InnerText);
            // Worked: Custom_TopMsg at 256 by 192 gives red 256 & 0xF8 = 0 and green 192 & 0xF8 =
            // 192, the (0, 192, 160) checked after reopening; cmps_Ok's expected (16, 16, 160)
            // follows the same way from its size.
            Skins.Picture(Picture, Width, Height, Color.FromArgb(Width & 0xF8, Height & 0xF8, 160), ImageFormat.Png);
            if (File.EndsWith(".tgf"))
            {
                using (Bitmap Half = new Bitmap(Picture))
                {
                    for (int y = 0; y < Half.Height; y++)
                    {
                        Half.SetPixel(0, y, Color.Transparent);
                    }
                    // The copy with a transparent first column is saved under a second .png name,
                    // so the opaque original is not written over while Half still holds it open.
                    Half.Save(Picture + ".png", ImageFormat.Png);
                }
                Picture += ".png";
            }
            Form.ImportFile(File, Picture);
        }
        File.WriteAllText(Path.Combine(Folder, "colortbl.ini"), "[TextView]\r\nMainText=102030\r\n");
        // colortbl.ini is imported as a raw item, so the test can check it both as settings and
        // byte for byte.
        Form.ImportFile("colortbl.ini", Path.Combine(Folder, "colortbl.ini"));
        return Form;
    }

    [Theory]
    [InlineData("Moonshell2")]
    [InlineData("M3 Sakura")]
    public void SavesThroughMakeskinAndReopens(string Type)
    {
        // Moonshell2Skin.Save runs makeskin_moonshell2.exe beside the program, with its list,
        // from the program's folder, where the program is started
        string[] Tools = { "makeskin_moonshell2.exe", "Moonshell2.lst" }, Started = { Environment.CurrentDirectory };
        Environment.CurrentDirectory = Application.StartupPath;
        foreach (string Tool in Tools)
        {
            // Copies overwrite, so tools left by an earlier run do not make the copy fail.
            File.Copy(Path.Combine(Bin, Tool), Path.Combine(Application.StartupPath, Tool), true);
        }
        try
        {
            string Folder = Skins.NewFolder(), Skin = Path.Combine(Folder, "skin.skn");
            MainForm Form = MakeSkin(Type, Folder);
            Form.SaveSkin(Skin);
            Form.ImportFile("SB_BG.tgf", Skins.Picture(Path.Combine(Folder, "changed.png"), 14, 192, Color.FromArgb(248, 248, 0), ImageFormat.Png));
            // The second save writes over the skn made by the first, with SB_BG replaced by a
            // yellow picture.
            Form.SaveSkin(Skin);

            Form = Skins.NewSkin(Type);
            Form.OpenSkin(Skin);
            XmlDocument Tree = new XmlDocument();
            Tree.LoadXml(Form.Current.TreeXml);
            foreach (XmlNode Item in Tree.SelectNodes("//Item"))
            {
                Assert.True(Form.Current.Plugin.IsFileValid(Item.Attributes["File"].InnerText), Item.Attributes["File"].InnerText);
            }
            Bitmap Picture = (Bitmap)Form.Current.Plugin.GetImage("Custom_TopMsg");
            Assert.Equal(new Size(256, 192), Picture.Size);
            Assert.Equal(Color.FromArgb(0, 192, 160), Picture.GetPixel(5, 5));
            Picture = (Bitmap)Form.Current.Plugin.GetImage("cmps_Ok");
            // The reopened TGF picture carries alpha 248 where it was opaque and 0 in the first
            // column made transparent in MakeSkin.
            Assert.Equal(Color.FromArgb(248, 16, 16, 160), Picture.GetPixel(5, 5));
            Assert.Equal(0, Picture.GetPixel(0, 5).A);
            Assert.Equal(Color.FromArgb(248, 248, 248, 0), ((Bitmap)Form.Current.Plugin.GetImage("SB_BG")).GetPixel(5, 5));
            Assert.Equal("102030", Form.Current.Plugin.LoadINI("colortbl.ini").SelectSingleNode("/INI/TextView/Item[@Name='MainText']/@Default").Value);

            // An item that is not in the skin is left out of it
            Form.ClearFile("cmps_Ok.tgf");
            Form.SaveSkin(Skin);
            Form = Skins.NewSkin(Type);
            Form.OpenSkin(Skin);
            Assert.False(Form.Current.Plugin.IsFileValid("cmps_Ok.tgf"));
            Assert.True(Form.Current.Plugin.IsFileValid("SB_BG.tgf"));

            // When the packer writes nothing, the skin that was there stays
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Skin.skn"));
            Assert.ThrowsAny<IOException>(() => Form.SaveSkin(Skin));
            Directory.Delete(Path.Combine(Application.StartupPath, "Skin.skn"));
            Form = Skins.NewSkin(Type);
            Form.OpenSkin(Skin);
            Assert.True(Form.Current.Plugin.IsFileValid("SB_BG.tgf"));
        }
        finally
        {
            Environment.CurrentDirectory = Started[0];
            // MakeSkin.lst is not copied by the test but is deleted too; File.Delete does nothing
            // when a file is missing.
            foreach (string Tool in new[] { "makeskin_moonshell2.exe", "Moonshell2.lst", "MakeSkin.lst" })
            {
                File.Delete(Path.Combine(Application.StartupPath, Tool));
            }
        }
    }

    [Fact]
    public void ExtractsPicturesAndRawItems()
    {
        string Folder = Skins.NewFolder();
        MainForm Form = MakeSkin("Moonshell2", Folder);

        Form.ExtractFile("Custom_TopMsg.b15", Path.Combine(Folder, "out.b15"));
        // Extracting to a .b15 name yields a picture under the .bmp name, and .tgf yields one
        // under .png.
        using (Bitmap Picture = new Bitmap(Path.Combine(Folder, "out.bmp")))
        {
            Assert.Equal(Color.FromArgb(0, 192, 160), Picture.GetPixel(5, 5));
        }
        Form.ExtractFile("cmps_Ok.tgf", Path.Combine(Folder, "out.tgf"));
        using (Bitmap Picture = new Bitmap(Path.Combine(Folder, "out.png")))
        {
            Assert.Equal(Color.FromArgb(248, 16, 16, 160), Picture.GetPixel(5, 5));
        }
        Form.ExtractRawFile("cmps_Ok.tgf", Path.Combine(Folder, "raw.tgf"));
        byte[] Raw = File.ReadAllBytes(Path.Combine(Folder, "raw.tgf"));
        Assert.Equal(new byte[] { 16, 0, 16, 0 }, new ArraySegment<byte>(Raw, 0, 4));
        Form.ExtractRawFile("colortbl.ini", Path.Combine(Folder, "raw.ini"));
        Assert.Equal("[TextView]\r\nMainText=102030\r\n", File.ReadAllText(Path.Combine(Folder, "raw.ini")));

        // A B15 picture whose rows are not a whole number of words wide
        Form.ImportFile("Custom_TopMsg.b15", Skins.Picture(Path.Combine(Folder, "narrow.png"), 10, 4, Color.FromArgb(248, 0, 0), ImageFormat.Png));
        // Row 1, column 0 is the first pixel after the first row, so a wrong row width would show
        // here.
        Assert.Equal(Color.FromArgb(248, 0, 0), ((Bitmap)Form.Current.Plugin.GetImage("Custom_TopMsg")).GetPixel(0, 1));
    }
}
