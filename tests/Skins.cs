/*
 * Gives the tests a MainForm loaded with the plug-ins of bin\Plugins and set to a new skin of a
 * named plug-in, a fresh temporary folder, and solid-colour pictures written to disk. Tests run
 * one at a time because the Moonshell2 test changes the process's current directory and copies
 * files into the program's folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DS_Skin_Maker;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the tests share: the program's window with the plug-ins of bin\Plugins\, and files made for a test.
/// </summary>
public static class Skins
{
    public static MainForm NewSkin(string Type)
    {
        MainForm Form = new MainForm(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin", "Plugins"));
        // Find gives null when no plug-in has that name.
        Form.NewSkin(Form.Plugins.Find(Manager => Manager.Settings.Name == Type));
        return Form;
    }

    public static string NewFolder()
    {
        string Folder = Path.Combine(Path.GetTempPath(), "dssm-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Folder);
        return Folder;
    }

    public static string Picture(string Filename, int Width, int Height, Color Color, ImageFormat Format)
    {
        using (Bitmap Picture = new Bitmap(Width, Height))
        {
            using (Graphics G = Graphics.FromImage(Picture))
            {
                G.Clear(Color);
            }
            Picture.Save(Filename, Format);
        }
        // The path is returned so a call can be passed straight to ImportFile.
        return Filename;
    }
}
