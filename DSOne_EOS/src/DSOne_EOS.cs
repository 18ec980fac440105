/*
 * Defines a skin format for a DSSM_SDK plugin as two XML strings and passes them to inherited
 * members. The constructor fills INI with a settings schema: sections whose Item elements each
 * carry a Name, a Type of Color15 or String, and a text Default. It also fills the inherited
 * TreeXml with the skin's image files, grouped under Backgrounds, Controls, Icons and RealTime,
 * each with a Width and Height. Initialize then sets the plugin settings, passes TreeXml to
 * SetTreeNodes, calls CreateFileList and registers INI under uisettings.ini. Both strings are
 * complete by then, because a constructor always finishes before any instance method can run on
 * the object.
 */
using System;
using DSSM_SDK;

namespace DSOne_EOS
{
    /// <summary>
    /// Plugin class whose only own field is INI. Apart from the values it writes to inherited
    /// members, everything it does is the fixed text built in the constructor and the order of
    /// calls in Initialize.
    /// </summary>
    public class DSOne_EOS : BasicPlugin
    {
        /// <summary>
        /// Schema text for uisettings.ini. It starts empty and is replaced in the constructor, so
        /// it is never empty when Initialize passes it to RegisterINI.
        /// </summary>
        private string INI = "";
        /// <summary>
        /// Builds both strings by appending literal lines. It reads no input, so every instance
        /// gets identical text. To add a setting, append a line inside the right section, before
        /// that section's closing tag. An Item placed after a closing tag would sit outside every
        /// section.
        /// </summary>
        public DSOne_EOS()
        {
            // The root element opens here and closes at the last append of the constructor's INI
            // part. Every section must sit between those two points for the text to stay one
            // well-formed XML document. Each line ends in \r\n, so the text keeps its line breaks
            // if it is written out or displayed.
            INI = "<INI>\r\n";

            // Colors shared across screens. Each Default is a hex literal kept as text, and the
            // Type attribute marks it as Color15.
            INI += "  <global_settings>\r\n";
            
            // Items are grouped by the prefix of their names: form, list, v/H, logo, popMenu,
            // popSubMenu, spinBox, romInfo, start, cheat and rel. The blank source lines between
            // groups add nothing to the string.
            INI += "    <Item Name='formFrameColor' Type='Color15' Default='0x98c6'/>\r\n";
            INI += "    <Item Name='formBodyColor' Type='Color15' Default='0xffff'/>\r\n";
            INI += "    <Item Name='formTextColor' Type='Color15' Default='0x9084'/>\r\n";
            // Defaults vary in width, such as 0x0 here against 0xffff two lines above. Text that
            // reads these values therefore cannot assume four hex digits.
            INI += "    <Item Name='formTitleTextColor' Type='Color15' Default='0x0'/>\r\n";
            INI += "    <Item Name='buttonTextColor' Type='Color15' Default='0xffff'/>\r\n";
            INI += "    <Item Name='fileNameColor' Type='Color15' Default='0x9084'/>\r\n";

            INI += "    <Item Name='listTextBgColor' Type='Color15' Default='0x98c6'/>\r\n";
            INI += "    <Item Name='listTextColor' Type='Color15' Default='0xbb1f'/>\r\n";
            INI += "    <Item Name='listTextHighLightColor' Type='Color15' Default='0xfb48'/>\r\n";
            INI += "    <Item Name='listSelectBarColor' Type='Color15' Default='0x98c6'/>\r\n";

            // The v and H names are used as they stand. vTextColor and HTextColor share the
            // default 0x9084, and their two highlight items share 0xffff.
            INI += "    <Item Name='vTextColor' Type='Color15' Default='0x9084'/>\r\n";
            INI += "    <Item Name='vTextHighLightColor' Type='Color15' Default='0xffff'/>\r\n";
            INI += "    <Item Name='HTextColor' Type='Color15' Default='0x9084'/>\r\n";
            INI += "    <Item Name='HTextHighLightColor' Type='Color15' Default='0xffff'/>\r\n";

            INI += "    <Item Name='logoFrameColor' Type='Color15' Default='0x98c6'/>\r\n";

            INI += "    <Item Name='popMenuTextColor' Type='Color15' Default='0xbb1f'/>\r\n";
            INI += "    <Item Name='popMenuBarColor' Type='Color15' Default='0x98c6'/>\r\n";
            INI += "    <Item Name='popMenuTextHighLightColor' Type='Color15' Default='0xffff'/>\r\n";
            INI += "    <Item Name='popMenuBodyColor' Type='Color15' Default='0x8422'/>\r\n";
            
            INI += "    <Item Name='popSubMenuTextColor' Type='Color15' Default='0x98c6'/>\r\n";
            INI += "    <Item Name='popSubMenuTextHighLightColor' Type='Color15' Default='0xffff'/>\r\n";
            INI += "    <Item Name='popSubMenuBodyColor' Type='Color15' Default='0xffff'/>\r\n";
            // popSubMenuBody1Color is a separate key from popSubMenuBodyColor, with a different
            // default. The two names differ only by the digit, so renaming either one needs care.
            INI += "    <Item Name='popSubMenuBody1Color' Type='Color15' Default='0x98c6'/>\r\n";
            INI += "    <Item Name='popSubFrameColor' Type='Color15' Default='0x98c6'/>\r\n";

            INI += "    <Item Name='spinBoxNormalColor' Type='Color15' Default='0xffff'/>\r\n";
            INI += "    <Item Name='spinBoxFocusColor' Type='Color15' Default='0x98c6'/>\r\n";
            INI += "    <Item Name='spinBoxFrameColor' Type='Color15' Default='0x98c6'/>\r\n";
            INI += "    <Item Name='spinBoxTextColor' Type='Color15' Default='0xca52'/>\r\n";
            INI += "    <Item Name='spinBoxTextHighLightColor' Type='Color15' Default='0xffff'/>\r\n";

            INI += "    <Item Name='romInfoBodyColor' Type='Color15' Default='0xffff'/>\r\n";
            INI += "    <Item Name='romInfoFrameColor' Type='Color15' Default='0x98c6'/>\r\n";
            INI += "    <Item Name='romInfoTextColor' Type='Color15' Default='0x98c6'/>\r\n";

            INI += "    <Item Name='startTextColor' Type='Color15' Default='0x98c6'/>\r\n";
            INI += "    <Item Name='startHighTextColor' Type='Color15' Default='0xa502'/>\r\n";

            // These three cheat colors live in global_settings, apart from the cheat_* layout
            // sections further down, which hold only geometry.
            INI += "    <Item Name='cheatTitleTextColor' Type='Color15' Default='0x0'/>\r\n";
            INI += "    <Item Name='cheatTextColor' Type='Color15' Default='0x0'/>\r\n";
            INI += "    <Item Name='cheatHighTextColor' Type='Color15' Default='0xd1a0'/>\r\n";

            INI += "    <Item Name='relListViewBarColor' Type='Color15' Default='0x98c6'/>\r\n";
            INI += "    <Item Name='relListViewTextColor' Type='Color15' Default='0x98c6'/>\r\n";
            INI += "    <Item Name='relListViewTextHighLightColor' Type='Color15' Default='0xffff'/>\r\n";
            INI += "    <Item Name='relListViewTitleTextColor' Type='Color15' Default='0x98c6'/>\r\n";
            INI += "    <Item Name='relListViewDarkTextColor' Type='Color15' Default='0xca52'/>\r\n";


            INI += "    <Item Name='relTxtTextColor' Type='Color15' Default='0x98c6'/>\r\n";
            INI += "    <Item Name='relmsgTextColor' Type='Color15' Default='0x98c6'/>\r\n";
            INI += "    <Item Name='relmsgTitleTextColor' Type='Color15' Default='0x0'/>\r\n";

            // Closes the color section. The layout sections below are siblings of it under the
            // root, not children of it.
            INI += "  </global_settings>\r\n";




            // Layout sections follow. Most hold x, y, w and h typed as String, even though the
            // defaults are whole numbers, so the values stay text here. Sections do not all carry
            // the same items: cheat_cancel_all_btn keeps only x and y, calendar adds show, and
            // time_text adds a color.
            INI += "  <start_button>\r\n";

            INI += "    <Item Name='x' Type='String' Default='102'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='173'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='58'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='20'/>\r\n";

            // Item names are unique only within their section. textColor appears again in
            // main_list, and x, y, w and h repeat in almost every section, so the section name is
            // part of what identifies a setting.
            INI += "    <Item Name='textColor' Type='Color15' Default='0x7FFF'/>\r\n";

            // file defaults to the literal word none, which is a non-empty string.
            INI += "    <Item Name='file' Type='String' Default='none'/>\r\n";
            
            INI += "  </start_button>\r\n";
     
            INI += "  <cheat_button>\r\n";
            
            // cheat_button, saver_button and set_up_button all default to y 0, w 55 and h 22.
            // Adding w to x gives spans of 160 to 215, 100 to 155 and 43 to 98, so the three
            // defaults do not overlap. Moving one of them means checking it against the other two.
            INI += "    <Item Name='x' Type='String' Default='160'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='0'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='55'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='22'/>\r\n";
            
            INI += "  </cheat_button>\r\n";

            INI += "  <cheat_close_btn>\r\n";
            
            INI += "    <Item Name='x' Type='String' Default='214'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='2'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='22'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='22'/>\r\n";
            
            INI += "  </cheat_close_btn>\r\n";

            INI += "  <cheat_cancel_all_btn>\r\n";
            
            // Only a position is given here; this section has no w or h item.
            INI += "    <Item Name='x' Type='String' Default='4'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='2'/>\r\n";
            
            INI += "  </cheat_cancel_all_btn>\r\n";

            INI += "  <saver_button>\r\n";
            
            INI += "    <Item Name='x' Type='String' Default='100'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='0'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='55'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='22'/>\r\n";
            
            INI += "  </saver_button>\r\n";

            INI += "  <set_up_button>\r\n";
            
            INI += "    <Item Name='x' Type='String' Default='43'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='0'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='55'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='22'/>\r\n";
            
            INI += "  </set_up_button>\r\n";

            INI += "  <start_menu>\r\n";
            
            // Besides its origin, start_menu holds item spacing values rather than a size: itemX
            // and itemY offsets, itemWidth 54, and several item heights of 14, 15 and 16 under
            // different names.
            INI += "    <Item Name='x' Type='String' Default='0'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='9'/>\r\n";
            INI += "    <Item Name='itemX' Type='String' Default='7'/>\r\n";
            INI += "    <Item Name='itemY' Type='String' Default='10'/>\r\n";
            INI += "    <Item Name='subMenuItemHeight' Type='String' Default='16'/>\r\n";
            INI += "    <Item Name='setupItemHeight' Type='String' Default='16'/>\r\n";
            INI += "    <Item Name='setupMenuItemHeight' Type='String' Default='14'/>\r\n";
            INI += "    <Item Name='itemHeight' Type='String' Default='15'/>\r\n";
            INI += "    <Item Name='itemWidth' Type='String' Default='54'/>\r\n";
            
            INI += "  </start_menu>\r\n";

            INI += "  <pop_close_btn>\r\n";
            
            // pop_close_btn at x 189 with w 20 ends at 209, and y 15 with h 20 ends at 35.
            INI += "    <Item Name='x' Type='String' Default='189'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='15'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='20'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='20'/>\r\n";
            
            INI += "  </pop_close_btn>\r\n";

            INI += "  <list_bar>\r\n";
            
            // x 247 plus w 8 gives 255, one less than the 256 Width of the background images
            // listed in TreeXml. w 8 also equals the Width of the sb_ images there. y 19 plus h
            // 160 gives 179.
            INI += "    <Item Name='x' Type='String' Default='247'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='19'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='8'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='160'/>\r\n";
            
            INI += "  </list_bar>\r\n";

            INI += "  <main_list>\r\n";
            
            // main_list holds only colors and has no position items, unlike most other sections
            // here.
            INI += "    <Item Name='textColor' Type='Color15' Default='0x2d6b'/>\r\n";
            INI += "    <Item Name='textColorHilight' Type='Color15' Default='0x7fff'/>\r\n";
            INI += "    <Item Name='selectionBarColor1' Type='Color15' Default='0x98c6'/>\r\n";
            INI += "    <Item Name='selectionBarColor2' Type='Color15' Default='0x98c6'/>\r\n";
            
            INI += "  </main_list>\r\n";

            INI += "  <calendar>\r\n";
            INI += "    <Item Name='x' Type='String' Default='86'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='116'/>\r\n";
            // show is a String with default 1, not a separate boolean type. file_name_text uses
            // the same form.
            INI += "    <Item Name='show' Type='String' Default='1'/>\r\n";
            INI += "  </calendar>\r\n";

            INI += "  <cheat_title>\r\n";
            
            // cheat_title is wider than the other title-like text sections: w 130 against 40 for
            // saver_text, set_up_text and cheat_text, all with h 16.
            INI += "    <Item Name='x' Type='String' Default='76'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='5'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='130'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='16'/>\r\n";
            
            INI += "  </cheat_title>\r\n";

            INI += "  <saver_text>\r\n";
            
            INI += "    <Item Name='x' Type='String' Default='127'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='6'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='40'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='16'/>\r\n";
            
            INI += "  </saver_text>\r\n";

            INI += "  <set_up_text>\r\n";
            
            INI += "    <Item Name='x' Type='String' Default='67'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='6'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='40'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='16'/>\r\n";
            
            INI += "  </set_up_text>\r\n";

            INI += "  <cheat_text>\r\n";
            
            INI += "    <Item Name='x' Type='String' Default='185'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='6'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='40'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='16'/>\r\n";
            
            INI += "  </cheat_text>\r\n";

            INI += "  <file_name_text>\r\n";
            
            // x 60 plus w 170 ends at 230. y 177 sits between the 173 of start_button and the 179
            // of time_text.
            INI += "    <Item Name='x' Type='String' Default='60'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='177'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='170'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='16'/>\r\n";
            INI += "    <Item Name='show' Type='String' Default='1'/>\r\n";
            
            INI += "  </file_name_text>\r\n";

            INI += "  <time_text>\r\n";
            
            INI += "    <Item Name='x' Type='String' Default='67'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='179'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='150'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='16'/>\r\n";
            // time_text is the only *_text section with its own color item. The other *_text
            // sections carry only geometry, plus show in file_name_text.
            INI += "    <Item Name='color' Type='Color15' Default='0xffff'/>\r\n";
            
            INI += "  </time_text>\r\n";
      
            INI += "  <file_menu>\r\n";
            
            // file_menu and brightness_menu share x 93 and w 84, but differ in y (48 and 50) and h
            // (98 and 74).
            INI += "    <Item Name='x' Type='String' Default='93'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='48'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='84'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='98'/>\r\n";
            
            INI += "  </file_menu>\r\n";

            INI += "  <cheat_menu>\r\n";
            
            // cheat_menu x 175 plus w 84 gives 259, and y 24 plus h 44 gives 68.
            INI += "    <Item Name='x' Type='String' Default='175'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='24'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='84'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='44'/>\r\n";
            
            INI += "  </cheat_menu>\r\n";

            INI += "  <brightness_menu>\r\n";
            
            INI += "    <Item Name='x' Type='String' Default='93'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='50'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='84'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='74'/>\r\n";
            
            INI += "  </brightness_menu>\r\n";

            INI += "  <ui_type_menu>\r\n";
            
            INI += "    <Item Name='x' Type='String' Default='35'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='40'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='100'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='74'/>\r\n";
            
            INI += "  </ui_type_menu>\r\n";

            INI += "  <language_menu>\r\n";
            
            INI += "    <Item Name='x' Type='String' Default='30'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='40'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='237'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='138'/>\r\n";
            
            INI += "  </language_menu>\r\n";

            INI += "  <setup_menu>\r\n";
            
            INI += "    <Item Name='x' Type='String' Default='45'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='24'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='100'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='100'/>\r\n";
            
            INI += "  </setup_menu>\r\n";

            INI += "  <sd_speed_menu>\r\n";
            
            // sd_speed_menu and archive_menu share x 52, y 33 and w 100, and differ only in h (153
            // and 74). run_mode_menu shares x 52 and w 100 but starts at y 28 with h 44.
            INI += "    <Item Name='x' Type='String' Default='52'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='33'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='100'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='153'/>\r\n";
            
            INI += "  </sd_speed_menu>\r\n";

            INI += "  <run_mode_menu>\r\n";
            
            INI += "    <Item Name='x' Type='String' Default='52'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='28'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='100'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='44'/>\r\n";
            
            INI += "  </run_mode_menu>\r\n";

            INI += "  <archive_menu>\r\n";
            
            INI += "    <Item Name='x' Type='String' Default='52'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='33'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='100'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='74'/>\r\n";
            
            INI += "  </archive_menu>\r\n";

            INI += "  <save_menu>\r\n";
            
            INI += "    <Item Name='x' Type='String' Default='115'/>\r\n";
            INI += "    <Item Name='y' Type='String' Default='24'/>\r\n";
            INI += "    <Item Name='w' Type='String' Default='100'/>\r\n";
            INI += "    <Item Name='h' Type='String' Default='74'/>\r\n";
            
            INI += "  </save_menu>\r\n";

            // end is an empty section with no items, but it is still emitted as a pair of tags
            // inside the root.
            INI += "  <end>\r\n";
            INI += "  </end>\r\n";

            // Closes the root last. Any section appended after this line would fall outside the
            // root, and the text would no longer be a single XML document.
            INI += "</INI>";



            //处理资源树形结构

            TreeXml = "<Items>";

            // TreeXml is not declared in this class, which is not partial, so it is inherited from
            // BasicPlugin. This entry names the settings file itself with Type INI. Its file name
            // is the same one used in the Filter and in RegisterINI, so renaming it means changing
            // all three. This line and the group tags carry no \r\n; that affects only line breaks
            // in the text, not the XML structure.
            TreeXml += "  <Item Name='uisettings' File='uisettings.ini' Type='INI' />";

            // Group elements wrap their Item elements. Each group tag is an element name, so it
            // must be closed by a matching tag before the next group opens.
            TreeXml += "  <Backgrounds>";

            // The three backgrounds here are 256 by 192, the same size as mainbg and txtbg under
            // RealTime.
            TreeXml += "    <Item Name='cheatbg' File='cheatbg.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "    <Item Name='lowerbg' File='lowerbg.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "    <Item Name='upperbg' File='upperbg.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            // hotkeybk is smaller, at 198 by 126. Its width matches the 198 of processbg under
            // RealTime.
            TreeXml += "    <Item Name='hotkeybk' File='hotkeybk.bmp' Type='Image' Width='198' Height='126'/>\r\n";

            TreeXml += "  </Backgrounds>";

            TreeXml += "  <Controls>";

            // These File values have no folder part, unlike those under Icons and RealTime, which
            // carry a subfolder prefix.
            TreeXml += "    <Item Name='active' File='active.bmp' Type='Image' Width='6' Height='6'/>\r\n";
            TreeXml += "    <Item Name='activehotkey' File='activehotkey.bmp' Type='Image' Width='9' Height='9'/>\r\n";
            TreeXml += "    <Item Name='activeitem' File='activeitem.bmp' Type='Image' Width='12' Height='12'/>\r\n";
            TreeXml += "    <Item Name='btn' File='btn.bmp' Type='Image' Width='47' Height='14'/>\r\n";
            TreeXml += "    <Item Name='btn2' File='btn2.bmp' Type='Image' Width='47' Height='14'/>\r\n";
            TreeXml += "    <Item Name='cheatbtn' File='cheatbtn.bmp' Type='Image' Width='21' Height='20'/>\r\n";
            TreeXml += "    <Item Name='cheatmenubtn' File='cheatmenubtn.bmp' Type='Image' Width='70' Height='14'/>\r\n";
            // cheatselectbar is 248 wide, 8 less than the 256 of the backgrounds. linebar below is
            // 230 by 1.
            TreeXml += "    <Item Name='cheatselectbar' File='cheatselectbar.bmp' Type='Image' Width='248' Height='19'/>\r\n";
            TreeXml += "    <Item Name='cheat_clear_all_btn' File='cheat_clear_all_btn.bmp' Type='Image' Width='19' Height='16'/>\r\n";
            TreeXml += "    <Item Name='close' File='close.bmp' Type='Image' Width='10' Height='10'/>\r\n";
            TreeXml += "    <Item Name='fathernode' File='fathernode.bmp' Type='Image' Width='14' Height='11'/>\r\n";
            TreeXml += "    <Item Name='linebar' File='linebar.bmp' Type='Image' Width='230' Height='1'/>\r\n";
            TreeXml += "    <Item Name='nextbtn' File='nextbtn.bmp' Type='Image' Width='8' Height='14'/>\r\n";
            TreeXml += "    <Item Name='noactivehotke' File='noactivehotke.bmp' Type='Image' Width='9' Height='9'/>\r\n";
            TreeXml += "    <Item Name='onehotdown' File='onehotdown.bmp' Type='Image' Width='14' Height='11'/>\r\n";
            TreeXml += "    <Item Name='onehoton' File='onehoton.bmp' Type='Image' Width='14' Height='11'/>\r\n";
            TreeXml += "    <Item Name='pitchdown' File='pitchdown.bmp' Type='Image' Width='14' Height='11'/>\r\n";
            TreeXml += "    <Item Name='pitchon' File='pitchon.bmp' Type='Image' Width='14' Height='11'/>\r\n";
            TreeXml += "    <Item Name='popsubbar' File='popsubbar.bmp' Type='Image' Width='1' Height='12'/>\r\n";
            TreeXml += "    <Item Name='prevbtn' File='prevbtn.bmp' Type='Image' Width='8' Height='14'/>\r\n";
            TreeXml += "    <Item Name='savbtn' File='savbtn.bmp' Type='Image' Width='21' Height='20'/>\r\n";
            // The four sb_ images are all 8 by 8.
            TreeXml += "    <Item Name='sb_bg' File='sb_bg.bmp' Type='Image' Width='8' Height='8'/>\r\n";
            TreeXml += "    <Item Name='sb_body' File='sb_body.bmp' Type='Image' Width='8' Height='8'/>\r\n";
            TreeXml += "    <Item Name='sb_part1' File='sb_part1.bmp' Type='Image' Width='8' Height='8'/>\r\n";
            TreeXml += "    <Item Name='sb_part2' File='sb_part2.bmp' Type='Image' Width='8' Height='8'/>\r\n";
            // scmenu and statebar both span the full 256 Width, at heights 26 and 14.
            TreeXml += "    <Item Name='scmenu' File='scmenu.bmp' Type='Image' Width='256' Height='26'/>\r\n";
            TreeXml += "    <Item Name='setbtn' File='setbtn.bmp' Type='Image' Width='21' Height='20'/>\r\n";
            TreeXml += "    <Item Name='statebar' File='statebar.bmp' Type='Image' Width='256' Height='14'/>\r\n";
            // title_left, title_bg and title_right all have Height 23. title_bg is only 2 wide,
            // against 14 for each side piece.
            TreeXml += "    <Item Name='title_bg' File='title_bg.bmp' Type='Image' Width='2' Height='23'/>\r\n";
            TreeXml += "    <Item Name='title_left' File='title_left.bmp' Type='Image' Width='14' Height='23'/>\r\n";
            TreeXml += "    <Item Name='title_right' File='title_right.bmp' Type='Image' Width='14' Height='23'/>\r\n";
            TreeXml += "    <Item Name='triangle' File='triangle.bmp' Type='Image' Width='4' Height='7'/>\r\n";

            TreeXml += "  </Controls>";
            TreeXml += "  <Icons>";

            // The doubled backslash is a C# escape, so the stored path is icon\back.bmp with a
            // single backslash as the folder separator. All ten icons in this group are 32 by 32.
            TreeXml += "    <Item Name='back' File='icon\\back.bmp' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "    <Item Name='bmp' File='icon\\bmp.bmp' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "    <Item Name='dpg' File='icon\\dpg.bmp' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "    <Item Name='gba' File='icon\\gba.bmp' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "    <Item Name='nds' File='icon\\nds.bmp' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "    <Item Name='path' File='icon\\path.bmp' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "    <Item Name='plg' File='icon\\plg.bmp' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "    <Item Name='sav' File='icon\\sav.bmp' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "    <Item Name='txt' File='icon\\txt.bmp' Type='Image' Width='32' Height='32'/>\r\n";
            TreeXml += "    <Item Name='unkown' File='icon\\unkown.bmp' Type='Image' Width='32' Height='32'/>\r\n";

            TreeXml += "  </Icons>";

            TreeXml += "  <RealTime>";

            // RealTime files sit under a realtime folder prefix, written with the same escaped
            // backslash.
            TreeXml += "    <Item Name='mainbg' File='realtime\\mainbg.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            // processbar at 102 by 12 is narrower than processbg at 198 by 99.
            TreeXml += "    <Item Name='processbar' File='realtime\\processbar.bmp' Type='Image' Width='102' Height='12'/>\r\n";
            TreeXml += "    <Item Name='processbg' File='realtime\\processbg.bmp' Type='Image' Width='198' Height='99'/>\r\n";
            TreeXml += "    <Item Name='txtbg' File='realtime\\txtbg.bmp' Type='Image' Width='256' Height='192'/>\r\n";

            TreeXml += "  </RealTime>";

            // Closes the single Items root that every group above must sit inside.
            TreeXml += "</Items>";
        }

        /// <summary>
        /// Sets plugin settings, then hands over the data built in the constructor. SetTreeNodes
        /// runs before CreateFileList, and the INI is registered last; the calls are kept in this
        /// order.
        /// </summary>
        public override void Initialize()
        {
            Settings.Name = "DSOne EOS";
            // Both extract flags are set false. What each flag controls is decided outside this
            // class.
            Settings.CanExtractRaw = false;
            Settings.CanExtract = false;
            Settings.SkinType = 1;
            // Settings.Name must be assigned before this line, because the filter is built from
            // it. With the name set above, the result is DSOne EOS INI|uisettings.ini: a
            // description, a bar, then an exact file name rather than a wildcard pattern.
            Settings.Filter = Settings.Name + " INI|uisettings.ini";
            // Receives the TreeXml text completed in the constructor.
            SetTreeNodes(TreeXml);
            CreateFileList();

            // Registered under the same file name as the tree's INI item and the filter pattern.
            // INI is complete here because the constructor has already run.
            RegisterINI("uisettings.ini", INI);
        }
    }
}
