/*
 * Defines a skin plugin on BasicPlugin that describes, as XML text, which files make up a skin and
 * which settings its INI files hold. The constructor builds seven strings: three INI definitions
 * (INI, PatchINI, PatchGlobalINI) and four file trees (TreeXml, TreeXmlPlugins, TreeXmlGBA,
 * TreeXmlPatch). Initialize then sets the plugin's Settings and declares four modes. For each mode
 * in turn it selects the mode, passes it one tree string and builds its file list, and it
 * registers INI definitions only for modes 0 and 3. Initialize reads the strings the constructor
 * filled, so the constructor's work must be complete before it runs. ActivateTool opens a modal
 * ModifyLoadingScreen dialog when the single tool menu entry is chosen.
 */
using System;
using DSSM_SDK;

namespace DSTwo
{
    /// <summary>
    /// Holds all of its data in string fields that the constructor fills once. Its behaviour comes
    /// from two overrides: Initialize sets up modes and registrations, and ActivateTool handles the
    /// tool menu.
    /// </summary>
    public class DSTwo : BasicPlugin
    {
        /// <summary>
        /// XML definition of uisettings.ini for mode 0 (Normal). The root is &lt;INI&gt;, each
        /// child element is a section, and each Item child gives one setting's Name, Type and
        /// Default. No line breaks are appended while building it, so the whole definition is a
        /// single line of text.
        /// </summary>
        private string INI;

        /// <summary>
        /// File tree for mode 1 (Plugins). It holds only Image items and no INI entry, which
        /// matches Initialize registering no INI for that mode.
        /// </summary>
        private string TreeXmlPlugins;

