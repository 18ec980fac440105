/*
 * Loads the plug-ins of a folder into the File > New menu and lets the user build, open and save
 * one skin through whichever plug-in was chosen. NewSkin sets Current, and most methods call into
 * Current, so a plug-in has to be picked before Open, Save As or the tree do anything. The tree
 * comes from the current mode's TreeXml. Its leaves carry their XmlNode, and selecting one shows a
 * picture, a sound's size or a settings file in the grid. Grid edits stay in the grid until
 * ApplySettings copies them into SettingsXml and hands it to the plug-in, which Apply and every
 * save do.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace DS_Skin_Maker
{
    /// <summary>
    /// The Skin Maker's window: hosts the plug-ins and works on the files of one skin.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// One manager per plug-in class, in the order LoadPlugins returns them; each becomes an
        /// item of File &gt; New.
        /// </summary>
        public List<PluginManager> Plugins;
        /// <summary>
        /// Null until a New item is clicked; Open and Save As do nothing while it is null.
        /// </summary>
        public PluginManager Current;
        /// <summary>
        /// Null for a new skin not yet saved: Save then falls through to Save As, and the title
        /// shows no path.
        /// </summary>
        public string SkinFile;

        public TreeView Tree = new TreeView();
        private MenuStrip MainMenu = new MenuStrip();
        private ToolStripMenuItem FileMenu = new ToolStripMenuItem("&File");
        private ToolStripMenuItem NewMenu = new ToolStripMenuItem("&New");
        private ToolStripMenuItem ModeMenu = new ToolStripMenuItem("&Mode");
        private ToolStripMenuItem ToolsMenu = new ToolStripMenuItem("&Tools");
        private ContextMenuStrip TreeMenu = new ContextMenuStrip();
        /// <summary>
        /// Kept so that TreeMenu_Opening can hide them by the plug-in's abilities, and so that
        /// Extract_Click, which both share, can tell which was clicked.
        /// </summary>
        private ToolStripItem ExtractItem, ExtractRawItem;
        private PictureBox Picture = new PictureBox();
        private Label Info = new Label();
        public GridEx Grid;
        private Panel SettingsPanel = new Panel();
        private TextBox FilterBox = new TextBox();
        private ContextMenuStrip GridMenu = new ContextMenuStrip();
        /// <summary>
        /// Name of the settings file shown in the grid, or null when none is shown, in which case
        /// ApplySettings returns at once.
        /// </summary>
        private string SettingsFile;
        private XmlDocument SettingsXml;
        /// <summary>
        /// The XML Item nodes in grid row order: the value in Grid.Fields[2].Rows[i] belongs to
        /// SettingsItems[i].
        /// </summary>
        private List<XmlNode> SettingsItems = new List<XmlNode>();

        public MainForm(string PluginFolder)
        {
            Text = "DS Skin Maker";
            Size = new Size(800, 600);

            SplitContainer Split = new SplitContainer();
            Split.Dock = DockStyle.Fill;
            Tree.Dock = DockStyle.Fill;
            Tree.HideSelection = false;
            Tree.ContextMenuStrip = TreeMenu;
            Tree.AfterSelect += new TreeViewEventHandler(Tree_AfterSelect);
            Tree.NodeMouseClick += new TreeNodeMouseClickEventHandler(Tree_NodeMouseClick);
            Split.Panel1.Controls.Add(Tree);
            Picture.Dock = DockStyle.Fill;
            Picture.SizeMode = PictureBoxSizeMode.CenterImage;
            Info.Dock = DockStyle.Top;
            GridMenu.Items.Add("&Apply", null, new EventHandler(Apply_Click));
            Grid = new GridEx(GridMenu);
            // The third field added, Value, is the one ShowSettings, ApplySettings and Grid_Select
            // read as Fields[2].
            Grid.AddField("Section", 150);
            Grid.AddField("Name", 200);
            Grid.AddField("Value", 150);
            Grid.OnSelect += new GridEx.SelectEvent(Grid_Select);
            Grid.Dock = DockStyle.Fill;
            Panel GridPanel = new Panel();
            GridPanel.Dock = DockStyle.Fill;
            GridPanel.Controls.Add(Grid);
            FilterBox.Dock = DockStyle.Top;
            FilterBox.TextChanged += new EventHandler(FilterBox_TextChanged);
            SettingsPanel.Dock = DockStyle.Fill;
            // ShowItem shows the panel only for INI and Xml items.
            SettingsPanel.Visible = false;
            SettingsPanel.Controls.Add(GridPanel);
            SettingsPanel.Controls.Add(FilterBox);
            Split.Panel2.Controls.Add(SettingsPanel);
            Split.Panel2.Controls.Add(Picture);
            // Info is added last, so it is docked first and keeps the top strip; the Fill controls
            // share what is left.
            Split.Panel2.Controls.Add(Info);

            TreeMenu.Items.Add("&Import...", null, new EventHandler(Import_Click));
            ExtractItem = TreeMenu.Items.Add("&Extract...", null, new EventHandler(Extract_Click));
            // Both extract items share one handler, which compares the sender with ExtractItem.
            ExtractRawItem = TreeMenu.Items.Add("Extract &raw...", null, new EventHandler(Extract_Click));
            TreeMenu.Items.Add("&Clear", null, new EventHandler(Clear_Click));
            TreeMenu.Opening += new System.ComponentModel.CancelEventHandler(TreeMenu_Opening);

            FileMenu.DropDownItems.Add(NewMenu);
            FileMenu.DropDownItems.Add("&Open...", null, new EventHandler(Open_Click));
            FileMenu.DropDownItems.Add("&Save", null, new EventHandler(Save_Click));
            FileMenu.DropDownItems.Add("Save &As...", null, new EventHandler(SaveAs_Click));
            FileMenu.DropDownItems.Add("E&xit", null, new EventHandler(Exit_Click));
            ModeMenu.Visible = false;
            ToolsMenu.Visible = false;
            MainMenu.Items.AddRange(new ToolStripItem[] { FileMenu, ModeMenu, ToolsMenu });
            Controls.Add(Split);
            Split.SplitterDistance = 250;
            Controls.Add(MainMenu);
            MainMenuStrip = MainMenu;

            Plugins = PluginManager.LoadPlugins(PluginFolder);
            foreach (PluginManager Manager in Plugins)
            {
                // The Tag holds the manager, and New_Click reads it back.
                NewMenu.DropDownItems.Add(Manager.Settings.Name, null, new EventHandler(New_Click)).Tag = Manager;
            }
        }

        /// <summary>
        /// Path that the current plug-in opens and saves: the skin file, or the folder that holds it.
        /// </summary>
        public string SkinPath
        {
            get
            {
                // A SkinType of 0 means the plug-in works on the chosen file itself. Otherwise it
                // gets that file's folder, so "C:\skins\a\skin.ini" gives "C:\skins\a".
                return (Current.Settings.SkinType == 0 ? SkinFile : Path.GetDirectoryName(SkinFile));
            }
        }

        /// <summary>
        /// Removes the folder and the extension of a file: the name the plug-ins match in GetImage, GetStream and ImportFile.
        /// </summary>
        public static string GetKey(string File)
        {
            // Takes the text after the last backslash, or the whole string when there is none,
            // then drops the extension: "Images\top.png" gives "top".
            return (Path.GetFileNameWithoutExtension(File.Substring(File.LastIndexOf('\\') + 1)));
        }

        /// <summary>
        /// Starts a new, empty skin of a plug-in's type.
        /// </summary>
        public void NewSkin(PluginManager Manager)
        {
            Current = Manager;
            // With no file, the title shows no path and Save asks for a name.
            SkinFile = null;
            Current.Plugin.Clear();
            BuildTree();
        }

        /// <summary>
        /// Opens a skin into the current plug-in.
        /// </summary>
        /// <param name="Filename">File chosen in the Open dialog</param>
        public void OpenSkin(string Filename)
        {
            Current.Plugin.Clear();
            // Set before Open is called, because SkinPath is derived from it.
            SkinFile = Filename;
            Current.Plugin.Open(SkinPath);
            BuildTree();
        }

        /// <summary>
        /// Saves the skin.
        /// </summary>
        /// <param name="Filename">File chosen in the Save dialog</param>
        public void SaveSkin(string Filename)
        {
            // Pending grid edits go into the settings XML before the plug-in writes the skin, and
            // SkinFile is set before Save because SkinPath reads it.
            ApplySettings();
            SkinFile = Filename;
            Current.Plugin.Save(SkinPath);
            RefreshView();
        }

        /// <summary>
        /// Switches the current plug-in to another mode and shows that mode's tree.
        /// </summary>
        public void SelectMode(int Mode)
        {
            Current.Plugin.SelectMode(Mode);
            // Each mode has its own tree, read by Current.TreeXml, so the tree is rebuilt.
            BuildTree();
        }

        public void ImportFile(string File, string Filename)
        {
            // Import passes only the key, while extract and clear pass the full File attribute.
            Current.Plugin.ImportFile(GetKey(File), Filename);
            RefreshView();
        }

        public void ExtractFile(string File, string Filename)
        {
            Current.Plugin.ExtractFile(File, Filename);
        }

        public void ExtractRawFile(string File, string Filename)
        {
            Current.Plugin.ExtractRawFile(File, Filename);
        }

        public void ClearFile(string File)
        {
            Current.Plugin.ClearFile(File);
            RefreshView();
        }

        /// <summary>
        /// Writes the values of the grid into the shown settings file.
        /// </summary>
        public void ApplySettings()
        {
            if (SettingsFile == null)
            {
                return;
            }
            // Index i matches the grid rows because ShowSettings adds each row together with its
            // item.
            for (int i = 0; i < SettingsItems.Count; i++)
            {
                XmlAttribute Default = SettingsItems[i].Attributes["Default"];
                string Type = SettingsItems[i].Attributes["Type"].InnerText;
                object Value = Grid.Fields[2].Rows[i].Value;
                // Editable items hold a TextBox whose text is copied back. Locked items hold a
                // plain string and keep their Default.
                if (Value is TextBox)
                {
                    Default.InnerText = ((TextBox)Value).Text;
                }
                // A colour is written only when it differs from what the stored text reads as, so
                // an unchanged setting keeps its text exactly. For example, "0x7fff" reads as
                // 248,248,248 and stays as it is unless the user picks another colour.
                if (Value is Color && ((Color)Value).ToArgb() != ReadColor(Type, Default.InnerText).ToArgb())
                {
                    Default.InnerText = WriteColor(Type, (Color)Value, Default.InnerText);
                }
            }
            // The whole document goes to the plug-in, which writes it under the settings file's
            // name.
            Current.Plugin.CreateINIFile(SettingsFile, SettingsXml);
        }

        /// <summary>
        /// Reads a colour setting: RRGGBB (Color, a comment may follow), #RRGGBB (Color#) or 0xNNNN, 15-bit BGR (Color15).
        /// </summary>
        public static Color ReadColor(string Type, string Value)
        {
            Value = Value.Trim();
            if (Type == "Color15")
            {
                int Bits = Convert.ToInt32(Value, 16);
                // Five bits a channel, each times 8: "0x7C1F" has red 31, green 0 and blue 31,
                // giving 248,0,248.
                return (Color.FromArgb((Bits & 31) * 8, (Bits >> 5 & 31) * 8, (Bits >> 10 & 31) * 8));
            }
            // The '#' is removed, the first six hex digits are kept and anything after them is
            // ignored, and alpha is forced to 255: "FF8000 ; orange" gives 255,128,0.
            return (Color.FromArgb(255, Color.FromArgb(Convert.ToInt32(Value.TrimStart('#').Substring(0, 6), 16))));
        }

        /// <summary>
        /// Writes a colour setting in the form of its old value: a Color15 keeps bit 15, a Color its comment.
        /// </summary>
        public static string WriteColor(string Type, Color Color, string Old)
        {
            Old = Old.Trim();
            if (Type == "Color15")
            {
                // Each 8-bit channel is divided by 8 and the old value's bit 15 is carried over:
                // 255,0,248 over "0x8000" gives 31 | 31<<10 | 0x8000 = 0xFC1F, written "0xfc1f".
                int Bits = (Color.R / 8) | (Color.G / 8) << 5 | (Color.B / 8) << 10 | (Convert.ToInt32(Old, 16) & 0x8000);
                return ("0x" + Bits.ToString("x4"));
            }
            // The old text after its first six digits is kept: Type "Color", 255,128,0 and an old
            // value of "000000 // bg" give "FF8000 // bg"; a Color# gets a leading "#".
            return ((Type == "Color#" ? "#" : "") + (Color.ToArgb() & 0xFFFFFF).ToString("X6") + Old.TrimStart('#').Substring(6));
        }

        /// <summary>
        /// Shows a settings file in the grid: the skin's own, else the plug-in's default.
        /// </summary>
        private void ShowSettings(string File)
        {
            SettingsFile = File;
            // A file already in the skin is read through the plug-in. Otherwise the default XML
            // the plug-in gave the manager for the current mode is used.
            if (Current.Plugin.IsFileValid(File))
            {
                SettingsXml = Current.Plugin.LoadINI(File);
            } else
            {
                SettingsXml = new XmlDocument();
                SettingsXml.LoadXml(Current.GetINIFile(File));
            }
            // Each editable row owns a TextBox, so the previous file's boxes are disposed before
            // the grid is cleared.
            foreach (GridEx.Cell Cell in Grid.Fields[2].Rows)
            {
                if (Cell.Value is TextBox)
                {
                    ((TextBox)Cell.Value).Dispose();
                }
            }
            Grid.Clear();
            SettingsItems.Clear();
            foreach (XmlNode Section in SettingsXml.DocumentElement.ChildNodes)
            {
                foreach (XmlNode Item in Section.ChildNodes)
                {
                    string Type = Item.Attributes["Type"].InnerText;
                    object Value = Item.Attributes["Default"].InnerText;
                    // Colour types become Color cells edited through Grid_Select, unlocked items
                    // get a TextBox, and items with Locked set to 1 stay as plain strings that are
                    // shown but never written back.
                    if (Type.StartsWith("Color"))
                    {
                        Value = ReadColor(Type, (string)Value);
                    } else if (Item.Attributes["Locked"] == null || Item.Attributes["Locked"].InnerText != "1")
                    {
                        TextBox Box = new TextBox();
                        Box.Text = (string)Value;
                        Value = Box;
                    }
                    // The row key is the item's index in SettingsItems, taken before the Add.
                    Grid.AddRow(SettingsItems.Count.ToString(), new object[] { Section.Name, Item.Attributes["Name"].InnerText, Value });
                    SettingsItems.Add(Item);
                }
            }
            // The filter already typed is applied to the new rows.
            Grid.Filter(FilterBox.Text, 1);
        }

        /// <summary>
        /// Builds the tree of the current mode, and the Mode and Tools menus.
        /// </summary>
        private void BuildTree()
        {
            XmlDocument Xml = new XmlDocument();
            Xml.LoadXml(Current.TreeXml);
            // With no selection, RefreshView shows nothing until the user picks a node.
            Tree.SelectedNode = null;
            Tree.Nodes.Clear();
            AddNodes(Tree.Nodes, Xml.DocumentElement.ChildNodes);

            ModeMenu.DropDownItems.Clear();
            ModeMenu.Visible = (Current.Settings.Modes != null);
            // The loop tests Visible so a null Modes is never indexed. The text before '|' is the
            // menu label, and DialogFilter uses the rest.
            for (int i = 0; ModeMenu.Visible && i < Current.Settings.Modes.Length; i++)
            {
                ToolStripMenuItem Item = new ToolStripMenuItem(Current.Settings.Modes[i].Split('|')[0], null, new EventHandler(Mode_Click));
                Item.Tag = i;
                Item.Checked = (i == Current.CurrentMode);
                ModeMenu.DropDownItems.Add(Item);
            }
            ToolsMenu.DropDownItems.Clear();
            ToolsMenu.Visible = (Current.Settings.ToolMenuItems != null);
            for (int i = 0; ToolsMenu.Visible && i < Current.Settings.ToolMenuItems.Length; i++)
            {
                // The item's text is what ActivateTool receives.
                ToolsMenu.DropDownItems.Add(Current.Settings.ToolMenuItems[i], null, new EventHandler(Tool_Click));
            }
            RefreshView();
        }

        private void AddNodes(TreeNodeCollection Nodes, XmlNodeList List)
        {
            foreach (XmlNode Node in List)
            {
                if (Node.Name == "Item")
                {
                    // Item elements become leaves tagged with their XmlNode; any other element
                    // becomes an untagged folder named after the element.
                    Nodes.Add(Node.Attributes["Name"].InnerText).Tag = Node;
                } else
                {
                    AddNodes(Nodes.Add(Node.Name).Nodes, Node.ChildNodes);
                }
            }
        }

        /// <summary>
        /// Greys the leaves whose files are not in the skin, shows the selected leaf and the title.
        /// </summary>
        private void RefreshView()
        {
            Text = "DS Skin Maker - " + Current.Settings.Name + (SkinFile == null ? "" : " - " + SkinPath);
            GreyNodes(Tree.Nodes);
            // Folder nodes have no Tag, so selecting one clears the view.
            ShowItem(Tree.SelectedNode == null ? null : (XmlNode)Tree.SelectedNode.Tag);
        }

        private void GreyNodes(TreeNodeCollection Nodes)
        {
            foreach (TreeNode Node in Nodes)
            {
                if (Node.Tag != null)
                {
                    // A leaf is grey when the plug-in reports that its file is not valid.
                    Node.ForeColor = Current.Plugin.IsFileValid(((XmlNode)Node.Tag).Attributes["File"].InnerText) ? SystemColors.WindowText : Color.Gray;
                }
                GreyNodes(Node.Nodes);
            }
        }

        /// <summary>
        /// Shows a tree item: a picture, a sound's size or a settings file.
        /// </summary>
        private void ShowItem(XmlNode Item)
        {
            Picture.Image = null;
            Info.Text = "";
            // Cleared so that ApplySettings cannot write to a file that is no longer shown.
            SettingsFile = null;
            SettingsPanel.Visible = false;
            if (Item == null)
            {
                return;
            }
            string File = Item.Attributes["File"].InnerText;
            switch (Item.Attributes["Type"].InnerText)
            {
                case "INI":
                case "Xml":
                    Info.Text = File;
                    ShowSettings(File);
                    SettingsPanel.Visible = true;
                    break;
                case "Image":
                    Picture.Image = Current.Plugin.GetImage(GetKey(File));
                    Info.Text = File + " (" + Item.Attributes["Width"].InnerText + "x" + Item.Attributes["Height"].InnerText + ")";
                    break;
                case "Sound":
                    MemoryStream Stream = Current.Plugin.GetStream(GetKey(File));
                    // A null stream means the sound is not in the skin.
                    Info.Text = File + (Stream == null ? " is not in the skin" : ": " + Stream.Length + " bytes");
                    break;
            }
        }

        private string SelectedFile
        {
            get
            {
                // Folders carry no Tag, so SelectedFile is null for them.
                XmlNode Item = (Tree.SelectedNode == null) ? null : (XmlNode)Tree.SelectedNode.Tag;
                return (Item == null ? null : Item.Attributes["File"].InnerText);
            }
        }

        /// <summary>
        /// Filter of the file dialogs: the current mode's, else the plug-in's.
        /// </summary>
        private string DialogFilter
        {
            get
            {
                // A mode written as "Top|Skin|*.ini" gives the filter "Skin|*.ini", everything
                // after the first '|'. A mode with no '|' uses the plug-in's filter.
                if (Current.Settings.Modes != null && Current.Settings.Modes[Current.CurrentMode].Contains("|"))
                {
                    string Mode = Current.Settings.Modes[Current.CurrentMode];
                    return (Mode.Substring(Mode.IndexOf('|') + 1));
                }
                return (Current.Settings.Filter);
            }
        }

        private void Grid_Select(int Row)
        {
            GridEx.Cell Cell = Grid.Fields[2].Rows[Row];
            // Only colour cells open a dialog; text cells are edited in their own TextBox.
            if (Cell.Value is Color)
            {
                ColorDialog Dialog = new ColorDialog();
                Dialog.Color = (Color)Cell.Value;
                if (Dialog.ShowDialog() == DialogResult.OK)
                {
                    // The new colour lives only in the grid until Apply or a save runs
                    // ApplySettings.
                    Cell.Value = Dialog.Color;
                    Grid.Refresh();
                }
            }
        }

        private void Apply_Click(object sender, EventArgs e)
        {
            ApplySettings();
            RefreshView();
        }

        private void FilterBox_TextChanged(object sender, EventArgs e)
        {
            Grid.Filter(FilterBox.Text, 1);
        }

        private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            RefreshView();
        }

        private void Tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Selecting on every click, right clicks included, makes the context menu act on the
            // node under the mouse.
            Tree.SelectedNode = e.Node;
        }

        private void TreeMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu does not open for folders or when nothing is selected.
            e.Cancel = (SelectedFile == null);
            ExtractItem.Visible = !e.Cancel && Current.Settings.CanExtract;
            ExtractRawItem.Visible = !e.Cancel && Current.Settings.CanExtractRaw;
        }

        private void New_Click(object sender, EventArgs e)
        {
            NewSkin((PluginManager)((ToolStripItem)sender).Tag);
        }

        private void Open_Click(object sender, EventArgs e)
        {
            OpenFileDialog Dialog = new OpenFileDialog();
            // Nothing opens until a plug-in has been chosen with New.
            if (Current != null)
            {
                Dialog.Filter = DialogFilter;
                if (Dialog.ShowDialog() == DialogResult.OK)
                {
                    OpenSkin(Dialog.FileName);
                }
            }
        }

        private void Save_Click(object sender, EventArgs e)
        {
            // Saves to the same name unless the skin has never been saved.
            if (Current != null && SkinFile != null)
            {
                SaveSkin(SkinFile);
            } else
            {
                SaveAs_Click(sender, e);
            }
        }

        private void SaveAs_Click(object sender, EventArgs e)
        {
            SaveFileDialog Dialog = new SaveFileDialog();
            if (Current != null)
            {
                Dialog.Filter = DialogFilter;
                if (Dialog.ShowDialog() == DialogResult.OK)
                {
                    SaveSkin(Dialog.FileName);
                }
            }
        }

        private void Exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Mode_Click(object sender, EventArgs e)
        {
            // The Tag holds the mode index set in BuildTree.
            SelectMode((int)((ToolStripItem)sender).Tag);
        }

        private void Tool_Click(object sender, EventArgs e)
        {
            Current.Plugin.ActivateTool(((ToolStripItem)sender).Text);
        }

        private void Import_Click(object sender, EventArgs e)
        {
            OpenFileDialog Dialog = new OpenFileDialog();
            if (Dialog.ShowDialog() == DialogResult.OK)
            {
                ImportFile(SelectedFile, Dialog.FileName);
            }
        }

        private void Extract_Click(object sender, EventArgs e)
        {
            SaveFileDialog Dialog = new SaveFileDialog();
            // The dialog suggests the item's own file name.
            Dialog.FileName = Path.GetFileName(SelectedFile);
            if (Dialog.ShowDialog() == DialogResult.OK)
            {
                if (sender == ExtractItem)
                {
                    ExtractFile(SelectedFile, Dialog.FileName);
                } else
                {
                    ExtractRawFile(SelectedFile, Dialog.FileName);
                }
            }
        }

        private void Clear_Click(object sender, EventArgs e)
        {
            // TreeMenu_Opening cancels the menu when no file is selected, so a leaf is selected
            // here.
            ClearFile(SelectedFile);
        }
    }
}
