/*
 * Covers the settings grid: values edited in MainForm's grid surviving ApplySettings, save and
 * reopen, GridEx's mouse selection, sorting, filtering and clearing, the three text forms of a
 * colour, and how Plugin.CreateXmlFromINI maps INI text onto a plug-in's default XML. Select and
 * Value find rows by section and name, so the tests do not depend on row order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using DSSM_SDK;
using DS_Skin_Maker;

public class SettingsTests
{
    /// <summary>
    /// The form is shown so the tree has a handle; only top-level nodes are searched, and if
    /// several share the name the last one stays selected.
    /// </summary>
    static void Select(MainForm Form, string Name)
    {
        Form.Show();
        foreach (TreeNode Node in Form.Tree.Nodes)
        {
            if (Node.Text == Name)
            {
                Form.Tree.SelectedNode = Node;
            }
        }
    }

    /// <summary>
    /// Field 0 holds the section, field 1 the name and field 2 the value cell; null comes back when
    /// no row matches.
    /// </summary>
    static GridEx.Cell Value(MainForm Form, string Section, string Name)
    {
        for (int i = 0; i < Form.Grid.Fields[0].Rows.Count; i++)
        {
            if ((string)Form.Grid.Fields[0].Rows[i].Value == Section && (string)Form.Grid.Fields[1].Rows[i].Value == Name)
            {
                return Form.Grid.Fields[2].Rows[i];
            }
        }
        return null;
    }

    [Theory]
    [InlineData("R4", "theme.ini", "theme.ini", "About", "Title", "Color", "Color06", "Color", "Color07")]
    [InlineData("CycloDS", "skin.xml", "skin.xml", "skin-name", "Name", "window-fill", "colour", "top-bitmap", "file")]
    public void EditsAppliesSavesAndReopensSettings(string Type, string Leaf, string File, string TextSection, string TextName, string ColorSection, string ColorName, string OtherSection, string OtherName)
    {
        string Skin = Path.Combine(Skins.NewFolder(), File);
        MainForm Form = Skins.NewSkin(Type);
        Select(Form, Leaf);
        // A value that is not edited is read before the edits, to check that saving does not
        // change it.
        string Untouched = Value(Form, OtherSection, OtherName).Value.ToString();
        ((TextBox)Value(Form, TextSection, TextName).Value).Text = "My skin";
        Value(Form, ColorSection, ColorName).Value = Color.FromArgb(16, 32, 48);
        // ApplySettings moves the grid's edits into the skin before SaveSkin; text is edited
        // inside the cell's TextBox, a colour by replacing the cell's value.
        Form.ApplySettings();
        Form.SaveSkin(Skin);

        Form = Skins.NewSkin(Type);
        Form.OpenSkin(Skin);
        Select(Form, Leaf);
        Assert.Equal("My skin", ((TextBox)Value(Form, TextSection, TextName).Value).Text);
        Assert.Equal(Color.FromArgb(16, 32, 48), Value(Form, ColorSection, ColorName).Value);
        Assert.Equal(Untouched, Value(Form, OtherSection, OtherName).Value.ToString());
    }

    static void Mouse(GridEx Grid, string Event, int X, int Y)
    {
        // The mouse handlers of Control are protected, so they are called by reflection with a
        // left click at grid coordinates.
        typeof(Control).GetMethod(Event, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, X, Y, 0) });
    }

    [Fact]
    public void GridSelectsTheRowUnderTheMouseAndKeepsItsTextBoxesInside()
    {
        GridEx Grid = new GridEx(new ContextMenuStrip());
        Grid.SetBounds(30, 40, 400, 200);
        Grid.AddField("Name", 100);
        Grid.AddField("Order", 100);
        Grid.AddField("Value", 100);
        Grid.AddRow("0", new object[] { "c", "1", new TextBox() });
        Grid.AddRow("1", new object[] { "a", "3", new TextBox() });
        Grid.AddRow("2", new object[] { "b", "2", new TextBox() });
        List<int> Selected = new List<int>();
        Grid.OnSelect += Row => Selected.Add(Row);
        Form Window = new Form();
        Window.Controls.Add(Grid);
        Window.Show();
        Grid.Refresh();
        // Sorted by name, "a" is drawn first, its box in the Value column
        Assert.Equal(new Point(200, 20), ((TextBox)Grid.Fields[2].Rows[1].Value).Location);

        Mouse(Grid, "OnMouseMove", 10, 25);
        // The point (10, 25) lies in the first drawn row, which is row 1, so OnSelect reports 1.
        Mouse(Grid, "OnMouseClick", 10, 25);
        Assert.Equal(new[] { 1 }, Selected);
        // Sorting by another column keeps the same row selected
        Mouse(Grid, "OnMouseClick", 150, 10);
        Assert.Equal(1, Grid.SelectedRow);

        // Below the last row that the filter shows, no row is under the mouse
        Grid.Filter("a", 0);
        Mouse(Grid, "OnMouseMove", 10, 47);
        Mouse(Grid, "OnMouseClick", 10, 47);
        // The click found no row, so the selection is cleared to -1 and OnSelect is not raised
        // again.
        Assert.Equal(-1, Grid.SelectedRow);
        Assert.Single(Selected);

        Grid.Filter("", 0);
        Mouse(Grid, "OnMouseMove", 10, 25);
        // Still sorted by Order, the first drawn row is row 0 with Order "1", so this click adds
        // 0.
        Mouse(Grid, "OnMouseClick", 10, 25);
        // Clearing the grid ends its selection, and a click before it is drawn selects nothing
        Grid.Clear();
        Assert.Equal(-1, Grid.SelectedRow);
        Mouse(Grid, "OnMouseClick", 10, 25);
        Assert.Equal(new[] { 1, 0 }, Selected);
    }

    [Fact]
    public void FilterShowsOnlyRowsWhoseNameMatches()
    {
        MainForm Form = Skins.NewSkin("R4");
        Select(Form, "theme.ini");
        // Column 1 here is the name; the filter "AUTH" matches "Author" despite the difference in
        // case.
        Form.Grid.Filter("AUTH", 1);
        Assert.True(Value(Form, "About", "Author").Visible);
        Assert.False(Value(Form, "About", "Title").Visible);
        Form.Grid.Filter("", 1);
        Assert.True(Value(Form, "About", "Title").Visible);
    }

    [Fact]
    public void ColoursAreReadAndWrittenInTheirOwnForm()
    {
        Assert.Equal(Color.FromArgb(0xeb, 0x94, 0x12), MainForm.ReadColor("Color", "eb9412"));
        Assert.Equal(Color.FromArgb(0, 0, 0), MainForm.ReadColor("Color", "000000 ; Pure black (000000) only."));
        // Writing replaces only the colour and keeps the "; ..." text that followed it.
        Assert.Equal("102030 ; Pure black (000000) only.", MainForm.WriteColor("Color", Color.FromArgb(0x10, 0x20, 0x30), "000000 ; Pure black (000000) only."));
        Assert.Equal(Color.FromArgb(0x32, 0x32, 0x32), MainForm.ReadColor("Color#", "#323232"));
        Assert.Equal("#102030", MainForm.WriteColor("Color#", Color.FromArgb(0x10, 0x20, 0x30), "#323232"));
        // 0x98c6: bit 15 set, blue 6, green 6, red 6
        Assert.Equal(Color.FromArgb(48, 48, 48), MainForm.ReadColor("Color15", "0x98c6"));
        Assert.Equal(Color.FromArgb(0, 0, 0), MainForm.ReadColor("Color15", "0"));
        // Worked: red 248 >> 3 = 31 = 0x1f, and bit 15 is carried over from the old 0x98c6, giving
        // 0x801f; below, blue 31 << 10 = 0x7c00 keeps bit 15 clear as 0x2d6b had it.
        Assert.Equal("0x801f", MainForm.WriteColor("Color15", Color.FromArgb(248, 0, 0), "0x98c6"));
        Assert.Equal("0x7c00", MainForm.WriteColor("Color15", Color.FromArgb(0, 0, 248), "0x2d6b"));
    }

    [Fact]
    public void CreateXmlFromINIKeepsKnownKeysOfSettingsAndSections()
    {
        Plugin Plugin = new Plugin();
        string Default = "<INI><_Settings><Item Name='Path' Type='String' Default='x'/></_Settings></INI>";
        // Keys before any section fill _Settings; the comment line and the key not in the default
        // are dropped, and \n stays as its two characters.
        Assert.Equal("<INI><_Settings><Item Name=\"Path\" Type=\"String\" Default=\"a\\nb\" /></_Settings></INI>",
            Plugin.CreateXmlFromINI("# comment\r\nPath=a\\nb\r\nUnknown=1\r\n", Default).OuterXml);

        Default = "<INI><About><Item Name='Title' Type='String' Default='x'/><Item Name='Date' Type='String' Default='x'/></About></INI>";
        System.Xml.XmlDocument Xml = Plugin.CreateXmlFromINI("; comment\r\n[About]\r\nTitle=a=b\r\nUnknown=1\r\nDate=today\r\n", Default);
        Assert.Equal(2, Xml.SelectNodes("/INI/About/Item").Count);
        // Only the first = splits key from value, so Title keeps "a=b"; the pattern allows spaces
        // around that =.
        Assert.Matches("^a *= *b$", Xml.SelectSingleNode("/INI/About/Item[@Name='Title']/@Default").Value);
        Assert.Equal("today", Xml.SelectSingleNode("/INI/About/Item[@Name='Date']/@Default").Value);

        // Keys before the first section, and a last line with no line break
        Default = "<INI><_Settings><Item Name='Path' Type='String' Default='x'/></_Settings><About><Item Name='Title' Type='String' Default='x'/></About></INI>";
        Xml = Plugin.CreateXmlFromINI("Path=p\r\n[About]\r\nTitle=t", Default);
        Assert.Equal("p", Xml.SelectSingleNode("/INI/_Settings/Item[@Name='Path']/@Default").Value);
        Assert.Equal("t", Xml.SelectSingleNode("/INI/About/Item[@Name='Title']/@Default").Value);
    }

    [Fact]
    public void AnXmlSettingsFileMayHoldSectionsThePluginDoesNotKnow()
    {
        string Folder = Skins.NewFolder();
        // The file holds a comment and a progress-bar section besides window-fill; opening must
        // still read window-fill's colour.
        File.WriteAllText(Path.Combine(Folder, "skin.xml"), "<skin>\r\n  <!-- colours -->\r\n  <progress-bar colour='FF0000' />\r\n  <window-fill colour='102030' />\r\n</skin>");
        MainForm Form = Skins.NewSkin("CycloDS");
        Form.OpenSkin(Path.Combine(Folder, "skin.xml"));
        Select(Form, "skin.xml");
        Assert.Equal(Color.FromArgb(0x10, 0x20, 0x30), Value(Form, "window-fill", "colour").Value);
    }
}
