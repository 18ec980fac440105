using System;
using System.IO;
using System.Windows.Forms;

namespace DS_Skin_Maker
{
    static class Program
    {
        /// <summary>
        /// Starts the Skin Maker with the plug-ins in the Plugins folder beside it.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Must run before any form is created, or the style is not applied.
            Application.EnableVisualStyles();
            // StartupPath is the executable's folder, so the working directory does not affect
            // where plug-ins are found.
            Application.Run(new MainForm(Path.Combine(Application.StartupPath, "Plugins")));
        }
    }
}