        /// <summary>
        /// File tree for mode 2 (NDS GBA). Like TreeXmlPlugins, it lists images only and has no INI
        /// registered alongside it.
        /// </summary>
        private string TreeXmlGBA;
        /// <summary>
        /// File tree for mode 3 (Real-Time Menu). It is the only tree that lists two INI files,
        /// globalsettings.ini and uisettings.ini, and both are registered while mode 3 is selected.
        /// </summary>
        private string TreeXmlPatch;
        /// <summary>
        /// Definition of uisettings.ini for mode 3. It shares its file name with the mode 0 file
        /// but is a separate definition with its own item list and defaults.
        /// </summary>
        private string PatchINI;
        /// <summary>
        /// Definition of globalsettings.ini for mode 3. It holds one system section whose three
        /// items are all typed String.
        /// </summary>
        private string PatchGlobalINI;
        /// <summary>
        /// Fills every string field with fixed text through repeated concatenation and reads
        /// nothing from disk. Each += builds a new string, which costs little here because it runs
        /// once per instance.
        /// </summary>
        public DSTwo()
        {
            #region default INI contents
            // Plain assignment starts INI fresh, and every following line appends to it. Removing
            // or reordering a line here can leave an element unclosed, because opening and closing
            // tags sit on different lines.
            INI = "<INI>";
            INI += "  <global_settings>";
            // Items in global_settings are typed Color15, and each Default is written as 0x
            // followed by four hex digits. The values are stored exactly as written and passed on
            // as text.
            INI += "    <Item Name='formFrameColor' Type='Color15' Default='0x980c'/>";
            INI += "    <Item Name='formBodyColor' Type='Color15' Default='0x8c63'/>";
            INI += "    <Item Name='formTextColor' Type='Color15' Default='0xbb1f'/>";
            INI += "    <Item Name='formTitleTextColor' Type='Color15' Default='0xbb1f'/>";
            INI += "    <Item Name='buttonTextColor' Type='Color15' Default='0xffff'/>";
            INI += "    <Item Name='listTextBgColor' Type='Color15' Default='0xa413'/>";
            INI += "    <Item Name='listTextColor' Type='Color15' Default='0xbb1f'/>";
            INI += "    <Item Name='listTextHighLightColor' Type='Color15' Default='0xfb48'/>";
            INI += "    <Item Name='vTextColor' Type='Color15' Default='0xb29e'/>";
            INI += "    <Item Name='vTextHighLightColor' Type='Color15' Default='0xffff'/>";
            INI += "    <Item Name='cheatListTextColor' Type='Color15' Default='0xbb1f'/>";
            INI += "    <Item Name='cheatListTextHighLightColor' Type='Color15' Default='0xfb48'/>";
            INI += "    <Item Name='logoFrameColor' Type='Color15' Default='0xa413'/>";
            INI += "    <Item Name='popMenuTextColor' Type='Color15' Default='0xbb1f'/>";
            INI += "    <Item Name='popMenuTextHighLightColor' Type='Color15' Default='0xf348'/>";
            INI += "    <Item Name='popMenuBodyColor' Type='Color15' Default='0x8422'/>";
            INI += "    <Item Name='popSubMenuTextColor' Type='Color15' Default='0xbb1f'/>";
            INI += "    <Item Name='popSubMenuTextHighLightColor' Type='Color15' Default='0xffff'/>";
            INI += "    <Item Name='popSubMenuBodyColor' Type='Color15' Default='0x8422'/>";
            INI += "    <Item Name='spinBoxNormalColor' Type='Color15' Default='0x940c'/>";
            INI += "    <Item Name='spinBoxFocusColor' Type='Color15' Default='0xb8d7'/>";
            INI += "    <Item Name='spinBoxFrameColor' Type='Color15' Default='0xb8d7'/>";
            INI += "    <Item Name='spinBoxTextColor' Type='Color15' Default='0xa818'/>";
            INI += "    <Item Name='spinBoxTextHighLightColor' Type='Color15' Default='0xffff'/>";
            INI += "    <Item Name='romInfoTextColor' Type='Color15' Default='0xb6bf'/>";
            INI += "    <Item Name='romInfoTitleColor' Type='Color15' Default='0xb6bf'/>";
            INI += "    <Item Name='romInfoBodyColor' Type='Color15' Default='0x8421'/>";
            INI += "    <Item Name='romInfoFrameColor' Type='Color15' Default='0x8000'/>";

            // Although a blank line comes before these items, they still belong to
            // global_settings; the section ends only at the closing tag below.
            INI += "    <Item Name='gameInfoTitleColor' Type='Color15' Default='0xa413'/>";
            INI += "    <Item Name='gameInfoTextColor' Type='Color15' Default='0xb29e'/>";
            INI += "    <Item Name='fileNameTextColor' Type='Color15' Default='0xb29e'/>";
            INI += "    <Item Name='timeTextColor' Type='Color15' Default='0xb29e'/>";
            INI += "    <Item Name='gameNameColor' Type='Color15' Default='0xb29e'/>";
            INI += "    <Item Name='cheatTitleTextColor' Type='Color15' Default='0xb29e'/>";


            // Closes global_settings; every section after this point groups the items for one
            // screen element.
            INI += "  </global_settings>";

            // The file_name section stores positions and a width. Its items are typed String even
            // though they hold numbers, so each Default is kept as literal text; for example, x
            // defaults to the text '127'. The show and titleshow items hold '1' in the same way.
            INI += "  <file_name>";
            INI += "    <Item Name='x' Type='String' Default='127'/>";
            INI += "    <Item Name='y' Type='String' Default='71'/>";
            INI += "    <Item Name='w' Type='String' Default='137'/>";
            INI += "    <Item Name='show' Type='String' Default='1'/>";
            INI += "    <Item Name='titleshow' Type='String' Default='1'/>";
			INI += "  </file_name>";
            //-----------------
            INI += "  <game_name>";
            INI += "    <Item Name='x' Type='String' Default='127'/>";
            INI += "    <Item Name='y' Type='String' Default='101'/>";
            INI += "    <Item Name='show' Type='String' Default='1'/>";
            INI += "  </game_name>";
            //-------------
            INI += "  <file_type>";
            INI += "    <Item Name='x' Type='String' Default='166'/>";
            INI += "    <Item Name='y' Type='String' Default='32'/>";
            INI += "    <Item Name='w' Type='String' Default='78'/>";
            INI += "    <Item Name='h' Type='String' Default='36'/>";
            INI += "    <Item Name='show' Type='String' Default='1'/>";
            INI += "  </file_type>";

            //-----------------
            INI += "  <maker_code>";
            INI += "    <Item Name='x' Type='String' Default='0'/>";
            INI += "    <Item Name='y' Type='String' Default='172'/>";
            INI += "    <Item Name='show' Type='String' Default='1'/>";
            INI += "  </maker_code>";
            //----------------------------------------
            INI += "  <logo_info>";
            INI += "    <Item Name='x' Type='String' Default='127'/>";
            INI += "    <Item Name='y' Type='String' Default='30'/>";
            INI += "  </logo_info>";
            //----------------------------------------
            INI += "  <logo_offset>";
            INI += "    <Item Name='x' Type='String' Default='9'/>";
            INI += "    <Item Name='y' Type='String' Default='1'/>";
            INI += "  </logo_offset>";
            //----------------------
            INI += "  <start_button>";
            INI += "    <Item Name='x' Type='String' Default='0'/>";
            INI += "    <Item Name='y' Type='String' Default='172'/>";
            INI += "    <Item Name='w' Type='String' Default='58'/>";
            INI += "    <Item Name='h' Type='String' Default='20'/>";
            //-------------------
            INI += "    <Item Name='textColor' Type='Color15' Default='0x7FFF'/>";
            INI += "    <Item Name='file' Type='String' Default='none'/>";
            INI += "  </start_button>";
            //------------------
            INI += "  <start_bar>";
            INI += "    <Item Name='x' Type='String' Default='0'/>";
            INI += "    <Item Name='y' Type='String' Default='172'/>";
            INI += "  </start_bar>";
            //------------------
            INI += "  <start_menu>";
            INI += "    <Item Name='x' Type='String' Default='0'/>";
            INI += "    <Item Name='y' Type='String' Default='56'/>";
            //-------------------
            INI += "    <Item Name='itemX' Type='String' Default='12'/>";
            INI += "    <Item Name='itemY' Type='String' Default='18'/>";
            //-------------------
            INI += "    <Item Name='leftlogoupX' Type='String' Default='5'/>";
            INI += "    <Item Name='leftlogoupY' Type='String' Default='6'/>";
            INI += "    <Item Name='leftlogodownX' Type='String' Default='5'/>";
            INI += "    <Item Name='leftlogodownY' Type='String' Default='9'/>";
            //-------------------
            INI += "    <Item Name='rightLogoX' Type='String' Default='4'/>";
            INI += "    <Item Name='rightLogoY' Type='String' Default='0'/>";
            //-------------------
            INI += "    <Item Name='submenuoffsetX' Type='String' Default='4'/>";
            INI += "    <Item Name='submenuoffsetY' Type='String' Default='10'/>";
            //-------------------
            INI += "    <Item Name='subMenuItemHeight' Type='String' Default='16'/>";
            INI += "    <Item Name='itemHeight' Type='String' Default='17'/>";
            INI += "  </start_menu>";
            //------------------
            INI += "  <help_window>";
            INI += "    <Item Name='w' Type='String' Default='200'/>";
            INI += "    <Item Name='h' Type='String' Default='160'/>";
            INI += "  </help_window>";
            //-------------------
            INI += "  <brightness_btn>";
            INI += "    <Item Name='x' Type='String' Default='206'/>";
            INI += "    <Item Name='y' Type='String' Default='174'/>";
            INI += "    <Item Name='w' Type='String' Default='23'/>";
            INI += "    <Item Name='h' Type='String' Default='18'/>";
            INI += "  </brightness_btn>";
            //--------------------
            INI += "  <cheat_cancel_all_btn>";
            INI += "    <Item Name='x' Type='String' Default='160'/>";
            INI += "    <Item Name='y' Type='String' Default='13'/>";
            INI += "  </cheat_cancel_all_btn>";

            //----------------------
            INI += "  <reback_btn>";
            INI += "    <Item Name='x' Type='String' Default='232'/>";
            INI += "    <Item Name='y' Type='String' Default='174'/>";
            INI += "    <Item Name='w' Type='String' Default='23'/>";
            INI += "    <Item Name='h' Type='String' Default='18'/>";
            INI += "  </reback_btn>";
            //--------------
            INI += "  <folderup_btn>";
            INI += "    <Item Name='x' Type='String' Default='2'/>";
            INI += "    <Item Name='y' Type='String' Default='2'/>";
            INI += "    <Item Name='w' Type='String' Default='40'/>";
            INI += "    <Item Name='h' Type='String' Default='16'/>";
            INI += "  </folderup_btn>";
            //--------------
            INI += "  <clsoe_btn>";
            INI += "    <Item Name='x' Type='String' Default='233'/>";
            INI += "    <Item Name='y' Type='String' Default='11'/>";
            INI += "    <Item Name='w' Type='String' Default='40'/>";
            INI += "    <Item Name='h' Type='String' Default='16'/>";
            INI += "  </clsoe_btn>";
            //--------------
            INI += "  <help_btn>";
            INI += "    <Item Name='x' Type='String' Default='170'/>";
            INI += "    <Item Name='y' Type='String' Default='174'/>";
            INI += "    <Item Name='w' Type='String' Default='40'/>";
            INI += "    <Item Name='h' Type='String' Default='16'/>";
            INI += "  </help_btn>";
            //---------------
            INI += "  <disk_icon>";
            INI += "    <Item Name='x' Type='String' Default='178'/>";
            INI += "    <Item Name='y' Type='String' Default='174'/>";
            INI += "  </disk_icon>";
            //-------------------
            INI += "  <big_clock>";
            INI += "    <Item Name='x' Type='String' Default='131'/>";
            INI += "    <Item Name='y' Type='String' Default='141'/>";
            INI += "    <Item Name='show' Type='String' Default='1'/>";
            INI += "  </big_clock>";
            //----------
            INI += "  <calendar_year>";
            INI += "    <Item Name='x' Type='String' Default='172'/>";
            INI += "    <Item Name='y' Type='String' Default='28'/>";
            INI += "    <Item Name='show' Type='String' Default='0'/>";
            INI += "  </calendar_year>";
            //----------
            INI += "  <calendar_month>";
            INI += "    <Item Name='x' Type='String' Default='212'/>";
            INI += "    <Item Name='y' Type='String' Default='28'/>";
            INI += "    <Item Name='show' Type='String' Default='0'/>";
            INI += "  </calendar_month>";
            //----------
            INI += "  <calendar_day>";
            INI += "    <Item Name='x' Type='String' Default='236'/>";
            INI += "    <Item Name='y' Type='String' Default='28'/>";
            INI += "    <Item Name='show' Type='String' Default='0'/>";
            INI += "  </calendar_day>";
            //----------
            INI += "  <main_list>";
            INI += "    <Item Name='textColor' Type='Color15' Default='0x2d6b'/>";
            INI += "    <Item Name='textColorHilight' Type='Color15' Default='0x7fff'/>";
            INI += "    <Item Name='selectionBarColor1' Type='Color15' Default='0x5c00'/>";
            INI += "    <Item Name='selectionBarColor2' Type='Color15' Default='0x2d60'/>";
            INI += "  </main_list>";
            //----------------
            INI += "  <folder_text>";
            INI += "    <Item Name='x' Type='String' Default='123'/>";
            INI += "    <Item Name='y' Type='String' Default='166'/>";
            INI += "    <Item Name='w' Type='String' Default='133'/>";
            INI += "    <Item Name='h' Type='String' Default='16'/>";
            INI += "    <Item Name='color' Type='Color15' Default='0x5a80'/>";
            INI += "    <Item Name='show' Type='String' Default='0'/>";
            INI += "  </folder_text>";
            //------------
            INI += "  <time_text>";
            INI += "    <Item Name='x' Type='String' Default='67'/>";
            INI += "    <Item Name='y' Type='String' Default='178'/>";
            INI += "    <Item Name='w' Type='String' Default='150'/>";
            INI += "    <Item Name='h' Type='String' Default='16'/>";
            INI += "    <Item Name='color' Type='Color15' Default='0x5a80'/>";
            INI += "  </time_text>";
            //----cheat----title---
            INI += "  <cheat_title>";
            INI += "    <Item Name='x' Type='String' Default='15'/>";
            INI += "    <Item Name='y' Type='String' Default='15'/>";
            INI += "    <Item Name='w' Type='String' Default='160'/>";
            INI += "    <Item Name='h' Type='String' Default='150'/>";
            INI += "  </cheat_title>";

            //-------------
            INI += "  <cheat_clearTitle>";
            INI += "    <Item Name='x' Type='String' Default='180'/>";
            INI += "    <Item Name='y' Type='String' Default='13'/>";
            INI += "    <Item Name='w' Type='String' Default='56'/>";
            INI += "    <Item Name='h' Type='String' Default='16'/>";
            INI += "  </cheat_clearTitle>";
            //--------------
            INI += "  <setting_window>";
            INI += "    <Item Name='spinBoxWidth' Type='String' Default='80'/>";
            INI += "  </setting_window>";
            //--------------
            INI += "  <rom_info_window>";
            INI += "    <Item Name='w' Type='String' Default='256'/>";
            INI += "    <Item Name='h' Type='String' Default='192'/>";
            INI += "  </rom_info_window>";

            //--------------
            INI += "  <file_handle_menu>";
            INI += "    <Item Name='x' Type='String' Default='2'/>";
            INI += "    <Item Name='y' Type='String' Default='82'/>";
            INI += "    <Item Name='w' Type='String' Default='45'/>";
            INI += "    <Item Name='h' Type='String' Default='80'/>";
            INI += "  </file_handle_menu>";
            //
            INI += "  <Brightness_menu>";
            INI += "    <Item Name='x' Type='String' Default='2'/>";
            INI += "    <Item Name='y' Type='String' Default='96'/>";
            INI += "    <Item Name='w' Type='String' Default='61'/>";
            INI += "    <Item Name='h' Type='String' Default='80'/>";
            INI += "  </Brightness_menu>";
            //
            INI += "  <UiType_menu>";
            INI += "    <Item Name='x' Type='String' Default='2'/>";
            INI += "    <Item Name='y' Type='String' Default='96'/>";
            INI += "    <Item Name='w' Type='String' Default='61'/>";
            INI += "    <Item Name='h' Type='String' Default='30'/>";
            INI += "  </UiType_menu>";
            //
            INI += "  <Language_menu>";
            INI += "    <Item Name='x' Type='String' Default='2'/>";
            INI += "    <Item Name='y' Type='String' Default='20'/>";
            INI += "    <Item Name='w' Type='String' Default='45'/>";
            INI += "    <Item Name='h' Type='String' Default='155'/>";
            INI += "  </Language_menu>";
            //

            INI += "  <Syset_menu>";
            INI += "    <Item Name='x' Type='String' Default='2'/>";
            INI += "    <Item Name='y' Type='String' Default='80'/>";
            INI += "    <Item Name='w' Type='String' Default='61'/>";
            INI += "    <Item Name='h' Type='String' Default='66'/>";
            INI += "  </Syset_menu>";
            //--------------
            INI += "  <List_type_menu>";
            INI += "    <Item Name='x' Type='String' Default='2'/>";
            INI += "    <Item Name='y' Type='String' Default='125'/>";
            INI += "    <Item Name='w' Type='String' Default='61'/>";
            INI += "    <Item Name='h' Type='String' Default='50'/>";
            INI += "  </List_type_menu>";
            // The end section is empty and holds no Items; it is the last section before the root
            // closes.
            INI += "  <end>";
            INI += "  </end>";            
            // Closes the single <INI> root that every section above sits inside, which completes
            // the definition passed to RegisterINI for mode 0.
            INI += "</INI>";
            // Starts PatchINI fresh with =. Unlike INI, every element here is followed by \r\n, so
            // the text spans several lines while keeping the same element structure.
            PatchINI = "<INI>\r\n";
            PatchINI += "  <global_settings>\r\n";
            // Several names here also appear in INI's global_settings, such as listTextColor and
            // formFrameColor, but with different defaults. Each definition is registered for its
            // own mode and does not merge with the other.
            PatchINI += "    <Item Name='dirTextColor' Type='Color15' Default='0xba33'/>\r\n";
            PatchINI += "    <Item Name='listTextColor' Type='Color15' Default='0xa9ae'/>\r\n";
            PatchINI += "    <Item Name='listTextHighLightColor' Type='Color15' Default='0xb6fc'/>\r\n";
            PatchINI += "    <Item Name='wndListTextColor' Type='Color15' Default='0xcaf9'/>\r\n";
            PatchINI += "    <Item Name='wndListTextHighLightColor' Type='Color15' Default='0xffff'/>\r\n";
            PatchINI += "    <Item Name='ebookTileTextColor' Type='Color15' Default='0xb1cf'/>\r\n";
            PatchINI += "    <Item Name='ebookTextColor' Type='Color15' Default='0xcf1b'/>\r\n";
            PatchINI += "    <Item Name='cheatTileTextColor' Type='Color15' Default='0xbe54'/>\r\n";
            PatchINI += "    <Item Name='cheatTextColor' Type='Color15' Default='0xbe54'/>\r\n";
            PatchINI += "    <Item Name='cheatTextHighLightColor' Type='Color15' Default='0xbe54'/>\r\n";
            PatchINI += "    <Item Name='slowWndTextColor' Type='Color15' Default='0xcaf9'/>\r\n";
            PatchINI += "    <Item Name='rtfWndTitleColor' Type='Color15' Default='0xb1cf'/>\r\n";
            PatchINI += "    <Item Name='rtfWndTextColor' Type='Color15' Default='0xc210'/>\r\n";
            PatchINI += "    <Item Name='rtfWndTextHighLightColor' Type='Color15' Default='0x8eda'/>\r\n";
            // The form and button colour items here repeat names from mode 0's list. The
            // definition still has only one section, global_settings, with no geometry sections.
            PatchINI += "    <Item Name='formFrameColor' Type='Color15' Default='0xbe11'/>\r\n";
            PatchINI += "    <Item Name='formBodyColor' Type='Color15' Default='0x90a6'/>\r\n";
            PatchINI += "    <Item Name='formTextColor' Type='Color15' Default='0xf39c'/>\r\n";
            PatchINI += "    <Item Name='formTitleTextColor' Type='Color15' Default='0x8199'/>\r\n";
            PatchINI += "    <Item Name='buttonTextColor' Type='Color15' Default='0xdad7'/>\r\n";
            PatchINI += "    <Item Name='fileHandleTextColor' Type='Color15' Default='0xba11'/>\r\n";
            // Closing the only section and then the root makes PatchINI much smaller than INI;
            // mode 3's uisettings.ini covers colours only.
            PatchINI += "  </global_settings>\r\n";
            PatchINI += "</INI>";
            // Starts PatchGlobalINI fresh and builds it with \r\n line breaks, in the same way as
            // PatchINI.
            PatchGlobalINI = "<INI>\r\n";
            PatchGlobalINI += "  <system>\r\n";
            // The system section holds three String items. langDirectory defaults to the text
            // 'lang_cn', and brightness and language both default to '1'.
            PatchGlobalINI += "    <Item Name='langDirectory' Type='String' Default='lang_cn'/>\r\n";
            PatchGlobalINI += "    <Item Name='brightness' Type='String' Default='1'/>\r\n";
            PatchGlobalINI += "    <Item Name='language' Type='String' Default='1'/>\r\n";
            PatchGlobalINI += "  </system>\r\n";
            PatchGlobalINI += "</INI>";
            #endregion
            #region 0-TreeXml
            // Mode 0's tree is assigned with = and is not declared among this class's fields. The
            // other three trees build on their own fields with += instead. The root is <Items>,
            // and its children are either top-level Items or group elements.
            TreeXml = "<Items>";
            // A top-level Item of Type INI ties the tree to uisettings.ini, which Initialize
            // registers with the INI definition while mode 0 is selected.
            TreeXml += "  <Item Name='uisettings' File='uisettings.ini' Type='INI' />";
            // Group elements such as Backgrounds, Icons and Controls wrap the Image items. Each
            // Image item names a File together with its Width and Height.
            TreeXml += "  <Backgrounds>";
            TreeXml += "    <Item Name='hotkeybk' File='hotkeybk.bmp' Type='Image' Width='198' Height='127'/>\r\n";
            // lower_screen and upper_screen both give 256 by 192, the same size used for
            // full-screen images in every tree here.
            TreeXml += "    <Item Name='lower_screen' File='lower_screen.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "    <Item Name='upper_screen' File='upper_screen.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "    <Item Name='settingbg' File='settingbg.bmp' Type='Image' Width='198' Height='104'/>\r\n";
            TreeXml += "    <Item Name='progress_wnd' File='progress_wnd.bmp' Type='Image' Width='198' Height='93'/>\r\n";
            TreeXml += "    <Item Name='cheatbg' File='cheatbg.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "  </Backgrounds>";
            TreeXml += "  <Icons>";
            // In a C# literal, \\ is one backslash, so this File is icon\cheat.bmp, a path inside
            // an icon subfolder relative to the skin.
            TreeXml += "    <Item Name='cheat' File='icon\\cheat.bmp' Type='Image' Width='15' Height='16'/>\r\n";
            TreeXml += "    <Item Name='dpg' File='icon\\dpg.bmp' Type='Image' Width='33' Height='32'/>\r\n";
            TreeXml += "    <Item Name='gba' File='icon\\gba.bmp' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "    <Item Name='nds' File='icon\\nds.bmp' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "    <Item Name='plg' File='icon\\plg.bmp' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "    <Item Name='pth' File='icon\\pth.bmp' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "    <Item Name='realtime' File='icon\\realtime.bmp' Type='Image' Width='17' Height='14'/>\r\n";
            TreeXml += "    <Item Name='rpth' File='icon\\rpth.bmp' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "    <Item Name='sav' File='icon\\sav.bmp' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "    <Item Name='txt' File='icon\\txt.bmp' Type='Image' Width='33' Height='32'/>\r\n";
            TreeXml += "    <Item Name='unk' File='icon\\unk.bmp' Type='Image' Width='8' Height='14'/>\r\n";
            // The Icons group also holds items without the icon\ prefix, such as active.bmp. A
            // file's group in the tree and its folder on disk are set independently.
            TreeXml += "    <Item Name='active' File='active.bmp' Type='Image' Width='6' Height='6'/>\r\n";
            TreeXml += "    <Item Name='activehotkey' File='activehotkey.bmp' Type='Image' Width='9' Height='9'/>\r\n";
            TreeXml += "    <Item Name='brightness' File='brightness.bmp' Type='Image' Width='22' Height='18'/>\r\n";
            TreeXml += "    <Item Name='cardFrame0' File='cardFrame0.bmp' Type='Image' Width='23' Height='18'/>\r\n";
            TreeXml += "    <Item Name='cardFrame1' File='cardFrame1.bmp' Type='Image' Width='23' Height='18'/>\r\n";
            TreeXml += "    <Item Name='cheat_clearall' File='cheat_clearall.bmp' Type='Image' Width='16' Height='12'/>\r\n";
            TreeXml += "    <Item Name='noactivehotke' File='noactivehotke.bmp' Type='Image' Width='9' Height='9'/>\r\n";
            TreeXml += "  </Icons>";

            // Controls lists button, clock, form, title and selection images. Some names, such as
            // btn3 and progress_bar, return in TreeXmlPatch with different sizes, because each
            // mode has its own tree.
            TreeXml += "  <Controls>";
            TreeXml += "    <Item Name='btn' File='btn.bmp' Type='Image' Width='47' Height='14'/>\r\n";
            TreeXml += "    <Item Name='btn3' File='btn3.bmp' Type='Image' Width='39' Height='14'/>\r\n";
            TreeXml += "    <Item Name='cheatmenubtn' File='cheatmenubtn.bmp' Type='Image' Width='70' Height='14'/>\r\n";
            TreeXml += "    <Item Name='clock_colon' File='clock_colon.bmp' Type='Image' Width='10' Height='31'/>\r\n";
            TreeXml += "    <Item Name='clock_numbers' File='clock_numbers.bmp' Type='Image' Width='24' Height='310'/>\r\n";
            TreeXml += "    <Item Name='close' File='close.bmp' Type='Image' Width='13' Height='12'/>\r\n";
            TreeXml += "    <Item Name='close1' File='close1.bmp' Type='Image' Width='20' Height='13'/>\r\n";
            TreeXml += "    <Item Name='fathernode' File='fathernode.bmp' Type='Image' Width='11' Height='10'/>\r\n";
            TreeXml += "    <Item Name='onehotdown' File='onehotdown.bmp' Type='Image' Width='11' Height='10'/>\r\n";
            TreeXml += "    <Item Name='onehoton' File='onehoton.bmp' Type='Image' Width='11' Height='10'/>\r\n";
            TreeXml += "    <Item Name='pitchdown' File='pitchdown.bmp' Type='Image' Width='11' Height='10'/>\r\n";
            TreeXml += "    <Item Name='pitchon' File='pitchon.bmp' Type='Image' Width='11' Height='10'/>\r\n";
            TreeXml += "    <Item Name='lamp' File='lamp.bmp' Type='Image' Width='22' Height='38'/>\r\n";
            TreeXml += "    <Item Name='popsubbar' File='popsubbar.bmp' Type='Image' Width='1' Height='12'/>\r\n";
            TreeXml += "    <Item Name='progress_bar' File='progress_bar.bmp' Type='Image' Width='102' Height='12'/>\r\n";
            TreeXml += "    <Item Name='reBack' File='reBack.bmp' Type='Image' Width='23' Height='18'/>\r\n";
            TreeXml += "    <Item Name='selectbar' File='selectbar.bmp' Type='Image' Width='256' Height='42'/>\r\n";
            TreeXml += "    <Item Name='spin_btn_left' File='spin_btn_left.bmp' Type='Image' Width='8' Height='14'/>\r\n";
            TreeXml += "    <Item Name='spin_btn_right' File='spin_btn_right.bmp' Type='Image' Width='8' Height='14'/>\r\n";
            TreeXml += "    <Item Name='startbar' File='startbar.bmp' Type='Image' Width='256' Height='20'/>\r\n";
            TreeXml += "    <Item Name='start_released' File='start_released.bmp' Type='Image' Width='58' Height='20'/>\r\n";
            TreeXml += "    <Item Name='cheatselectbar' File='cheatselectbar.bmp' Type='Image' Width='203' Height='1'/>\r\n";
            // form_L, form_M and form_R share height 116 with widths 28, 3 and 36. The three
            // pieces are listed together as separate Image items.
            TreeXml += "    <Item Name='form_L' File='form_L.bmp' Type='Image' Width='28' Height='116'/>\r\n";
            TreeXml += "    <Item Name='form_M' File='form_M.bmp' Type='Image' Width='3' Height='116'/>\r\n";
            TreeXml += "    <Item Name='form_R' File='form_R.bmp' Type='Image' Width='36' Height='116'/>\r\n";
            TreeXml += "    <Item Name='title_bg' File='title_bg.bmp' Type='Image' Width='2' Height='16'/>\r\n";
            TreeXml += "    <Item Name='title_left' File='title_left.bmp' Type='Image' Width='56' Height='16'/>\r\n";
            TreeXml += "    <Item Name='title_right' File='title_right.bmp' Type='Image' Width='56' Height='16'/>\r\n";
            TreeXml += "    <Item Name='triangle' File='triangle.bmp' Type='Image' Width='14' Height='16'/>\r\n";
            TreeXml += "  </Controls>";
            // Closes the mode 0 tree; the string is complete before Initialize hands it to
            // SetTreeNodes.
            TreeXml += "</Items>";
            #endregion
            #region 1-TreeXmlPlugins
            // TreeXmlPlugins starts as null, and C# string concatenation treats null as empty, so
            // after this line it holds exactly "<Items>". For example, null + "<Items>" yields
            // "<Items>" with no exception.
            TreeXmlPlugins += "<Items>";
            //------------
            TreeXmlPlugins += "  <Backgrounds>";
            // Both Plugins backgrounds are 256 by 192. up_bk.bmp is also the file named in the
            // Plugins entry of Settings.Modes.
            TreeXmlPlugins += "    <Item Name='up_bk' File='up_bk.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXmlPlugins += "    <Item Name='down_bk' File='down_bk.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXmlPlugins += "  </Backgrounds>";

            //------------
            TreeXmlPlugins += "  <Components>";
            TreeXmlPlugins += "    <Item Name='nds' File='nds.bmp' Type='Image' Width='40' Height='42'/>\r\n";
            // The next and prev buttons each come as a press and a release image, all four sized
            // 19 by 17.
            TreeXmlPlugins += "    <Item Name='nextbtn_press' File='nextbtn_press.bmp' Type='Image' Width='19' Height='17'/>\r\n";
            TreeXmlPlugins += "    <Item Name='nextbtn_release' File='nextbtn_release.bmp' Type='Image' Width='19' Height='17'/>\r\n";
            TreeXmlPlugins += "    <Item Name='prevbtn_press' File='prevbtn_press.bmp' Type='Image' Width='19' Height='17'/>\r\n";
            TreeXmlPlugins += "    <Item Name='prevbtn_release' File='prevbtn_release.bmp' Type='Image' Width='19' Height='17'/>\r\n";
            TreeXmlPlugins += "    <Item Name='selectlogo' File='selectlogo.bmp' Type='Image' Width='48' Height='54'/>\r\n";
            TreeXmlPlugins += "    <Item Name='slip' File='slip.bmp' Type='Image' Width='8' Height='8'/>\r\n";
            TreeXmlPlugins += "    <Item Name='text_bk' File='text_bk.bmp' Type='Image' Width='147' Height='43'/>\r\n";
            TreeXmlPlugins += "    <Item Name='unkown' File='unkown.bmp' Type='Image' Width='40' Height='42'/>\r\n";
            TreeXmlPlugins += "  </Components>";
            // Closes the Plugins tree; it holds two groups and no top-level INI item.
            TreeXmlPlugins += "</Items>";
            #endregion
            #region 2-TreeXmlGBA
            // Also starts from a null field, so the first append leaves "<Items>" just as it does
            // for TreeXmlPlugins.
            TreeXmlGBA += "<Items>";
            TreeXmlGBA += "  <Backgrounds>";
            // The boot image is the first background and is 256 by 192, full screen like the other
            // mode backgrounds.
            TreeXmlGBA += "    <Item Name='boot' File='boot.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXmlGBA += "    <Item Name='msgfr' File='msgfr.bmp' Type='Image' Width='195' Height='108'/>\r\n";
            TreeXmlGBA += "    <Item Name='nbacko' File='nbacko.bmp' Type='Image' Width='19' Height='13'/>\r\n";
            TreeXmlGBA += "    <Item Name='maybgo' File='maybgo.bmp' Type='Image' Width='256' Height='168'/>\r\n";
            TreeXmlGBA += "  </Backgrounds>";
            TreeXmlGBA += "  <Icons>";
            // All twelve items in this Icons group share the size 82 by 60. Each name has a
            // counterpart with an extra leading n, such as avo and navo.
            TreeXmlGBA += "    <Item Name='avo' File='avo.bmp' Type='Image' Width='82' Height='60'/>\r\n";
            TreeXmlGBA += "    <Item Name='cheato' File='cheato.bmp' Type='Image' Width='82' Height='60'/>\r\n";
            TreeXmlGBA += "    <Item Name='exito' File='exito.bmp' Type='Image' Width='82' Height='60'/>\r\n";
            TreeXmlGBA += "    <Item Name='navo' File='navo.bmp' Type='Image' Width='82' Height='60'/>\r\n";
            TreeXmlGBA += "    <Item Name='ncheato' File='ncheato.bmp' Type='Image' Width='82' Height='60'/>\r\n";
            TreeXmlGBA += "    <Item Name='nexito' File='nexito.bmp' Type='Image' Width='82' Height='60'/>\r\n";
            TreeXmlGBA += "    <Item Name='nother' File='nother.bmp' Type='Image' Width='82' Height='60'/>\r\n";
            TreeXmlGBA += "    <Item Name='nsaveo' File='nsaveo.bmp' Type='Image' Width='82' Height='60'/>\r\n";
            TreeXmlGBA += "    <Item Name='ntoolo' File='ntoolo.bmp' Type='Image' Width='82' Height='60'/>\r\n";
            TreeXmlGBA += "    <Item Name='other' File='other.bmp' Type='Image' Width='82' Height='60'/>\r\n";
            TreeXmlGBA += "    <Item Name='saveo' File='saveo.bmp' Type='Image' Width='82' Height='60'/>\r\n";
            TreeXmlGBA += "    <Item Name='toolo' File='toolo.bmp' Type='Image' Width='82' Height='60'/>\r\n";
            TreeXmlGBA += "  </Icons>";
            // The Components group holds file list icons at 16 by 15, indicator images at 12 by
            // 12, and wider bars such as filesel at 254 by 22.
            TreeXmlGBA += "  <Components>";
            TreeXmlGBA += "    <Item Name='backo' File='backo.bmp' Type='Image' Width='19' Height='13'/>\r\n";
            TreeXmlGBA += "    <Item Name='butto' File='butto.bmp' Type='Image' Width='61' Height='16'/>\r\n";
            TreeXmlGBA += "    <Item Name='chtfile' File='chtfile.bmp' Type='Image' Width='16' Height='15'/>\r\n";
            TreeXmlGBA += "    <Item Name='directory' File='directory.bmp' Type='Image' Width='16' Height='15'/>\r\n";
            TreeXmlGBA += "    <Item Name='emptyo' File='emptyo.bmp' Type='Image' Width='12' Height='12'/>\r\n";
            TreeXmlGBA += "    <Item Name='fdoto' File='fdoto.bmp' Type='Image' Width='16' Height='15'/>\r\n";
            TreeXmlGBA += "    <Item Name='filesel' File='filesel.bmp' Type='Image' Width='254' Height='22'/>\r\n";
            TreeXmlGBA += "    <Item Name='fullo' File='fullo.bmp' Type='Image' Width='12' Height='12'/>\r\n";
            TreeXmlGBA += "    <Item Name='gbafile' File='gbafile.bmp' Type='Image' Width='16' Height='15'/>\r\n";
            TreeXmlGBA += "    <Item Name='nemptyo' File='nemptyo.bmp' Type='Image' Width='12' Height='12'/>\r\n";
            // newo and nnewo, reseto and nreseto, and reteno and nreteno each pair two images of
            // the same size: 80, 84 and 92 wide by 44.
            TreeXmlGBA += "    <Item Name='newo' File='newo.bmp' Type='Image' Width='80' Height='44'/>\r\n";
            TreeXmlGBA += "    <Item Name='nfullo' File='nfullo.bmp' Type='Image' Width='12' Height='12'/>\r\n";
            TreeXmlGBA += "    <Item Name='nnewo' File='nnewo.bmp' Type='Image' Width='80' Height='44'/>\r\n";
            TreeXmlGBA += "    <Item Name='nreseto' File='nreseto.bmp' Type='Image' Width='84' Height='44'/>\r\n";
            TreeXmlGBA += "    <Item Name='nreteno' File='nreteno.bmp' Type='Image' Width='92' Height='44'/>\r\n";
            TreeXmlGBA += "    <Item Name='reseto' File='reseto.bmp' Type='Image' Width='84' Height='44'/>\r\n";
            TreeXmlGBA += "    <Item Name='reteno' File='reteno.bmp' Type='Image' Width='92' Height='44'/>\r\n";
            TreeXmlGBA += "    <Item Name='subiso' File='subiso.bmp' Type='Image' Width='248' Height='2'/>\r\n";
            TreeXmlGBA += "    <Item Name='subsela' File='subsela.bmp' Type='Image' Width='248' Height='28'/>\r\n";
            TreeXmlGBA += "    <Item Name='subselb' File='subselb.bmp' Type='Image' Width='248' Height='28'/>\r\n";
            TreeXmlGBA += "    <Item Name='title' File='title.bmp' Type='Image' Width='256' Height='24'/>\r\n";
            TreeXmlGBA += "    <Item Name='titlesub' File='titlesub.bmp' Type='Image' Width='256' Height='24'/>\r\n";
            TreeXmlGBA += "    <Item Name='zipfile' File='zipfile.bmp' Type='Image' Width='16' Height='15'/>\r\n";
            TreeXmlGBA += "    <Item Name='¦µÁÁ' File='¦µÁÁ.bmp' Type='Image' Width='16' Height='15'/>\r\n";
            TreeXmlGBA += "  </Components>";
            // Closes the NDS GBA tree, which, like the Plugins tree, has no INI item.
            TreeXmlGBA += "</Items>";
            #endregion
            #region 3-TreeXmlPatch
            // Also starts from a null field. Its two top-level INI items name globalsettings.ini
            // and uisettings.ini, both of which Initialize registers for mode 3.
            TreeXmlPatch += "<Items>";
            TreeXmlPatch += "  <Item Name='globalsettings' File='globalsettings.ini' Type='INI' />";
            TreeXmlPatch += "  <Item Name='uisettings' File='uisettings.ini' Type='INI' />";

            TreeXmlPatch += "  <Backgrounds>";
            // Most backgrounds here are 256 by 192. listbg at 174 by 80 and the two serchcheat
            // dialog backgrounds are smaller.
            TreeXmlPatch += "    <Item Name='cheatSetBg' File='cheatSetBg.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXmlPatch += "    <Item Name='keyboardbg' File='keyboardbg.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXmlPatch += "    <Item Name='listbg' File='listbg.bmp' Type='Image' Width='174' Height='80'/>\r\n";
            TreeXmlPatch += "    <Item Name='mainInterface' File='mainInterface.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXmlPatch += "    <Item Name='scanbackground' File='scanbackground.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXmlPatch += "    <Item Name='slowbg' File='slowbg.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXmlPatch += "    <Item Name='txtbg' File='txtbg.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            // These entries live in a serchcheat subfolder; the \\ in the literal becomes a single
            // backslash, giving serchcheat\addcheat_bk.bmp.
            TreeXmlPatch += "    <Item Name='addcheat_bk' File='serchcheat\\addcheat_bk.bmp' Type='Image' Width='197' Height='104'/>\r\n";
            TreeXmlPatch += "    <Item Name='changecheat_bk' File='serchcheat\\changecheat_bk.bmp' Type='Image' Width='197' Height='80'/>\r\n";
            TreeXmlPatch += "    <Item Name='cheatlist_bk' File='serchcheat\\cheatlist_bk.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXmlPatch += "    <Item Name='result_bk' File='serchcheat\\result_bk.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXmlPatch += "  </Backgrounds>";

            TreeXmlPatch += "  <Icons>";
            // Icons here come mostly in pairs of one active or light image and one dark image.
            // Each pair shares a size, such as brightnessdark and brightnesslight at 46 by 16.
            TreeXmlPatch += "    <Item Name='brightnessdark' File='icon\\brightnessdark.bmp' Type='Image' Width='46' Height='16'/>\r\n";
            TreeXmlPatch += "    <Item Name='brightnesslight' File='icon\\brightnesslight.bmp' Type='Image' Width='46' Height='16'/>\r\n";
            TreeXmlPatch += "    <Item Name='cheatActivekWnd' File='icon\\cheatActivekWnd.bmp' Type='Image' Width='15' Height='16'/>\r\n";
            TreeXmlPatch += "    <Item Name='cheatDarkWnd' File='icon\\cheatDarkWnd.bmp' Type='Image' Width='16' Height='16'/>\r\n";
            TreeXmlPatch += "    <Item Name='realtimeLrActiveWnd' File='icon\\realtimeLrActiveWnd.bmp' Type='Image' Width='16' Height='14'/>\r\n";
            TreeXmlPatch += "    <Item Name='realtimeLrDarkWnd' File='icon\\realtimeLrDarkWnd.bmp' Type='Image' Width='16' Height='14'/>\r\n";
            TreeXmlPatch += "    <Item Name='rebackActiveWnd' File='icon\\rebackActiveWnd.bmp' Type='Image' Width='10' Height='10'/>\r\n";
            TreeXmlPatch += "    <Item Name='rebackdark' File='icon\\rebackdark.bmp' Type='Image' Width='34' Height='19'/>\r\n";
            TreeXmlPatch += "    <Item Name='rebacklight' File='icon\\rebacklight.bmp' Type='Image' Width='34' Height='19'/>\r\n";
            TreeXmlPatch += "    <Item Name='resetActiveWnd' File='icon\\resetActiveWnd.bmp' Type='Image' Width='13' Height='12'/>\r\n";
            TreeXmlPatch += "    <Item Name='resetdark' File='icon\\resetdark.bmp' Type='Image' Width='34' Height='18'/>\r\n";
            TreeXmlPatch += "    <Item Name='resetlight' File='icon\\resetlight.bmp' Type='Image' Width='34' Height='18'/>\r\n";
            TreeXmlPatch += "    <Item Name='seekActiveWnd' File='icon\\seekActiveWnd.bmp' Type='Image' Width='14' Height='16'/>\r\n";
            TreeXmlPatch += "    <Item Name='seekDarkWnd' File='icon\\seekDarkWnd.bmp' Type='Image' Width='14' Height='16'/>\r\n";
            TreeXmlPatch += "    <Item Name='slowActiveWnd' File='icon\\slowActiveWnd.bmp' Type='Image' Width='16' Height='17'/>\r\n";
            TreeXmlPatch += "    <Item Name='slowDarkWnd' File='icon\\slowDarkWnd.bmp' Type='Image' Width='16' Height='17'/>\r\n";
            TreeXmlPatch += "    <Item Name='txtActiveWnd' File='icon\\txtActiveWnd.bmp' Type='Image' Width='16' Height='14'/>\r\n";
            TreeXmlPatch += "    <Item Name='txtDarkWnd' File='icon\\txtDarkWnd.bmp' Type='Image' Width='16' Height='14'/>\r\n";
            TreeXmlPatch += "    <Item Name='wnddarkbar' File='icon\\wnddarkbar.bmp' Type='Image' Width='111' Height='27'/>\r\n";
            TreeXmlPatch += "    <Item Name='wndlightbar' File='icon\\wndlightbar.bmp' Type='Image' Width='111' Height='27'/>\r\n";
            TreeXmlPatch += "  </Icons>";
            //------------
            TreeXmlPatch += "  <Controls>";
            // Controls mixes files at the skin root with files under serchcheat. Names are not
            // unique across the group: brokeline and slip each appear twice with different File
            // paths and sizes.
            TreeXmlPatch += "    <Item Name='bar' File='bar.bmp' Type='Image' Width='8' Height='138'/>\r\n";
            TreeXmlPatch += "    <Item Name='brightselectbar' File='brightselectbar.bmp' Type='Image' Width='229' Height='38'/>\r\n";
            TreeXmlPatch += "    <Item Name='brokeline' File='brokeline.bmp' Type='Image' Width='96' Height='3'/>\r\n";
            TreeXmlPatch += "    <Item Name='btn3' File='btn3.bmp' Type='Image' Width='56' Height='18'/>\r\n";
            TreeXmlPatch += "    <Item Name='cheatselectbar' File='cheatselectbar.bmp' Type='Image' Width='203' Height='1'/>\r\n";
            TreeXmlPatch += "    <Item Name='cheat_clearall' File='cheat_clearall.bmp' Type='Image' Width='16' Height='12'/>\r\n";
            TreeXmlPatch += "    <Item Name='close' File='close.bmp' Type='Image' Width='13' Height='12'/>\r\n";
            // The copy, cut, delete and paste controls each have a dark and a light image, all 16
            // by 14.
            TreeXmlPatch += "    <Item Name='copydark' File='copydark.bmp' Type='Image' Width='16' Height='14'/>\r\n";
            TreeXmlPatch += "    <Item Name='copylight' File='copylight.bmp' Type='Image' Width='16' Height='14'/>\r\n";
            TreeXmlPatch += "    <Item Name='cutdark' File='cutdark.bmp' Type='Image' Width='16' Height='14'/>\r\n";
            TreeXmlPatch += "    <Item Name='cutlight' File='cutlight.bmp' Type='Image' Width='16' Height='14'/>\r\n";
            TreeXmlPatch += "    <Item Name='darknums' File='darknums.bmp' Type='Image' Width='18' Height='52'/>\r\n";
            TreeXmlPatch += "    <Item Name='darkselectbar' File='darkselectbar.bmp' Type='Image' Width='229' Height='38'/>\r\n";
            TreeXmlPatch += "    <Item Name='deldark' File='deldark.bmp' Type='Image' Width='16' Height='14'/>\r\n";
            TreeXmlPatch += "    <Item Name='dellight' File='dellight.bmp' Type='Image' Width='16' Height='14'/>\r\n";
            TreeXmlPatch += "    <Item Name='down' File='down.bmp' Type='Image' Width='8' Height='7'/>\r\n";
            TreeXmlPatch += "    <Item Name='fatherNode' File='fatherNode.bmp' Type='Image' Width='11' Height='10'/>\r\n";
            TreeXmlPatch += "    <Item Name='fileleft' File='fileleft.bmp' Type='Image' Width='8' Height='71'/>\r\n";
            TreeXmlPatch += "    <Item Name='filemid' File='filemid.bmp' Type='Image' Width='12' Height='71'/>\r\n";
            TreeXmlPatch += "    <Item Name='fileright' File='fileright.bmp' Type='Image' Width='8' Height='71'/>\r\n";
            TreeXmlPatch += "    <Item Name='filetextbg' File='filetextbg.bmp' Type='Image' Width='3' Height='12'/>\r\n";
            TreeXmlPatch += "    <Item Name='keyboarddel' File='keyboarddel.bmp' Type='Image' Width='17' Height='10'/>\r\n";
            TreeXmlPatch += "    <Item Name='keyboardok' File='keyboardok.bmp' Type='Image' Width='13' Height='10'/>\r\n";
            TreeXmlPatch += "    <Item Name='keyboardselecticon' File='keyboardselecticon.bmp' Type='Image' Width='26' Height='23'/>\r\n";
            TreeXmlPatch += "    <Item Name='lightnums' File='lightnums.bmp' Type='Image' Width='18' Height='52'/>\r\n";
            TreeXmlPatch += "    <Item Name='listbar' File='listbar.bmp' Type='Image' Width='109' Height='11'/>\r\n";
            TreeXmlPatch += "    <Item Name='listslip' File='listslip.bmp' Type='Image' Width='20' Height='22'/>\r\n";
            TreeXmlPatch += "    <Item Name='pastedark' File='pastedark.bmp' Type='Image' Width='16' Height='14'/>\r\n";
            TreeXmlPatch += "    <Item Name='pastelight' File='pastelight.bmp' Type='Image' Width='16' Height='14'/>\r\n";
            TreeXmlPatch += "    <Item Name='pitch_on' File='pitch_on.bmp' Type='Image' Width='11' Height='10'/>\r\n";
            // progress_bar and progress_wnd here are 216 by 15 and 226 by 60. These differ from
            // mode 0's entries with the same file names, since each tree lists its own sizes.
            TreeXmlPatch += "    <Item Name='progress_bar' File='progress_bar.bmp' Type='Image' Width='216' Height='15'/>\r\n";
            TreeXmlPatch += "    <Item Name='progress_wnd' File='progress_wnd.bmp' Type='Image' Width='226' Height='60'/>\r\n";
            TreeXmlPatch += "    <Item Name='readpen' File='readpen.bmp' Type='Image' Width='10' Height='10'/>\r\n";
            TreeXmlPatch += "    <Item Name='selecticon' File='selecticon.bmp' Type='Image' Width='5' Height='9'/>\r\n";
            TreeXmlPatch += "    <Item Name='shut_down' File='shut_down.bmp' Type='Image' Width='11' Height='10'/>\r\n";
            TreeXmlPatch += "    <Item Name='singaloff' File='singaloff.bmp' Type='Image' Width='11' Height='10'/>\r\n";
            TreeXmlPatch += "    <Item Name='singalon' File='singalon.bmp' Type='Image' Width='11' Height='10'/>\r\n";
            TreeXmlPatch += "    <Item Name='slip' File='slip.bmp' Type='Image' Width='8' Height='13'/>\r\n";
            TreeXmlPatch += "    <Item Name='slowbar' File='slowbar.bmp' Type='Image' Width='39' Height='18'/>\r\n";
            TreeXmlPatch += "    <Item Name='slowdec' File='slowdec.bmp' Type='Image' Width='19' Height='13'/>\r\n";
            TreeXmlPatch += "    <Item Name='slowinc' File='slowinc.bmp' Type='Image' Width='17' Height='16'/>\r\n";
            TreeXmlPatch += "    <Item Name='smallnums' File='smallnums.bmp' Type='Image' Width='5' Height='84'/>\r\n";
            TreeXmlPatch += "    <Item Name='title_bg' File='title_bg.bmp' Type='Image' Width='2' Height='17'/>\r\n";
            TreeXmlPatch += "    <Item Name='title_left' File='title_left.bmp' Type='Image' Width='8' Height='17'/>\r\n";
            TreeXmlPatch += "    <Item Name='title_right' File='title_right.bmp' Type='Image' Width='8' Height='17'/>\r\n";
            TreeXmlPatch += "    <Item Name='up' File='up.bmp' Type='Image' Width='8' Height='7'/>\r\n";
            TreeXmlPatch += "    <Item Name='writepen' File='writepen.bmp' Type='Image' Width='42' Height='10'/>\r\n";
            // From here to the end of the group, every File sits under serchcheat.
            TreeXmlPatch += "    <Item Name='arrowhead' File='serchcheat\\arrowhead.bmp' Type='Image' Width='5' Height='24'/>\r\n";
            TreeXmlPatch += "    <Item Name='arrowhead_L' File='serchcheat\\arrowhead_L.bmp' Type='Image' Width='3' Height='5'/>\r\n";
            TreeXmlPatch += "    <Item Name='arrowhead_R' File='serchcheat\\arrowhead_R.bmp' Type='Image' Width='3' Height='5'/>\r\n";
            // This second brokeline entry points to serchcheat\brokeline.bmp at 225 by 1, while
            // the earlier one points to brokeline.bmp at 96 by 3.
            TreeXmlPatch += "    <Item Name='brokeline' File='serchcheat\\brokeline.bmp' Type='Image' Width='225' Height='1'/>\r\n";
            TreeXmlPatch += "    <Item Name='btn_bk' File='serchcheat\\btn_bk.bmp' Type='Image' Width='67' Height='20'/>\r\n";
            TreeXmlPatch += "    <Item Name='select_bk' File='serchcheat\\select_bk.bmp' Type='Image' Width='214' Height='26'/>\r\n";
            TreeXmlPatch += "    <Item Name='select_logo' File='serchcheat\\select_logo.bmp' Type='Image' Width='5' Height='1'/>\r\n";
            // This second slip entry points to serchcheat\slip.bmp at 2 by 9, while the earlier
            // one is slip.bmp at 8 by 13.
            TreeXmlPatch += "    <Item Name='slip' File='serchcheat\\slip.bmp' Type='Image' Width='2' Height='9'/>\r\n";
            TreeXmlPatch += "    <Item Name='spinbox_bk' File='serchcheat\\spinbox_bk.bmp' Type='Image' Width='223' Height='26'/>\r\n";
            TreeXmlPatch += "    <Item Name='state_bar0' File='serchcheat\\state_bar0.bmp' Type='Image' Width='4' Height='120'/>\r\n";
            TreeXmlPatch += "    <Item Name='state_bar1' File='serchcheat\\state_bar1.bmp' Type='Image' Width='3' Height='104'/>\r\n";
            TreeXmlPatch += "    <Item Name='turnoff' File='serchcheat\\turnoff.bmp' Type='Image' Width='10' Height='10'/>\r\n";
            TreeXmlPatch += "  </Controls>";
            // Closes the Real-Time Menu tree and ends the constructor's string building.
            TreeXmlPatch += "</Items>";
            #endregion
        }
        //--------------Modify Loading Screen------------------
        public override void ActivateTool(string Name)
        {
            // A plain, case-sensitive string comparison. It matches only the single entry set in
            // Settings.ToolMenuItems, and any other Name falls through and does nothing.
            if (Name == "Modify Loading Screen")
            {
                // A new dialog instance is created on every activation, so no state carries over
                // from one use to the next.
                ModifyLoadingScreen Form = new ModifyLoadingScreen();
                // ShowDialog is modal, so control stays here until the dialog closes, and Dispose
                // runs only after that.
                Form.ShowDialog();
                Form.Dispose();
            }
        }

