using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace DSTwo
{
    /// <summary>
    /// The Modify Loading Screen tool: shows a picture at the DS screen size and
    /// saves it as the 256x192 BMP of a loading screen.
    /// </summary>
    public class ModifyLoadingScreen : Form
    {
        private PictureBox Preview = new PictureBox();
        private Button OpenButton = new Button();
        private Button SaveButton = new Button();
        private string Picture;

        public ModifyLoadingScreen()
        {
            Text = "Modify Loading Screen";
            // Margins of 8 around the 256x192 preview and the 24-high buttons: 8+256+8 = 272 wide,
            // 8+192+8+24+8 = 240 high.
            ClientSize = new Size(272, 240);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Preview.SetBounds(8, 8, 256, 192);
            // Any picture is shown stretched to 256x192, the size it is saved at.
            Preview.SizeMode = PictureBoxSizeMode.StretchImage;
            Preview.BorderStyle = BorderStyle.FixedSingle;
            OpenButton.SetBounds(8, 208, 100, 24);
            OpenButton.Text = "Open...";
            OpenButton.Click += new EventHandler(OpenButton_Click);
            // 272 - 8 - 100 = 164 puts this button flush with the right margin.
            SaveButton.SetBounds(164, 208, 100, 24);
            SaveButton.Text = "Save...";
            // Save stays off until a picture is chosen, so Picture is set whenever
            // SaveButton_Click runs.
            SaveButton.Enabled = false;
            SaveButton.Click += new EventHandler(SaveButton_Click);
            Controls.AddRange(new Control[] { Preview, OpenButton, SaveButton });
        }

        private void OpenButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog Dialog = new OpenFileDialog();
            Dialog.Filter = "Pictures|*.bmp;*.png;*.gif";
            if (Dialog.ShowDialog() == DialogResult.OK)
            {
                Picture = Dialog.FileName;
                Preview.ImageLocation = Picture;
                SaveButton.Enabled = true;
            }
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            SaveFileDialog Dialog = new SaveFileDialog();
            Dialog.Filter = "Bitmap|*.bmp";
            if (Dialog.ShowDialog() == DialogResult.OK)
            {
                SaveLoadingScreen(Picture, Dialog.FileName);
            }
        }

        /// <summary>
        /// Writes a picture, scaled to 256x192, as a BMP.
        /// </summary>
        /// <param name="Picture">BMP, PNG or GIF to read</param>
        /// <param name="Filename">BMP to write</param>
        public static void SaveLoadingScreen(string Picture, string Filename)
        {
            // Read whole, so that the picture may be saved over itself
            using (Image Source = Image.FromStream(new MemoryStream(File.ReadAllBytes(Picture))))
            using (Bitmap Screen = new Bitmap(Source, 256, 192))
            {
                // Written as BMP whatever extension Filename has.
                Screen.Save(Filename, ImageFormat.Bmp);
            }
        }
    }
}
