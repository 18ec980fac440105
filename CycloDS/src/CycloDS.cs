/*
 * Describes a skin format to the plugin host as two XML strings and registers them. The
 * constructor builds SkinXml, a schema for skin.xml, and TreeXml, which lists the files a skin
 * holds. Initialize is called later and passes both strings to the base class. It sets the tree
 * first, then builds the file list, then registers the schema. The file names in the schema's
 * bitmap defaults match the File values in the tree, so the two strings must be edited together.
 */
using System;
using System.Security.Cryptography; 
using System.IO;
using System.Drawing;
using System.Xml;
using DSSM_SDK;

namespace CycloDS
{
    public class CycloDS : BasicPlugin
    {
        /// <summary>
        /// Schema for skin.xml. Each child of INI is a section, and each Item inside it gives a
        /// setting's name, its value type (String or Color) and its default value.
        /// </summary>
        string SkinXml;

        public CycloDS()
        {
            // The three header sections carry Attribute='0'. Every bitmap section marks its file
            // Item as Locked='1'. Each such file default, for example top.bmp, is the same as a
            // File value in TreeXml, so renaming one without the other breaks the match.
            SkinXml  = "<INI Name='skin'>";
            SkinXml += "  <skin-name Attribute='0'>";
            SkinXml += "    <Item Name='Name' Type='String' Default='Untitled'/>";
            SkinXml += "  </skin-name>";
            SkinXml += "  <skin-author Attribute='0'>";
            SkinXml += "    <Item Name='Name' Type='String' Default='Anonymous'/>";
            SkinXml += "  </skin-author>";
            SkinXml += "  <skin-version Attribute='0'>";
            SkinXml += "    <Item Name='Version' Type='String' Default='1.0'/>";
            SkinXml += "  </skin-version>";
            SkinXml += "  <top-bitmap>";
            SkinXml += "    <Item Name='file' Locked='1' Type='String' Default='top.bmp'/>";
            SkinXml += "  </top-bitmap>";
            SkinXml += "  <bottom-bitmap>";
            SkinXml += "    <Item Name='file' Locked='1' Type='String' Default='bottom.bmp'/>";
            SkinXml += "  </bottom-bitmap>";
            SkinXml += "  <menu-icon-bitmap>";
            SkinXml += "    <Item Name='transparent-colour' Type='Color' Default='0000FF'/>";
            SkinXml += "    <Item Name='file' Locked='1' Type='String' Default='menu-icons.bmp'/>";
            SkinXml += "  </menu-icon-bitmap>";
            SkinXml += "  <scrollbar-bitmap>";
            SkinXml += "    <Item Name='transparent-colour' Type='Color' Default='0000FF'/>";
            SkinXml += "    <Item Name='file' Locked='1' Type='String' Default='scrollbar.bmp'/>";
            SkinXml += "  </scrollbar-bitmap>";
            SkinXml += "  <cheat-icon-bitmap>";
            SkinXml += "    <Item Name='transparent-colour' Type='Color' Default='0000FF'/>";
            SkinXml += "    <Item Name='file' Locked='1' Type='String' Default='cheat-icons.bmp'/>";
            SkinXml += "  </cheat-icon-bitmap>";
            SkinXml += "  <window-fill>";
            SkinXml += "    <Item Name='colour' Type='Color' Default='35515F'/>";
            SkinXml += "  </window-fill>";
            SkinXml += "  <button-fill>";
            SkinXml += "    <Item Name='colour' Type='Color' Default='273D48'/>";
            SkinXml += "  </button-fill>";
            SkinXml += "  <window-border>";
            SkinXml += "    <Item Name='colour' Type='Color' Default='0B84B3'/>";
            SkinXml += "  </window-border>";
            SkinXml += "  <text-list>";
            SkinXml += "    <Item Name='colour' Type='Color' Default='FFFFFF'/>";
            SkinXml += "  </text-list>";
            SkinXml += "  <text-window>";
            SkinXml += "    <Item Name='colour' Type='Color' Default='FFFFFF'/>";
            SkinXml += "  </text-window>";
            SkinXml += "  <text-status>";
            SkinXml += "    <Item Name='colour' Type='Color' Default='4E7184'/>";
            SkinXml += "  </text-status>";
            SkinXml += "  <selection>";
            SkinXml += "    <Item Name='colour' Type='Color' Default='0B84B8'/>";
            // The transparency setting is typed as a String holding a number, not as a Color like
            // the other items in this section.
            SkinXml += "    <Item Name='transparency' Type='String' Default='8'/>";
            SkinXml += "  </selection>";
            SkinXml += "</INI>";

            // One Item per file in a skin. Each Image entry carries its Width and Height, for
            // example 256 by 192 for both top and bottom. An image's Name is its File without the
            // .bmp extension.
            TreeXml  = "<Items>";
            TreeXml += "  <Item Name='skin.xml' File='skin.xml' Type='Xml'/>\r\n";
            TreeXml += "  <Item Name='bottom' File='bottom.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "  <Item Name='cheat-icons' File='cheat-icons.bmp' Type='Image' Width='32' Height='48'/>\r\n";
            TreeXml += "  <Item Name='menu-icons' File='menu-icons.bmp' Type='Image' Width='128' Height='192'/>\r\n";
            TreeXml += "  <Item Name='scrollbar' File='scrollbar.bmp' Type='Image' Width='8' Height='64'/>\r\n";
            TreeXml += "  <Item Name='top' File='top.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "</Items>";
        }

        /// <summary>
        /// This reads SkinXml and TreeXml, so it depends on the constructor having filled them.
        /// </summary>
        public override void Initialize()
        {
            Settings.Name = "CycloDS";
            // Both extraction flags are set to false for this format.
            Settings.CanExtractRaw = false;
            Settings.CanExtract = false;
            Settings.SkinType = 1;

            SetTreeNodes(TreeXml);
            CreateFileList();
            Settings.Filter = "CycloDS INI|skin.xml";
            // The skin.xml name used here matches the first item in TreeXml and the pattern in
            // Filter.
            RegisterINI("skin.xml", SkinXml);
        }
    }
}
