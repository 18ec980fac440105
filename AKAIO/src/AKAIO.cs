/*
 * Describes a skin layout to the plugin base class as three XML strings built in the constructor:
 * a resource tree of INI and bitmap entries, and two INI schemas that list each section's items
 * with a type and a default value. Initialize then fills the inherited Settings, passes the tree
 * string to SetTreeNodes, calls CreateFileList, and registers each schema under the file name that
 * the tree's INI entries also use. Initialize reads all three strings, so it relies on the
 * constructor having built them first. The shown code performs no file reading or writing of its
 * own.
 */
using System;
using System.Windows.Forms;
using System.IO;
using DSSM_SDK;

namespace AKAIO
{
    /// <summary>
    /// Derives from BasicPlugin and overrides Initialize; its own state is the CustomINI and INI
    /// strings, and it also fills the inherited TreeXml member, which is not declared in this
    /// class.
    /// </summary>
    public class AKAIO : BasicPlugin
    {
        /// <summary>
        /// Builds all three strings by appending fragments. The field initializers have already set
        /// CustomINI and INI to empty, and the first assignment of each string here replaces that
        /// value rather than appending to it.
        /// </summary>
        public AKAIO()
        {
            CustomINI = "<INI>";
            // Fragments carry no line breaks, so after this line CustomINI is "<INI>
            // <user_name>"; the indentation spaces end up as whitespace between elements.
            CustomINI += "  <user_name>";
            // Every Item has Name, Type and Default attributes. Default is written as attribute
            // text even for numeric positions such as x=22, so any conversion to a number happens
            // wherever the schema is read.
            CustomINI += "    <Item Name='x' Type='String' Default='22'/>";
            CustomINI += "    <Item Name='y' Type='String' Default='0'/>";
            // Color15 defaults here are hexadecimal text such as 0x0398, while some later Color15
            // items default to a plain 0, so both forms appear under this type.
            CustomINI += "    <Item Name='color' Type='Color15' Default='0x0398'/>";
            CustomINI += "    <Item Name='show' Type='String' Default='1'/>";
            CustomINI += "  </user_name>";
            // Section names such as user_name and custom_text become XML element names, so they
            // must stay valid XML names, with no spaces and no leading digit, or the finished
            // string is not well-formed XML.
            CustomINI += "  <custom_text>";
            CustomINI += "    <Item Name='text' Type='String' Default='acekard'/>";
            CustomINI += "    <Item Name='x' Type='String' Default='0'/>";
            CustomINI += "    <Item Name='y' Type='String' Default='0'/>";
            CustomINI += "    <Item Name='w' Type='String' Default='0'/>";
            CustomINI += "    <Item Name='h' Type='String' Default='0'/>";
            CustomINI += "    <Item Name='color' Type='String' Default='0'/>";
            CustomINI += "    <Item Name='show' Type='String' Default='0'/>";
            CustomINI += "  </custom_text>";
            CustomINI += "  <custom_picture>";
            // The picture is named by a String item holding file name text, whose default is 'no
            // file'; it has no matching Image entry in TreeXml.
            CustomINI += "    <Item Name='file' Type='String' Default='no file'/>";
            CustomINI += "    <Item Name='x' Type='String' Default='0'/>";
            CustomINI += "    <Item Name='y' Type='String' Default='0'/>";
            CustomINI += "    <Item Name='show' Type='String' Default='0'/>";
            CustomINI += "  </custom_picture>";
            CustomINI += "</INI>";

            // Uses the same Item layout as CustomINI. Sections repeat item names such as x, y, w
            // and h, so an item is identified by its section together with its name.
            INI = "<INI>";
            INI += "  <global_settings>";
            INI += "    <Item Name='formFrameColor' Type='Color15' Default='0x1337'/>";
            INI += "    <Item Name='formBodyColor' Type='Color15' Default='0x5bbe'/>";
            INI += "    <Item Name='formTextColor' Type='Color15' Default='0x0191'/>";
            INI += "    <Item Name='formTitleTextColor' Type='Color15' Default='0x2d6b'/>";
            INI += "    <Item Name='buttonTextColor' Type='Color15' Default='0x0191'/>";
            INI += "    <Item Name='spinBoxNormalColor' Type='Color15' Default='0x0b3f'/>";
            INI += "    <Item Name='spinBoxFocusColor' Type='Color15' Default='0x0191'/>";
            INI += "    <Item Name='spinBoxFrameColor' Type='Color15' Default='0x1236'/>";
            INI += "    <Item Name='spinBoxTextColor' Type='Color15' Default='0x0191'/>";
            INI += "    <Item Name='spinBoxTextHiLightColor' Type='Color15' Default='0x7fff'/>";
            INI += "    <Item Name='listViewBarColor1' Type='Color15' Default='0x4d60'/>";
            INI += "    <Item Name='listViewBarColor2' Type='Color15' Default='0x24a0'/>";
            // These two Color15 items default to 0 written without the 0x prefix, unlike the other
            // colours in this section.
            INI += "    <Item Name='listTextColor' Type='Color15' Default='0'/>";
            INI += "    <Item Name='listTextHighLightColor' Type='Color15' Default='0'/>";
            INI += "    <Item Name='popMenuTextColor' Type='Color15' Default='0x2d6b'/>";
            INI += "    <Item Name='popMenuTextHighLightColor' Type='Color15' Default='0x7fff'/>";
            INI += "    <Item Name='popMenuBarColor' Type='Color15' Default='0x4d60'/>";
            INI += "  </global_settings>";
            INI += "  <start_button>";
            INI += "    <Item Name='x' Type='String' Default='4'/>";
            INI += "    <Item Name='y' Type='String' Default='172'/>";
            INI += "    <Item Name='w' Type='String' Default='48'/>";
            INI += "    <Item Name='h' Type='String' Default='18'/>";
            INI += "    <Item Name='textColor' Type='Color15' Default='0x7FFF'/>";
            // file is typed String with default 'none', so the start button's image is named by
            // text here and not through an Image entry in the tree.
            INI += "    <Item Name='file' Type='String' Default='none'/>";
            INI += "  </start_button>";
            INI += "  <start_menu>";
            INI += "    <Item Name='x' Type='String' Default='0'/>";
            INI += "    <Item Name='y' Type='String' Default='32'/>";
            INI += "    <Item Name='itemX' Type='String' Default='4'/>";
            INI += "    <Item Name='itemY' Type='String' Default='12'/>";
            INI += "    <Item Name='itemHeight' Type='String' Default='16'/>";
            INI += "  </start_menu>";
            INI += "  <brightness_btn>";
            INI += "    <Item Name='x' Type='String' Default='240'/>";
            INI += "    <Item Name='y' Type='String' Default='1'/>";
            INI += "    <Item Name='w' Type='String' Default='16'/>";
            INI += "    <Item Name='h' Type='String' Default='16'/>";
            INI += "  </brightness_btn>";
            INI += "  <folderup_btn>";
            INI += "    <Item Name='x' Type='String' Default='2'/>";
            INI += "    <Item Name='y' Type='String' Default='2'/>";
            INI += "    <Item Name='w' Type='String' Default='40'/>";
            INI += "    <Item Name='h' Type='String' Default='16'/>";
            INI += "  </folderup_btn>";
            INI += "  <disk_icon>";
            INI += "    <Item Name='x' Type='String' Default='238'/>";
            INI += "    <Item Name='y' Type='String' Default='173'/>";
            INI += "  </disk_icon>";
            INI += "  <main_list>";
            INI += "    <Item Name='textColor' Type='Color15' Default='0x2d6b'/>";
            INI += "    <Item Name='textColorHilight' Type='Color15' Default='0x7fff'/>";
            INI += "    <Item Name='selectionBarColor1' Type='Color15' Default='0x5c00'/>";
            INI += "    <Item Name='selectionBarColor2' Type='Color15' Default='0x2d60'/>";
            INI += "  </main_list>";
            INI += "  <big_clock>";
            INI += "    <Item Name='x' Type='String' Default='8'/>";
            INI += "    <Item Name='y' Type='String' Default='80'/>";
            INI += "    <Item Name='show' Type='String' Default='1'/>";
            INI += "  </big_clock>";
            INI += "  <calendar_year>";
            INI += "    <Item Name='x' Type='String' Default='56'/>";
            INI += "    <Item Name='y' Type='String' Default='28'/>";
            INI += "    <Item Name='show' Type='String' Default='1'/>";
            INI += "  </calendar_year>";
            INI += "  <calendar_month>";
            INI += "    <Item Name='x' Type='String' Default='10'/>";
            INI += "    <Item Name='y' Type='String' Default='28'/>";
            INI += "    <Item Name='show' Type='String' Default='1'/>";
            INI += "  </calendar_month>";
            INI += "  <calendar_day>";
            INI += "    <Item Name='x' Type='String' Default='136'/>";
            INI += "    <Item Name='y' Type='String' Default='37'/>";
            INI += "    <Item Name='show' Type='String' Default='1'/>";
            // highlightColor is the only Color15 item in calendar_day; dw and dh are plain String
            // items like the positions.
            INI += "    <Item Name='highlightColor' Type='Color15' Default='0x0c0f'/>";
            INI += "    <Item Name='dw' Type='String' Default='16'/>";
            INI += "    <Item Name='dh' Type='String' Default='14'/>";
            INI += "  </calendar_day>";
            INI += "  <folder_text>";
            INI += "    <Item Name='x' Type='String' Default='20'/>";
            INI += "    <Item Name='y' Type='String' Default='2'/>";
            INI += "    <Item Name='w' Type='String' Default='160'/>";
            INI += "    <Item Name='h' Type='String' Default='16'/>";
            INI += "    <Item Name='color' Type='Color15' Default='0x2d6b'/>";
            INI += "  </folder_text>";
            INI += "  <setting_window>";
            INI += "    <Item Name='spinBoxWidth' Type='String' Default='108'/>";
            INI += "  </setting_window>";
            INI += "  <rom_info_window>";
            INI += "    <Item Name='w' Type='String' Default='220'/>";
            INI += "    <Item Name='h' Type='String' Default='144'/>";
            INI += "  </rom_info_window>";
            INI += "  <help_window>";
            INI += "    <Item Name='w' Type='String' Default='200'/>";
            INI += "    <Item Name='h' Type='String' Default='160'/>";
            INI += "  </help_window>";
            // The end section has no items, so it contributes only an opening and a closing tag.
            INI += "  <end>";
            INI += "  </end>";
            INI += "</INI>";

            // TreeXml wraps everything in Items. The two Type='INI' entries come first, and the
            // Image entries sit inside the Backgrounds, Calender and Controls group elements.
            TreeXml = "<Items>";
            // These File values match the names passed to RegisterINI in Initialize, so renaming
            // either INI file needs the same change in both places.
            TreeXml += "  <Item Name='uisettings' File='uisettings.ini' Type='INI' />";
            TreeXml += "  <Item Name='custom' File='custom.ini' Type='INI' />";
            TreeXml += "  <Backgrounds>";
            // Image entries end with \r\n, unlike the INI entries above, so the finished string
            // mixes unbroken and line-broken parts. XML treats the break as whitespace between
            // elements. Width and Height give each bitmap's expected size, here 256 by 192.
            TreeXml += "    <Item Name='upper_screen' File='upper_screen.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "    <Item Name='lower_screen' File='lower_screen.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "    <Item Name='gbaframe' File='gbaframe.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "    <Item Name='menu_bg' File='menu_bg.bmp' Type='Image' Width='90' Height='140'/>\r\n";
            TreeXml += "    <Item Name='progress_wnd' File='progress_wnd.bmp' Type='Image' Width='226' Height='60'/>\r\n";
            TreeXml += "  </Backgrounds>";
            TreeXml += "  <Calender>";
            // The doubled backslash is a C# escape, so File holds calendar\clock_colon.bmp, a
            // relative path into a calendar subfolder; the other Calender entries use the same
            // subfolder.
            TreeXml += "    <Item Name='clock_colon' File='calendar\\clock_colon.bmp' Type='Image' Width='24' Height='36'/>\r\n";
            TreeXml += "    <Item Name='clock_numbers' File='calendar\\clock_numbers.bmp' Type='Image' Width='24' Height='360'/>\r\n";
            TreeXml += "    <Item Name='day_numbers' File='calendar\\day_numbers.bmp' Type='Image' Width='6' Height='80'/>\r\n";
            TreeXml += "    <Item Name='year_numbers' File='calendar\\year_numbers.bmp' Type='Image' Width='16' Height='280'/>\r\n";
            TreeXml += "  </Calender>";
            // Controls holds the small widget bitmaps. Sizes range from 2 by 16 for title_bg up to
            // 216 by 15 for progress_bar, and each is given in the entry rather than read from the
            // file.
            TreeXml += "  <Controls>";
            TreeXml += "    <Item Name='arrow_down' File='arrow_down.bmp' Type='Image' Width='10' Height='10'/>\r\n";
            TreeXml += "    <Item Name='arrow_up' File='arrow_up.bmp' Type='Image' Width='10' Height='10'/>\r\n";
            TreeXml += "    <Item Name='brightness' File='brightness.bmp' Type='Image' Width='16' Height='16'/>\r\n";
            TreeXml += "    <Item Name='btn2' File='btn2.bmp' Type='Image' Width='46' Height='36'/>\r\n";
            TreeXml += "    <Item Name='btn3' File='btn3.bmp' Type='Image' Width='56' Height='36'/>\r\n";
            TreeXml += "    <Item Name='btn4' File='btn4.bmp' Type='Image' Width='76' Height='36'/>\r\n";
            TreeXml += "    <Item Name='card_icon_blue' File='card_icon_blue.bmp' Type='Image' Width='16' Height='16'/>\r\n";
            TreeXml += "    <Item Name='cross' File='cross.bmp' Type='Image' Width='10' Height='10'/>\r\n";
            TreeXml += "    <Item Name='folder_minus' File='folder_minus.bmp' Type='Image' Width='10' Height='10'/>\r\n";
            TreeXml += "    <Item Name='folder_minus_single' File='folder_minus_single.bmp' Type='Image' Width='10' Height='10'/>\r\n";
            TreeXml += "    <Item Name='folder_plus' File='folder_plus.bmp' Type='Image' Width='10' Height='10'/>\r\n";
            TreeXml += "    <Item Name='folder_plus_single' File='folder_plus_single.bmp' Type='Image' Width='10' Height='10'/>\r\n";
            TreeXml += "    <Item Name='folder_up' File='folder_up.bmp' Type='Image' Width='14' Height='14'/>\r\n";
            TreeXml += "    <Item Name='note' File='note.bmp' Type='Image' Width='10' Height='10'/>\r\n";
            TreeXml += "    <Item Name='progress_bar' File='progress_bar.bmp' Type='Image' Width='216' Height='15'/>\r\n";
            TreeXml += "    <Item Name='scrollbar_b' File='scrollbar_b.bmp' Type='Image' Width='10' Height='2'/>\r\n";
            TreeXml += "    <Item Name='scrollbar_m' File='scrollbar_m.bmp' Type='Image' Width='10' Height='140'/>\r\n";
            TreeXml += "    <Item Name='scrollbar_t' File='scrollbar_t.bmp' Type='Image' Width='10' Height='2'/>\r\n";
            TreeXml += "    <Item Name='spin_btn_left' File='spin_btn_left.bmp' Type='Image' Width='18' Height='18'/>\r\n";
            TreeXml += "    <Item Name='spin_btn_right' File='spin_btn_right.bmp' Type='Image' Width='18' Height='18'/>\r\n";
            TreeXml += "    <Item Name='tick' File='tick.bmp' Type='Image' Width='10' Height='10'/>\r\n";
            TreeXml += "    <Item Name='title_bg' File='title_bg.bmp' Type='Image' Width='2' Height='16'/>\r\n";
            TreeXml += "    <Item Name='title_left' File='title_left.bmp' Type='Image' Width='4' Height='16'/>\r\n";
            TreeXml += "    <Item Name='title_right' File='title_right.bmp' Type='Image' Width='4' Height='16'/>\r\n";
            TreeXml += "  </Controls>";
            TreeXml += "</Items>";
        }
        #region CustomINI
        /// <summary>
        /// Assigned only in the constructor and read once in Initialize, where it becomes the
        /// schema registered for custom.ini.
        /// </summary>
        private string CustomINI = "";
        #endregion CustomINI
        #region INI
        /// <summary>
        /// Assigned only in the constructor and read once in Initialize, where it becomes the
        /// schema registered for uisettings.ini.
        /// </summary>
        private string INI = "";
        #endregion INI

        /// <summary>
        /// Sets the plugin's descriptive Settings first. It then hands over the tree, creates the
        /// file list, and registers the two schemas, always in that order; keep this order when
        /// adding steps.
        /// </summary>
        public override void Initialize()
        {
            // Name uses the same text as the class name; extraction of both kinds is switched off
            // on the next two lines.
            Settings.Name = "AKAIO";
            Settings.CanExtractRaw = false;
            Settings.CanExtract = false;
            Settings.SkinType = 1;
            // The filter follows the description|pattern form used by Windows Forms file dialogs.
            // The pattern is the exact name uisettings.ini rather than a wildcard, so only that
            // file name matches it.
            Settings.Filter = "AKAIO INI|uisettings.ini";
            // Receives the string built in the constructor, including its INI and Image entries
            // and their sizes.
            SetTreeNodes(TreeXml);
            CreateFileList();
            // Pairs each file name with the XML schema built in the constructor. custom.ini is
            // registered before uisettings.ini, and both names also appear as File values in
            // TreeXml.
            RegisterINI("custom.ini", CustomINI);
            RegisterINI("uisettings.ini", INI);
        }

    }
}
