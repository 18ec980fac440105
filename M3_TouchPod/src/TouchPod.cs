using System;
using DSSM_SDK;

namespace M3_TouchPod
{
    /// <summary>
    /// Describes one skin layout through the BasicPlugin base: the constructor fills TreeXml, and
    /// Initialize later sets the plugin settings and passes that same XML on, so the two steps
    /// share TreeXml as their only link.
    /// </summary>
    public class TouchPod : BasicPlugin
    {
        /// <summary>
        /// TreeXml is built here rather than in Initialize, so it is already filled when Initialize
        /// runs on an instance made through this constructor.
        /// </summary>
        public TouchPod()
        {
            CreateTreeXml();
        }

        /// <summary>
        /// Builds one XML string whose root Items element holds three groups: Backgrounds with 10
        /// images, Controls with 16 and Icons with 18. Each Item gives a name, a bitmap file, a
        /// Type of Image and a pixel Width and Height. Calling it again starts over and does not
        /// append a second copy.
        /// </summary>
        public void CreateTreeXml()
        {
            // Plain assignment rather than += discards any earlier content of TreeXml, which is
            // what keeps repeated calls from doubling the items.
            TreeXml  = "<Items>";
            // Group tags carry no line break while each Item line ends in CR LF; that whitespace
            // sits between elements and leaves the element nesting unchanged.
            TreeXml += "  <Backgrounds>";
            TreeXml += "    <Item Name='desktop' File='desktop.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "    <Item Name='top_desktop' File='top_desktop.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "    <Item Name='bottom_bar' File='bottom_bar.bmp' Type='Image' Width='256' Height='16'/>\r\n";
            TreeXml += "    <Item Name='top_line' File='top_line.bmp' Type='Image' Width='256' Height='3'/>\r\n";
            TreeXml += "    <Item Name='box_240x80' File='box_240x80.bmp' Type='Image' Width='256' Height='80'/>\r\n";
            TreeXml += "    <Item Name='menu_bar' File='menu_bar.bmp' Type='Image' Width='256' Height='18'/>\r\n";
            TreeXml += "    <Item Name='menu_list' File='menu_list.bmp' Type='Image' Width='103' Height='54'/>\r\n";
            TreeXml += "    <Item Name='tabs_1' File='tabs_1.bmp' Type='Image' Width='256' Height='19'/>\r\n";
            TreeXml += "    <Item Name='tabs_2' File='tabs_2.bmp' Type='Image' Width='256' Height='19'/>\r\n";
            TreeXml += "    <Item Name='top_bar' File='top_bar.bmp' Type='Image' Width='72' Height='16'/>\r\n";
            TreeXml += "  </Backgrounds>";

            TreeXml += "  <Controls>";          
            // The DLPLAY and START buttons each come as an OFF and an ON image of the same 40 by
            // 18 size.
            TreeXml += "    <Item Name='BUTTON_DLPLAY_OFF' File='BUTTON_DLPLAY_OFF.bmp' Type='Image' Width='40' Height='18'/>\r\n";
            TreeXml += "    <Item Name='BUTTON_DLPLAY_ON' File='BUTTON_DLPLAY_ON.bmp' Type='Image' Width='40' Height='18'/>\r\n";
            TreeXml += "    <Item Name='BUTTON_START_OFF' File='BUTTON_START_OFF.bmp' Type='Image' Width='40' Height='18'/>\r\n";
            TreeXml += "    <Item Name='BUTTON_START_ON' File='BUTTON_START_ON.bmp' Type='Image' Width='40' Height='18'/>\r\n";
            // The option images pair a reject and a select state, all 12 by 12, for both the p and
            // s variants.
            TreeXml += "    <Item Name='option_p_reject' File='option_p_reject.bmp' Type='Image' Width='12' Height='12'/>\r\n";
            TreeXml += "    <Item Name='option_p_select' File='option_p_select.bmp' Type='Image' Width='12' Height='12'/>\r\n";
            TreeXml += "    <Item Name='option_s_reject' File='option_s_reject.bmp' Type='Image' Width='12' Height='12'/>\r\n";
            TreeXml += "    <Item Name='option_s_select' File='option_s_select.bmp' Type='Image' Width='12' Height='12'/>\r\n";
            TreeXml += "    <Item Name='process_bar' File='process_bar.bmp' Type='Image' Width='200' Height='8'/>\r\n";
            TreeXml += "    <Item Name='scroll_bar' File='scroll_bar.bmp' Type='Image' Width='10' Height='136'/>\r\n";
            TreeXml += "    <Item Name='scroll_block' File='scroll_block.bmp' Type='Image' Width='10' Height='9'/>\r\n";
            TreeXml += "    <Item Name='tree_fold' File='tree_fold.bmp' Type='Image' Width='12' Height='12'/>\r\n";
            TreeXml += "    <Item Name='tree_unfold' File='tree_unfold.bmp' Type='Image' Width='12' Height='12'/>\r\n";
            TreeXml += "    <Item Name='arrow_df' File='arrow_df.bmp' Type='Image' Width='10' Height='10'/>\r\n";
            TreeXml += "    <Item Name='arrow_dn' File='arrow_dn.bmp' Type='Image' Width='10' Height='10'/>\r\n";
            TreeXml += "    <Item Name='arrow_up' File='arrow_up.bmp' Type='Image' Width='10' Height='10'/>\r\n";

            TreeXml += "  </Controls>";

            TreeXml += "  <Icons>";          
            // The two file and folder icons are 36 by 36, while the HELP pair is 16 by 16.
            TreeXml += "    <Item Name='ds_file' File='ds_file.bmp' Type='Image' Width='36' Height='36'/>\r\n";
            TreeXml += "    <Item Name='ds_folder' File='ds_folder.bmp' Type='Image' Width='36' Height='36'/>\r\n";
            TreeXml += "    <Item Name='HELP_OFF' File='HELP_OFF.bmp' Type='Image' Width='16' Height='16'/>\r\n";
            TreeXml += "    <Item Name='HELP_ON' File='HELP_ON.bmp' Type='Image' Width='16' Height='16'/>\r\n";
            // Each main menu entry pairs an OFF image with an ON0 image, all 48 by 48.
            TreeXml += "    <Item Name='MAIN_BOOT_OFF' File='MAIN_BOOT_OFF.bmp' Type='Image' Width='48' Height='48'/>\r\n";
            TreeXml += "    <Item Name='MAIN_BOOT_ON0' File='MAIN_BOOT_ON0.bmp' Type='Image' Width='48' Height='48'/>\r\n";
            TreeXml += "    <Item Name='MAIN_GAME_OFF' File='MAIN_GAME_OFF.bmp' Type='Image' Width='48' Height='48'/>\r\n";
            TreeXml += "    <Item Name='MAIN_GAME_ON0' File='MAIN_GAME_ON0.bmp' Type='Image' Width='48' Height='48'/>\r\n";
            TreeXml += "    <Item Name='MAIN_GBA_OFF' File='MAIN_GBA_OFF.bmp' Type='Image' Width='48' Height='48'/>\r\n";
            TreeXml += "    <Item Name='MAIN_GBA_ON0' File='MAIN_GBA_ON0.bmp' Type='Image' Width='48' Height='48'/>\r\n";
            TreeXml += "    <Item Name='MAIN_MEDIA_OFF' File='MAIN_MEDIA_OFF.bmp' Type='Image' Width='48' Height='48'/>\r\n";
            TreeXml += "    <Item Name='MAIN_MEDIA_ON0' File='MAIN_MEDIA_ON0.bmp' Type='Image' Width='48' Height='48'/>\r\n";
            TreeXml += "    <Item Name='MAIN_MYCARD_OFF' File='MAIN_MYCARD_OFF.bmp' Type='Image' Width='48' Height='48'/>\r\n";
            TreeXml += "    <Item Name='MAIN_MYCARD_ON0' File='MAIN_MYCARD_ON0.bmp' Type='Image' Width='48' Height='48'/>\r\n";
            TreeXml += "    <Item Name='MAIN_PDA_OFF' File='MAIN_PDA_OFF.bmp' Type='Image' Width='48' Height='48'/>\r\n";
            TreeXml += "    <Item Name='MAIN_PDA_ON0' File='MAIN_PDA_ON0.bmp' Type='Image' Width='48' Height='48'/>\r\n";
            TreeXml += "    <Item Name='MAIN_SETTING_OFF' File='MAIN_SETTING_OFF.bmp' Type='Image' Width='48' Height='48'/>\r\n";
            TreeXml += "    <Item Name='MAIN_SETTING_ON0' File='MAIN_SETTING_ON0.bmp' Type='Image' Width='48' Height='48'/>\r\n";
            TreeXml += "  </Icons>";

            // The closing tag has to stay last so the concatenated text forms a single well-formed
            // document with Items as its only root.
            TreeXml += "</Items>";
        }

        public override void Initialize()
        {
            // The name also feeds the Filter below, so renaming the plugin changes the filter
            // label as well.
            Settings.Name = "PRITANEX TouchPod";
            Settings.SkinType = 1;
            Settings.CanExtractRaw = false;
            Settings.CanExtract = false;
            // The text before the bar is the name plus " Desktop Bitmap", and the pattern after it
            // names only desktop.bmp, the same file as the desktop item in the Backgrounds group.
            Settings.Filter = Settings.Name + " Desktop Bitmap|desktop.bmp";

            // Relies on the constructor having filled TreeXml before this point; the settings
            // above are already set when the XML is handed over.
            SetTreeNodes(TreeXml);

            // Called after the settings and the tree nodes are set, so both are already in place
            // when the base class creates its file list.
            base.CreateFileList();
        }
    }
}
