/*
 * Declares a skin plugin for DSision on top of BasicPlugin, and describes that skin's files and
 * settings as two XML strings. The constructor builds a settings schema with names, types and
 * defaults, and a tree of the editable files: one INI, icons, backgrounds and a startup sound.
 * Initialize then fills in Settings, passes the tree to SetTreeNodes and CreateFileList, and
 * registers the schema for menu_config.ini. Both strings must be built in the constructor before
 * Initialize runs.
 */
using System;
using DSSM_SDK;

namespace DSision
{
    public class DSision : BasicPlugin
    {
        /// <summary>
        /// Starts as an empty string rather than null, and is later handed to RegisterINI.
        /// </summary>
        private string INI = "";
        public DSision()
        {

            // Each Item gives a setting name, a value type and a default. Coordinates, clocktype
            // and emc are typed String even though their defaults are digits. Colours use Color#
            // with six-digit hex defaults.
            INI = "<INI>\r\n";
            INI += "  <_Settings>";
            INI += "    <Item Name='Clock_X' Type='String' Default='147'/>\r\n";
            INI += "    <Item Name='Clock_Y' Type='String' Default='51'/>\r\n";
            INI += "    <Item Name='clocktype' Type='String' Default='2'/>\r\n";
            INI += "    <Item Name='LED_On' Type='Color#' Default='#323232'/>\r\n";
            INI += "    <Item Name='LED_Off' Type='Color#' Default='#111111'/>\r\n";
            INI += "    <Item Name='Seconds' Type='Color#' Default='#646464'/>\r\n";
            INI += "    <Item Name='Top_Text' Type='Color#' Default='#FFFFFF'/>\r\n";
            INI += "    <Item Name='Bottom_Text' Type='Color#' Default='#FFFFFF'/>\r\n";
            INI += "    <Item Name='Path' Type='String' Default='homebrew/games'/>\r\n";
            INI += "    <Item Name='short1' Type='String' Default='fat:/moonshl/moonshell.nds'/>\r\n";
            INI += "    <Item Name='short2' Type='String' Default='fat:/homebrew/colors.nds'/>\r\n";
            INI += "    <Item Name='short3' Type='String' Default='fat:/homebrew/snemulds.nds'/>\r\n";
            INI += "    <Item Name='short4' Type='String' Default='fat:/movie_player.nds'/>\r\n";
            INI += "    <Item Name='short5' Type='String' Default='fat:/tools/lmp.nds'/>\r\n";
            INI += "    <Item Name='short6' Type='String' Default='fat:/menu.nds'/>\r\n";
            INI += "    <Item Name='short7' Type='String' Default='gba'/>\r\n";
            INI += "    <Item Name='short8' Type='String' Default='power'/>\r\n";
            INI += "    <Item Name='startup' Type='String' Default='fat:/movie_player.nds'/>\r\n";
            INI += "    <Item Name='folder1' Type='String' Default='fat:/tools'/>\r\n";
            INI += "    <Item Name='folder2' Type='String' Default='fat:/homebrew'/>\r\n";
            INI += "    <Item Name='folder3' Type='String' Default='fat:/homebrew/games'/>\r\n";
            INI += "    <Item Name='emc' Type='String' Default='1'/>\r\n";
            INI += "  </_Settings>";
            INI += "</INI>";

            // TreeXml is not declared in this class, so it is inherited from BasicPlugin. It must
            // be filled here because Initialize passes it on.
            TreeXml = "<Items>";
            TreeXml += "  <Item Name='menu_config' File='menu_config.ini' Type='INI' />";



            // Icons are six 32 by 32 GIF images named 1 to 6.
            TreeXml += "  <Icons>";
            TreeXml += "    <Item Name='1' File='1.gif' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "    <Item Name='2' File='2.gif' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "    <Item Name='3' File='3.gif' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "    <Item Name='4' File='4.gif' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "    <Item Name='5' File='5.gif' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "    <Item Name='6' File='6.gif' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "  </Icons>";
            // Every background is 256 by 192 except boxart, which is 411 by 374.
            TreeXml += "  <Backgrounds>";
            TreeXml += "    <Item Name='bottom' File='bottom.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "    <Item Name='boxart' File='boxart.bmp' Type='Image' Width='411' Height='374'/>\r\n";
            TreeXml += "    <Item Name='gbaframe' File='gbaframe.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "    <Item Name='old_bottom' File='old_bottom.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "    <Item Name='old_top' File='old_top.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "    <Item Name='top' File='top.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "  </Backgrounds>";
            TreeXml += "  <Sounds>";
            TreeXml += "    <Item Name='startup' File='startup.mp3' Type='Sound' />\r\n";
            TreeXml += "  </Sounds>";
            TreeXml += "</Items>";
        }

        /// <summary>
        /// Sets the name, extract flags and skin type first, then loads the tree and file list, and
        /// only then sets the filter and registers the INI schema.
        /// </summary>
        public override void Initialize()
        {
            Settings.Name = "DSision";
            Settings.CanExtractRaw = false;
            Settings.CanExtract = false;
            Settings.SkinType = 1;

            SetTreeNodes(TreeXml);
            // Create default File-Nodes
            CreateFileList();
            // The text before the pipe is the label and the text after it is the file name, which
            // matches the menu_config item in TreeXml.
            Settings.Filter = "DSision INI|menu_config.ini";
            // Links the schema built in the constructor to the same file name used in TreeXml and
            // in the filter, so all three must stay identical.
            RegisterINI("menu_config.ini", INI);
        }
    }
}