        /// <summary>
        /// Settings.Name is set first because the Filter and Modes strings below are built from it.
        /// Modes are then declared and each mode is configured in index order. Mode 0 is selected
        /// again at the end, so it is the mode left active when Initialize returns.
        /// </summary>
        public override void Initialize()
        {
            //=======================================================================
            // Register the plugin's name, that must match the class name
            //=======================================================================

            Settings.Name = "DSTwo";

            // Both extraction flags are turned off here and are not changed anywhere else in this
            // class.
            Settings.CanExtract = false;    // Disallow extraction of files
            Settings.CanExtractRaw = false;



            Settings.SkinType = 1;

            // Settings.Name is already "DSTwo" here, so the filter becomes "DSTwo
            // INI|uisettings.ini". Moving this line above the Name assignment would build it from
            // whatever Name held before.
            Settings.Filter = Settings.Name + " INI|uisettings.ini";				// Use these to filter the file list (optional)
            // The single menu entry here must stay identical to the string tested in ActivateTool;
            // if the two differ, choosing the entry opens nothing.
            Settings.ToolMenuItems = new string[] { "Modify Loading Screen" };


            //-----------
            // Add Modes
            //-----------
            #region modes
            Settings.Modes = new string[]{
			"Normal|"+Settings.Name+" INI|uisettings.ini",
			"Plugins|up_bk.bmp|up_bk.bmp",
			"NDS GBA|Boot.bmp|Boot.bmp",
            "Real-Time Menu|globalsettings.ini|globalsettings.ini"
					};
            //---------------------------------------------------------
            //-----------
            CreateModes(4);
            #endregion

            #region 0 normal
            // Modes are addressed by their position in Settings.Modes: 0 Normal, 1 Plugins, 2 NDS
            // GBA, 3 Real-Time Menu. CreateModes(4) matches that count. Each group selects its
            // mode first, so the tree, file list and INI calls after it are made while that mode
            // is current.
            SelectMode(0);
            // The tree is set before CreateFileList runs, so the file list is built from the tree
            // that was just given.
            SetTreeNodes(TreeXml);
            CreateFileList();
            // Registers the mode 0 definition under the name that TreeXml's INI item and the
            // Normal filter both use.
            RegisterINI("uisettings.ini", INI);
            #endregion
            #region 1 plugin
            // The Plugins mode receives a tree and a file list but no RegisterINI call, matching a
            // tree that has no INI item.
            SelectMode(1);
            SetTreeNodes(TreeXmlPlugins);
            CreateFileList();

            #endregion
            #region 2 nds gba
            // The NDS GBA mode is set up the same way as Plugins, with a tree and a file list
            // only.
            SelectMode(2);
            SetTreeNodes(TreeXmlGBA);
            CreateFileList();
            #endregion

            // The Real-Time Menu mode, index 3, gets its tree and file list first, then two INI
            // registrations.
            SelectMode(3);
            SetTreeNodes(TreeXmlPatch);
            CreateFileList();
            // Uses the same file name as mode 0 but the PatchINI definition. Because mode 3 is
            // selected at this point, the registration is made in that mode's context.
            RegisterINI("uisettings.ini", PatchINI);
            // Registers globalsettings.ini, the file named in the Real-Time Menu entry of
            // Settings.Modes. Mode 0 is selected again right after this.
            RegisterINI("globalsettings.ini", PatchGlobalINI);

            // Set back to default mode
            SelectMode(0);
        }
    }
}
