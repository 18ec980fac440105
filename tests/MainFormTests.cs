/*
 * Drives MainForm end to end through Skins: loading the plug-ins, opening a skin, importing,
 * clearing, saving to a new place and reopening, then checking pixels of the reopened pictures.
 * Each round trip builds a second MainForm before OpenSkin, so the checks see only what SaveSkin
 * wrote. Picture colours use channel values that are multiples of 8, which keep their value when
 * cut to five bits per channel.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;
using Xunit;
using DS_Skin_Maker;

public class MainFormTests
{
    [Fact]
    public void LoadsFourteenPluginsAndStartsANewSkinOfEach()
    {
        MainForm Form = Skins.NewSkin("R4");
        Assert.Equal(14, Form.Plugins.Count);
        foreach (PluginManager Manager in Form.Plugins)
        {
            // The same form starts a skin of each plug-in in turn, so every switch must rebuild
            // the tree and put that plug-in's name into the window title.
            Form.NewSkin(Manager);
            Assert.NotEmpty(Form.Tree.Nodes);
            Assert.Contains(Manager.Settings.Name, Form.Text);
        }
    }

    [Theory]
    [InlineData("DSision", "menu_config.ini", "top.bmp", "1.gif", "bottom.bmp")]
    [InlineData("YSMenu", "YSMenu.ini", "YSMenu1.bmp", "preview.png", "YSMenu2.bmp")]
    public void OpensImportsClearsSavesAndReopensAFolderSkin(string Type, string Settings, string Bmp, string Other, string Cleared)
    {
        string Folder = Skins.NewFolder(), Saved = Skins.NewFolder();
        ImageFormat OtherFormat = Other.EndsWith(".gif") ? ImageFormat.Gif : ImageFormat.Png;
        // An empty settings file is enough for OpenSkin here; the pictures beside it are what the
        // test reads back.
        File.WriteAllText(Path.Combine(Folder, Settings), "");
        Skins.Picture(Path.Combine(Folder, Bmp), 256, 192, Color.FromArgb(248, 0, 0), ImageFormat.Bmp);
        Skins.Picture(Path.Combine(Folder, Cleared), 256, 192, Color.FromArgb(0, 0, 248), ImageFormat.Bmp);
        MainForm Form = Skins.NewSkin(Type);

        Form.OpenSkin(Path.Combine(Folder, Settings));
        Assert.True(Form.Current.Plugin.IsFileValid(Bmp));
        // Other is not in the folder, so it starts invalid; importing it below makes it part of
        // the saved skin.
        Assert.False(Form.Current.Plugin.IsFileValid(Other));
        Form.ImportFile(Other, Skins.Picture(Path.Combine(Folder, "new" + Path.GetExtension(Other)), 32, 32, Color.FromArgb(0, 248, 0), OtherFormat));
        Form.ClearFile(Cleared);
        Form.SaveSkin(Path.Combine(Saved, Settings));

        Form = Skins.NewSkin(Type);
        Form.OpenSkin(Path.Combine(Saved, Settings));
        // GetImage is looked up by MainForm.GetKey of the file name, not by the file name itself.
        Assert.Equal(Color.FromArgb(248, 0, 0), ((Bitmap)Form.Current.Plugin.GetImage(MainForm.GetKey(Bmp))).GetPixel(10, 10));
        Assert.Equal(Color.FromArgb(0, 248, 0), ((Bitmap)Form.Current.Plugin.GetImage(MainForm.GetKey(Other))).GetPixel(10, 10));
        Assert.False(Form.Current.Plugin.IsFileValid(Cleared));
    }

    [Fact]
    public void MakesAKauraSkinSavesReopensAndExtractsIt()
    {
        // The Kaura folder is never created here, so SaveSkin has to write into a folder that does
        // not exist yet.
        string Folder = Skins.NewFolder(), Skin = Path.Combine(Skins.NewFolder(), "Kaura");
        MainForm Form = Skins.NewSkin("M3 Kaura");
        XmlDocument Tree = new XmlDocument();
        Tree.LoadXml(Form.Current.TreeXml);
        int Shade = 0;
        foreach (XmlNode Item in Tree.SelectNodes("//Item"))
        {
            string File = Item.Attributes["File"].InnerText;
            // Shade counts the items in tree order, so item n gets red 8 * (n % 32), running 0, 8,
            // ..., 248 and starting again at the 33rd item.
            Color Color = Color.FromArgb(8 * (Shade++ % 32), 64, 128);
            Form.ImportFile(File, Skins.Picture(Path.Combine(Folder, File), int.Parse(Item.Attributes["Width"].InnerText), int.Parse(Item.Attributes["Height"].InnerText), Color, ImageFormat.Bmp));
        }
        Form.SaveSkin(Path.Combine(Skin, "Kaura.skn"));

        Form = Skins.NewSkin("M3 Kaura");
        Form.OpenSkin(Path.Combine(Skin, "Kaura.skn"));
        Assert.Equal(Color.FromArgb(0, 64, 128), ((Bitmap)Form.Current.Plugin.GetImage("MainBG")).GetPixel(5, 5));
        // NDS_SR2 is the item with Shade 47: 8 * (47 % 32) = 120, the same as 8 * 47 % 256 = 376 -
        // 256.
        Assert.Equal(Color.FromArgb(8 * 47 % 256, 64, 128), ((Bitmap)Form.Current.Plugin.GetImage("NDS_SR2")).GetPixel(5, 5));
        Assert.True(Form.Current.Plugin.IsFileValid("DS Icon - Press Off.bmp"));

        string Extracted = Path.Combine(Folder, "extracted.bmp");
        Form.ExtractFile("MainBG.bmp", Extracted);
        using (Bitmap Picture = new Bitmap(Extracted))
        {
            // The extracted file keeps the size the tree gave MainBG when it was imported.
            Assert.Equal(new Size(256, 256), Picture.Size);
            Assert.Equal(Color.FromArgb(0, 64, 128), Picture.GetPixel(5, 5));
        }

        // A skin with most items never imported saves, and its skn keeps every picture in its place
        Skin = Path.Combine(Skins.NewFolder(), "Part");
        Form = Skins.NewSkin("M3 Kaura");
        Form.ImportFile("TouchPod Icon - Press On.bmp", Skins.Picture(Path.Combine(Folder, "icon.bmp"), 95, 47, Color.FromArgb(248, 0, 0), ImageFormat.Bmp));
        Form.ImportFile("OutLine.bmp", Skins.Picture(Path.Combine(Folder, "outline.bmp"), 16, 16, Color.FromArgb(0, 248, 0), ImageFormat.Bmp));
        Form.SaveSkin(Path.Combine(Skin, "Part.skn"));
        Form = Skins.NewSkin("M3 Kaura");
        Form.OpenSkin(Path.Combine(Skin, "Part.skn"));
        Assert.Equal(Color.FromArgb(248, 0, 0), ((Bitmap)Form.Current.Plugin.GetImage("TouchPod Icon - Press On")).GetPixel(5, 5));
        Assert.Equal(Color.FromArgb(0, 248, 0), ((Bitmap)Form.Current.Plugin.GetImage("OutLine")).GetPixel(5, 5));
        Assert.False(Form.Current.Plugin.IsFileValid("SubBG2.bmp"));
    }

    [Fact]
    public void SwitchingModeShowsThatModesTree()
    {
        MainForm Form = Skins.NewSkin("DSTwo");
        // Under Mono, Nodes.Clear() selects a node of the old tree once the tree has a handle
        Form.Show();
        Form.SelectMode(3);
        // Selecting a node of mode 3's tree before switching checks that the switch leaves no node
        // selected, not even one of the old tree.
        Form.Tree.SelectedNode = Form.Tree.Nodes[0];
        Form.SelectMode(1);
        Assert.Equal(1, Form.Current.CurrentMode);
        Assert.Equal(2, Form.Tree.Nodes.Count);
        Assert.Equal("Backgrounds", Form.Tree.Nodes[0].Text);
        Assert.Equal("up_bk", Form.Tree.Nodes[0].Nodes[0].Text);
        Assert.Null(Form.Tree.SelectedNode);
    }
}
