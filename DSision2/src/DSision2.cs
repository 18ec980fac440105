/*
 * Describes a skin format to the DSSM_SDK host as a BasicPlugin. The constructor builds two XML
 * strings: a schema for the settings in THEME.ini, and an item tree listing every file the skin
 * holds. Initialize then fills in the plugin's Settings, passes the tree to SetTreeNodes, calls
 * CreateFileList and registers the schema for THEME.ini. Both strings are built when the object is
 * created, so they are ready when Initialize hands them on.
 */
using System;
using System.IO;
using DSSM_SDK;

namespace DSision2
{
    public class DSision2: BasicPlugin
    {
        /// <summary>
        /// Schema for THEME.ini, filled by the constructor and used only in Initialize through
        /// RegisterINI.
        /// </summary>
        private string INI = "";
        public DSision2()
        {
            // Each group element (ndsicon, text, options) holds Item entries with a name, a type
            // and a default value. Numeric settings such as iconx (default 16) are typed String,
            // not numbers. The two colours use Type='Color#' with hex defaults, #000000 and
            // #FFFFFF.
            INI = "<INI>\r\n";
            INI += "  <ndsicon>\r\n";
            INI += "    <Item Name='iconx' Type='String' Default='16'/>\r\n";
            INI += "    <Item Name='icony' Type='String' Default='17'/>\r\n";
            INI += "    <Item Name='size' Type='String' Default='0'/>\r\n";
            INI += "    <Item Name='mask' Type='String' Default='17'/>\r\n";
            INI += "    <Item Name='grow' Type='String' Default='0'/>\r\n";
            INI += "    <Item Name='mid' Type='String' Default='114'/>\r\n";
            INI += "    <Item Name='boxart' Type='String' Default='0'/>\r\n";
            INI += "    <Item Name='reflect' Type='String' Default='0'/>\r\n";
            INI += "  </ndsicon>\r\n";
            INI += "  <text>\r\n";
            INI += "    <Item Name='fcolour' Type='Color#' Default='#000000'/>\r\n";
            INI += "    <Item Name='bcolour' Type='Color#' Default='#FFFFFF'/>\r\n";
            INI += "    <Item Name='screen' Type='String' Default='0'/>\r\n";
            INI += "    <Item Name='textx' Type='String' Default='8'/>\r\n";
            INI += "    <Item Name='texty' Type='String' Default='8'/>\r\n";
            INI += "  </text>\r\n";
            INI += "  <options>\r\n";
            INI += "    <Item Name='slideshow' Type='String' Default='0'/>\r\n";
            // The name boxart appears both here and under ndsicon, each inside its own group
            // element.
            INI += "    <Item Name='boxart' Type='String' Default='0'/>\r\n";
            INI += "  </options>\r\n";
            INI += "</INI>";
            // TreeXml is assigned here without being declared in this class. The first Item points
            // at THEME.ini with Type='INI', the same file name that Initialize later registers the
            // schema under.
            TreeXml = "<Items>";
            TreeXml += "  <Item Name='THEME' File='THEME.ini' Type='INI' />";
            // Icons are listed at 64x64. The entries under custom use a doubled backslash in the
            // C# literal, which gives one backslash in the path, for example
            // custom\diagnose.nds.bmp.
            TreeXml += "  <Icons>";
            TreeXml += "    <Item Name='diagnose.nds' File='custom\\diagnose.nds.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "    <Item Name='ds games' File='custom\\ds games.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "    <Item Name='dsision_2.nds' File='custom\\dsision_2.nds.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "    <Item Name='frodods.nds' File='custom\\frodods.nds.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "    <Item Name='gba' File='custom\\gba.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "    <Item Name='moonshell.nds' File='custom\\moonshell.nds.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "    <Item Name='scumm' File='custom\\scumm.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "    <Item Name='snemulds.nds' File='custom\\snemulds.nds.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "    <Item Name='avi' File='avi.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "    <Item Name='cursor' File='cursor.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "    <Item Name='folder' File='folder.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "    <Item Name='folder_up' File='folder_up.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "    <Item Name='fss' File='fss.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "    <Item Name='gba' File='gba.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "    <Item Name='mpc' File='mpc.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "    <Item Name='nds' File='nds.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "    <Item Name='nds_frame' File='nds_frame.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "  </Icons>";
            // Backgrounds are all 256x192 full-screen images.
            TreeXml += "  <Backgrounds>";
            TreeXml += "    <Item Name='bottom' File='bottom.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "    <Item Name='gbaframe' File='gbaframe.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "    <Item Name='top' File='top.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "    <Item Name='top_cover' File='top_cover.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "    <Item Name='top_frame' File='top_frame.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "    <Item Name='settings' File='settings.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "  </Backgrounds>";
            // Controls use their own sizes: battery is 16x32, check and Uncheck are 12x12, the
            // four slides are 64x16, and menu is a 64x320 strip.
            TreeXml += "  <Controls>";
            TreeXml += "    <Item Name='battery' File='battery.bmp' Type='Image' Width='16' Height='32'/>\r\n";
            TreeXml += "    <Item Name='check' File='check.bmp' Type='Image' Width='12' Height='12'/>\r\n";
            TreeXml += "    <Item Name='Uncheck' File='Uncheck.bmp' Type='Image' Width='12' Height='12'/>\r\n";
            TreeXml += "    <Item Name='slide1' File='slide1.bmp' Type='Image' Width='64' Height='16'/>\r\n";
            TreeXml += "    <Item Name='slide2' File='slide2.bmp' Type='Image' Width='64' Height='16'/>\r\n";
            TreeXml += "    <Item Name='slide3' File='slide3.bmp' Type='Image' Width='64' Height='16'/>\r\n";
            TreeXml += "    <Item Name='slide4' File='slide4.bmp' Type='Image' Width='64' Height='16'/>\r\n";
            TreeXml += "    <Item Name='left' File='left.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "    <Item Name='left_mask' File='left_mask.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "    <Item Name='right' File='right.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "    <Item Name='right_mask' File='right_mask.bmp' Type='Image' Width='64' Height='64'/>\r\n";
            TreeXml += "    <Item Name='menu' File='menu.bmp' Type='Image' Width='64' Height='320'/>\r\n";
            TreeXml += "  </Controls>";
            // Sounds are mp3 files, so their entries carry no Width or Height.
            TreeXml += "  <Sounds>";
            TreeXml += "    <Item Name='click' File='click.mp3' Type='Sound' />\r\n";
            TreeXml += "    <Item Name='launch' File='launch.mp3' Type='Sound' />\r\n";
            TreeXml += "  </Sounds>";
            TreeXml += "</Items>";
        }

        /// <summary>
        /// Sets the plugin's metadata and hands the host the tree, the file list and the INI schema
        /// that the constructor prepared.
        /// </summary>
        public override void Initialize()
        {
            Settings.Name = "DSision2";
            // Both extract options are turned off for this skin type.
            Settings.CanExtractRaw = false;
            Settings.CanExtract = false;
            Settings.SkinType = 1;
            // The filter has a description and a file pattern separated by '|', so only files
            // named THEME.ini match.
            Settings.Filter = "DSision 2 INI|THEME.ini";
            // SetTreeNodes is given the TreeXml built in the constructor, and CreateFileList is
            // called directly after it.
            SetTreeNodes(TreeXml);
            CreateFileList();
            // Links THEME.ini to the INI schema, so its settings are read against the groups and
            // defaults declared above.
            RegisterINI("THEME.ini", INI);
        }
    }
}
