/*
 * Implements a skin-editor plugin for the M3 Sakura skin format on top of the DSSM_SDK Plugin base
 * class. The constructor builds two XML descriptions as strings. TreeXml lists the skin items with
 * their stored file name, type and pixel size, and ColorTblXml lists the colour-table sections
 * with default values. Initialize hands both to the base class and creates the SakuraSkin that
 * holds the item data, so it must run before any other override. The extract, INI load/store and
 * per-file clear methods find an item by comparing its Filename with the requested name, then
 * read, replace or dispose that item's Data stream.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;
using DSSM_SDK;
using System.Windows.Forms;

namespace M3_Sakura
{
  /// <summary>
  /// Every override other than Initialize dereferences Skin, and only Initialize assigns it. The
  /// constructor, CreateTreeXml and the two static extension helpers are the only members that work
  /// without it.
  /// </summary>
  public class Sakura : Plugin
  {
    /// <summary>
    /// Holds the item table and each item's Data stream. It is created in Initialize and
    /// initialised with the file names that GetTreeFilenames takes from TreeXml.
    /// </summary>
    private SakuraSkin Skin;

    /// <summary>
    /// Template for the colour table: each child of INI is a section, and each Item is a key with
    /// Type Color and a six-digit hex Default. Item names are unique only within a section;
    /// FileNameText appears under both FileList and Launch. The string goes to SetINIFile in
    /// Initialize and to CreateXmlFromINI in LoadINI.
    /// </summary>
    string ColorTblXml = "";
    
  	/// <summary>
  	/// Fills TreeXml first through CreateTreeXml, then appends the colour-table sections to
  	/// ColorTblXml, so both strings are complete before Initialize uses them. ColorTblXml starts
  	/// empty and is only appended to, so it is built once per instance.
  	/// </summary>
  	public Sakura()
  	{
      CreateTreeXml();

      ColorTblXml += "<INI>";

        // Each element directly under INI becomes one section of the template, in the order
        // written here. Each section is opened and closed with separate string appends.
        ColorTblXml += "  <Component>";
        ColorTblXml += "    <Item Name='Label_Text' Type='Color' Default='FF0000'/>";
        ColorTblXml += "    <Item Name='Check_Text' Type='Color' Default='000000'/>";
        ColorTblXml += "    <Item Name='Button_NormalHighlight' Type='Color' Default='FFFFFF'/>";
        ColorTblXml += "    <Item Name='Button_NormalShadow' Type='Color' Default='999999'/>";
        ColorTblXml += "    <Item Name='Button_NormalBG' Type='Color' Default='FFFFFF'/>";
        ColorTblXml += "    <Item Name='Button_NormalText' Type='Color' Default='000000'/>";
        ColorTblXml += "    <Item Name='Button_PressHighlight' Type='Color' Default='CCCCCC'/>";
        ColorTblXml += "    <Item Name='Button_PressShadow' Type='Color' Default='999999'/>";
        ColorTblXml += "    <Item Name='Button_PressBG' Type='Color' Default='CCCCCC'/>";
        ColorTblXml += "    <Item Name='Button_PressText' Type='Color' Default='000000'/>";
        ColorTblXml += "    <Item Name='SoftwareScrollBar_Frame' Type='Color' Default='999999'/>";
        ColorTblXml += "    <Item Name='SoftwareScrollBar_BG' Type='Color' Default='FFFFFF'/>";
        ColorTblXml += "  </Component>";

        ColorTblXml += "  <ErrorDialog>";
        ColorTblXml += "    <Item Name='MessageText' Type='Color' Default='000000'/>";
        ColorTblXml += "  </ErrorDialog>";

        ColorTblXml += "  <FileList>";
        ColorTblXml += "    <Item Name='FolderNameText' Type='Color' Default='C0C0C0'/>";
        ColorTblXml += "    <Item Name='FileNameText' Type='Color' Default='FFFFFF'/>";
        ColorTblXml += "    <Item Name='SelectText' Type='Color' Default='FFFFFF'/>";
        ColorTblXml += "    <Item Name='PopupBG' Type='Color' Default='FFFFCC'/>";
        ColorTblXml += "    <Item Name='PopupFrame' Type='Color' Default='000000'/>";
        ColorTblXml += "    <Item Name='PopupText' Type='Color' Default='000000'/>";
        ColorTblXml += "  </FileList>";

        ColorTblXml += "  <Launch>";
        ColorTblXml += "    <Item Name='EmptyText' Type='Color' Default='000000'/>";
        ColorTblXml += "    <Item Name='FileNameText' Type='Color' Default='FFFFFF'/>";
        ColorTblXml += "    <Item Name='NDSFileInfoText' Type='Color' Default='FFFFFF'/>";
        ColorTblXml += "    <Item Name='SaveFileInfoText' Type='Color' Default='C0C0C0'/>";
        ColorTblXml += "  </Launch>";

        ColorTblXml += "  <SystemMenu>";
        ColorTblXml += "    <Item Name='ItemText' Type='Color' Default='000000'/>";
        ColorTblXml += "  </SystemMenu>";

        ColorTblXml += "  <Video>";
        ColorTblXml += "    <Item Name='InitBG' Type='Color' Default='FFFFFF'/>";
        ColorTblXml += "    <Item Name='FilenameShadow' Type='Color' Default='666666'/>";
        ColorTblXml += "    <Item Name='FilenameText' Type='Color' Default='FFFFFF'/>";
        ColorTblXml += "    <Item Name='VolumeShadow' Type='Color' Default='666666'/>";
        ColorTblXml += "    <Item Name='VolumeText' Type='Color' Default='FFFFFF'/>";
        ColorTblXml += "    <Item Name='VolumeMaxShadow' Type='Color' Default='666666'/>";
        ColorTblXml += "    <Item Name='VolumeMaxText' Type='Color' Default='CC0000'/>";
        ColorTblXml += "    <Item Name='InfoBG' Type='Color' Default='000000'/>";
        ColorTblXml += "    <Item Name='InfoText' Type='Color' Default='F8F8F8'/>";
        ColorTblXml += "    <Item Name='FrameCacheOff' Type='Color' Default='339900'/>";
        ColorTblXml += "    <Item Name='FrameCacheOn' Type='Color' Default='00FF00'/>";
        ColorTblXml += "    <Item Name='FrameCacheWarn' Type='Color' Default='FF0000'/>";
        ColorTblXml += "  </Video>";

        ColorTblXml += "  <TextView>";
        ColorTblXml += "    <Item Name='MainText' Type='Color' Default='000000'/>";
        ColorTblXml += "    <Item Name='ScrollBar_Frame' Type='Color' Default='FFDEDD'/>";
        ColorTblXml += "    <Item Name='ScrollBar_Inside' Type='Color' Default='FDF3F2'/>";
        ColorTblXml += "    <Item Name='BookmarkMenu_Empty' Type='Color' Default='404040'/>";
        ColorTblXml += "    <Item Name='BookmarkMenu_Exists' Type='Color' Default='000000'/>";
        ColorTblXml += "    <Item Name='PreviewText' Type='Color' Default='000000'/>";
        ColorTblXml += "  </TextView>";

      ColorTblXml += "</INI>";
  	}

    /// <summary>
    /// Rebuilds TreeXml from scratch: the first statement assigns rather than appends, so a second
    /// call replaces the tree instead of doubling it. Group elements such as Controls or
    /// FileList/DoubleLine only nest items. Each Item carries a display Name, the stored File and a
    /// Type, and image items also carry Width and Height in pixels.
    /// </summary>
    public void CreateTreeXml()
    {
      TreeXml  = "<Items>\r\n";
      // This is the only INI entry in the tree. Its File value, colortbl.ini, is the same name
      // Initialize passes to SetINIFile. CreateINIFile and LoadINI match the name they are given
      // against item file names such as this one.
      TreeXml += "  <Item Name='Color Table' File='colortbl.ini' Type='INI'/>\r\n";
      TreeXml += "  <Controls>\r\n";
      // Image items are stored with one of two extensions, .tgf or .b15. ExtractFile writes .tgf
      // items out as PNG and .b15 items as BMP, and copies any other item unchanged.
      TreeXml += "    <Item Name='cmps_BoxMin' File='cmps_BoxMin.tgf' Type='Image' Width='13' Height='13'/>\r\n";
      TreeXml += "    <Item Name='cmps_BoxPlus' File='cmps_BoxPlus.tgf' Type='Image' Width='13' Height='13'/>\r\n";
      TreeXml += "    <Item Name='cmps_Cancel' File='cmps_Cancel.tgf' Type='Image' Width='16' Height='15'/>\r\n";
      TreeXml += "    <Item Name='cmps_ChkOff' File='cmps_ChkOff.tgf' Type='Image' Width='13' Height='13'/>\r\n";
      TreeXml += "    <Item Name='cmps_ChkOn' File='cmps_ChkOn.tgf' Type='Image' Width='13' Height='13'/>\r\n";
      TreeXml += "    <Item Name='cmps_Ok' File='cmps_Ok.tgf' Type='Image' Width='16' Height='16'/>\r\n";
      TreeXml += "    <Item Name='cmps_RadioOff' File='cmps_RadioOff.tgf' Type='Image' Width='12' Height='12'/>\r\n";
      TreeXml += "    <Item Name='cmps_RadioOn' File='cmps_RadioOn.tgf' Type='Image' Width='12' Height='12'/>\r\n";
      TreeXml += "  </Controls>\r\n";

      TreeXml += "  <Backgrounds>\r\n";
      TreeXml += "    <Item Name='Custom_BG' File='Custom_BG.b15' Type='Image' Width='256' Height='384'/>\r\n";
      TreeXml += "    <Item Name='Custom_TopMsg' File='Custom_TopMsg.b15' Type='Image' Width='256' Height='192'/>\r\n";
      TreeXml += "    <Item Name='ErrorDialogBG' File='ErrorDialogBG.tgf' Type='Image' Width='192' Height='78'/>\r\n";
      TreeXml += "  </Backgrounds>\r\n";

      TreeXml += "  <FileList>\r\n";
      TreeXml += "    <Item Name='FLCLK_BG' File='FLCLK_BG.tgf' Type='Image' Width='80' Height='32'/>\r\n";
      TreeXml += "    <Item Name='FLCLK_digits' File='FLCLK_digits.tgf' Type='Image' Width='8' Height='150'/>\r\n";
      TreeXml += "    <Item Name='FL_BG_Bottom' File='FL_BG_Bottom.b15' Type='Image' Width='256' Height='192'/>\r\n";
      TreeXml += "    <Item Name='FL_BG_Top' File='FL_BG_Top.b15' Type='Image' Width='256' Height='192'/>\r\n";
      TreeXml += "    <Item Name='FL_BG_TopMsg' File='FL_BG_TopMsg.b15' Type='Image' Width='256' Height='192'/>\r\n";

      // DoubleLine and SingleLine list the same ten icons, three row backgrounds and eight slides
      // at two sizes. Here they are 32x32 icons, 256x34 rows and 64x34 slides; below they are
      // 16x16, 256x18 and 32x18.
      TreeXml += "    <DoubleLine>\r\n";
      TreeXml += "      <Item Name='FL_Double_Icon_Folder' File='FL_Double_Icon_Folder.tgf' Type='Image' Width='32' Height='32'/>\r\n";
      TreeXml += "      <Item Name='FL_Double_Icon_GBAROM' File='FL_Double_Icon_GBAROM.tgf' Type='Image' Width='32' Height='32'/>\r\n";
      TreeXml += "      <Item Name='FL_Double_Icon_Image' File='FL_Double_Icon_Image.tgf' Type='Image' Width='32' Height='32'/>\r\n";
      TreeXml += "      <Item Name='FL_Double_Icon_NDSROM' File='FL_Double_Icon_NDSROM.tgf' Type='Image' Width='32' Height='32'/>\r\n";
      TreeXml += "      <Item Name='FL_Double_Icon_Skin' File='FL_Double_Icon_Skin.tgf' Type='Image' Width='32' Height='32'/>\r\n";
      TreeXml += "      <Item Name='FL_Double_Icon_Sound' File='FL_Double_Icon_Sound.tgf' Type='Image' Width='32' Height='32'/>\r\n";
      TreeXml += "      <Item Name='FL_Double_Icon_Text' File='FL_Double_Icon_Text.tgf' Type='Image' Width='32' Height='32'/>\r\n";
      TreeXml += "      <Item Name='FL_Double_Icon_UnknownFile' File='FL_Double_Icon_UnknownFile.tgf' Type='Image' Width='32' Height='32'/>\r\n";
      TreeXml += "      <Item Name='FL_Double_Icon_UpFolder' File='FL_Double_Icon_UpFolder.tgf' Type='Image' Width='32' Height='32'/>\r\n";
      TreeXml += "      <Item Name='FL_Double_Icon_Video' File='FL_Double_Icon_Video.tgf' Type='Image' Width='32' Height='32'/>\r\n";
      TreeXml += "      <Item Name='FL_Double_ItemBG_Clear' File='FL_Double_ItemBG_Clear.tgf' Type='Image' Width='256' Height='34'/>\r\n";
      TreeXml += "      <Item Name='FL_Double_ItemBG_PlayIcon' File='FL_Double_ItemBG_PlayIcon.tgf' Type='Image' Width='256' Height='34'/>\r\n";
      TreeXml += "      <Item Name='FL_Double_ItemBG_Select' File='FL_Double_ItemBG_Select.tgf' Type='Image' Width='256' Height='34'/>\r\n";
      TreeXml += "      <Item Name='FL_Double_Slide_Folder' File='FL_Double_Slide_Folder.tgf' Type='Image' Width='64' Height='34'/>\r\n";
      TreeXml += "      <Item Name='FL_Double_Slide_Image' File='FL_Double_Slide_Image.tgf' Type='Image' Width='64' Height='34'/>\r\n";
      TreeXml += "      <Item Name='FL_Double_Slide_NDS_Left' File='FL_Double_Slide_NDS_Left.tgf' Type='Image' Width='64' Height='34'/>\r\n";
      TreeXml += "      <Item Name='FL_Double_Slide_NDS_Right' File='FL_Double_Slide_NDS_Right.tgf' Type='Image' Width='64' Height='34'/>\r\n";
      TreeXml += "      <Item Name='FL_Double_Slide_Skin' File='FL_Double_Slide_Skin.tgf' Type='Image' Width='64' Height='34'/>\r\n";
      TreeXml += "      <Item Name='FL_Double_Slide_Sound_Left' File='FL_Double_Slide_Sound_Left.tgf' Type='Image' Width='64' Height='34'/>\r\n";
      TreeXml += "      <Item Name='FL_Double_Slide_UpFolder' File='FL_Double_Slide_UpFolder.tgf' Type='Image' Width='64' Height='34'/>\r\n";
      TreeXml += "      <Item Name='FL_Double_Slide_Video' File='FL_Double_Slide_Video.tgf' Type='Image' Width='64' Height='34'/>\r\n";
      TreeXml += "    </DoubleLine>\r\n";

      TreeXml += "    <SingleLine>\r\n";
      TreeXml += "      <Item Name='FL_Single_Icon_Folder' File='FL_Single_Icon_Folder.tgf' Type='Image' Width='16' Height='16'/>\r\n";
      TreeXml += "      <Item Name='FL_Single_Icon_GBAROM' File='FL_Single_Icon_GBAROM.tgf' Type='Image' Width='16' Height='16'/>\r\n";
      TreeXml += "      <Item Name='FL_Single_Icon_Image' File='FL_Single_Icon_Image.tgf' Type='Image' Width='16' Height='16'/>\r\n";
      TreeXml += "      <Item Name='FL_Single_Icon_NDSROM' File='FL_Single_Icon_NDSROM.tgf' Type='Image' Width='16' Height='16'/>\r\n";
      TreeXml += "      <Item Name='FL_Single_Icon_Skin' File='FL_Single_Icon_Skin.tgf' Type='Image' Width='16' Height='16'/>\r\n";
      TreeXml += "      <Item Name='FL_Single_Icon_Sound' File='FL_Single_Icon_Sound.tgf' Type='Image' Width='16' Height='16'/>\r\n";
      TreeXml += "      <Item Name='FL_Single_Icon_Text' File='FL_Single_Icon_Text.tgf' Type='Image' Width='16' Height='16'/>\r\n";
      TreeXml += "      <Item Name='FL_Single_Icon_UnknownFile' File='FL_Single_Icon_UnknownFile.tgf' Type='Image' Width='16' Height='16'/>\r\n";
      TreeXml += "      <Item Name='FL_Single_Icon_UpFolder' File='FL_Single_Icon_UpFolder.tgf' Type='Image' Width='16' Height='16'/>\r\n";
      TreeXml += "      <Item Name='FL_Single_Icon_Video' File='FL_Single_Icon_Video.tgf' Type='Image' Width='16' Height='16'/>\r\n";
      TreeXml += "      <Item Name='FL_Single_ItemBG_Clear' File='FL_Single_ItemBG_Clear.tgf' Type='Image' Width='256' Height='18'/>\r\n";
      TreeXml += "      <Item Name='FL_Single_ItemBG_PlayIcon' File='FL_Single_ItemBG_PlayIcon.tgf' Type='Image' Width='256' Height='18'/>\r\n";
      TreeXml += "      <Item Name='FL_Single_ItemBG_Select' File='FL_Single_ItemBG_Select.tgf' Type='Image' Width='256' Height='18'/>\r\n";
      TreeXml += "      <Item Name='FL_Single_Slide_Folder' File='FL_Single_Slide_Folder.tgf' Type='Image' Width='32' Height='18'/>\r\n";
      TreeXml += "      <Item Name='FL_Single_Slide_Image' File='FL_Single_Slide_Image.tgf' Type='Image' Width='32' Height='18'/>\r\n";
      TreeXml += "      <Item Name='FL_Single_Slide_NDS_Left' File='FL_Single_Slide_NDS_Left.tgf' Type='Image' Width='32' Height='18'/>\r\n";
      TreeXml += "      <Item Name='FL_Single_Slide_NDS_Right' File='FL_Single_Slide_NDS_Right.tgf' Type='Image' Width='32' Height='18'/>\r\n";
      TreeXml += "      <Item Name='FL_Single_Slide_Skin' File='FL_Single_Slide_Skin.tgf' Type='Image' Width='32' Height='18'/>\r\n";
      TreeXml += "      <Item Name='FL_Single_Slide_Sound_Left' File='FL_Single_Slide_Sound_Left.tgf' Type='Image' Width='32' Height='18'/>\r\n";
      TreeXml += "      <Item Name='FL_Single_Slide_UpFolder' File='FL_Single_Slide_UpFolder.tgf' Type='Image' Width='32' Height='18'/>\r\n";
      TreeXml += "      <Item Name='FL_Single_Slide_Video' File='FL_Single_Slide_Video.tgf' Type='Image' Width='32' Height='18'/>\r\n";
      TreeXml += "    </SingleLine>\r\n";
      TreeXml += "  </FileList>\r\n";

      TreeXml += "  <ImageViewer>\r\n";
      TreeXml += "    <Item Name='iv_OverlayBG' File='iv_OverlayBG.b15' Type='Image' Width='256' Height='192'/>";
      TreeXml += "    <Item Name='iv_prgbar_off' File='iv_prgbar_off.b15' Type='Image' Width='256' Height='16'/>";
      TreeXml += "    <Item Name='iv_prgbar_on' File='iv_prgbar_on.b15' Type='Image' Width='256' Height='16'/>";
      TreeXml += "  </ImageViewer>";

      TreeXml += "  <Launch>";
      TreeXml += "    <Item Name='Launch_BGBottom' File='Launch_BGBottom.b15' Type='Image' Width='256' Height='192'/>";
      TreeXml += "    <Item Name='Launch_BGTop' File='Launch_BGTop.b15' Type='Image' Width='256' Height='192'/>";
      TreeXml += "    <Item Name='Launch_FileInfoFrame' File='Launch_FileInfoFrame.tgf' Type='Image' Width='256' Height='192'/>";
      TreeXml += "    <Item Name='Launch_Item_ClearBG' File='Launch_Item_ClearBG.tgf' Type='Image' Width='232' Height='34'/>";
      TreeXml += "    <Item Name='Launch_Item_SelectBG' File='Launch_Item_SelectBG.tgf' Type='Image' Width='232' Height='34'/>";
      TreeXml += "    <Item Name='Launch_Tab0_Launch' File='Launch_Tab0_Launch.tgf' Type='Image' Width='240' Height='191'/>";
      TreeXml += "    <Item Name='Launch_Tab1_NDS' File='Launch_Tab1_NDS.tgf' Type='Image' Width='240' Height='191'/>";
      TreeXml += "    <Item Name='Launch_TabTable' File='Launch_TabTable.tgf' Type='Image' Width='238' Height='20'/>";
      TreeXml += "  </Launch>";

      TreeXml += "  <Cursor>";
      TreeXml += "    <Item Name='LongTap_f0' File='LongTap_f0.tgf' Type='Image' Width='32' Height='32'/>";
      TreeXml += "    <Item Name='LongTap_f1' File='LongTap_f1.tgf' Type='Image' Width='32' Height='32'/>";
      TreeXml += "    <Item Name='LongTap_f2' File='LongTap_f2.tgf' Type='Image' Width='32' Height='32'/>";
      TreeXml += "    <Item Name='LongTap_f3' File='LongTap_f3.tgf' Type='Image' Width='32' Height='32'/>";
      TreeXml += "    <Item Name='LongTap_f4' File='LongTap_f4.tgf' Type='Image' Width='32' Height='32'/>";
      TreeXml += "    <Item Name='LongTap_f5' File='LongTap_f5.tgf' Type='Image' Width='32' Height='32'/>";
      TreeXml += "    <Item Name='LongTap_f6' File='LongTap_f6.tgf' Type='Image' Width='32' Height='32'/>";
      TreeXml += "    <Item Name='LongTap_f7' File='LongTap_f7.tgf' Type='Image' Width='32' Height='32'/>";
      TreeXml += "  </Cursor>";

      TreeXml += "  <MP3>";
      TreeXml += "    <Item Name='MP3Cnt_p0_Auto' File='MP3Cnt_p0_Auto.tgf' Type='Image' Width='64' Height='24'/>";
      TreeXml += "    <Item Name='MP3Cnt_p0_Lock' File='MP3Cnt_p0_Lock.tgf' Type='Image' Width='64' Height='24'/>";
      TreeXml += "    <Item Name='MP3Cnt_p1_prev' File='MP3Cnt_p1_prev.tgf' Type='Image' Width='48' Height='40'/>";
      TreeXml += "    <Item Name='MP3Cnt_p2_pause' File='MP3Cnt_p2_pause.tgf' Type='Image' Width='48' Height='40'/>";
      TreeXml += "    <Item Name='MP3Cnt_p2_play' File='MP3Cnt_p2_play.tgf' Type='Image' Width='48' Height='40'/>";
      TreeXml += "    <Item Name='MP3Cnt_p2_stop' File='MP3Cnt_p2_stop.tgf' Type='Image' Width='48' Height='40'/>";
      TreeXml += "    <Item Name='MP3Cnt_p3_next' File='MP3Cnt_p3_next.tgf' Type='Image' Width='48' Height='40'/>";
      TreeXml += "    <Item Name='MP3Cnt_p4_allrep' File='MP3Cnt_p4_allrep.tgf' Type='Image' Width='48' Height='48'/>";
      TreeXml += "    <Item Name='MP3Cnt_p4_random' File='MP3Cnt_p4_random.tgf' Type='Image' Width='48' Height='48'/>";
      TreeXml += "    <Item Name='MP3Cnt_p4_repeat' File='MP3Cnt_p4_repeat.tgf' Type='Image' Width='48' Height='48'/>";
      TreeXml += "    <Item Name='MP3Cnt_vol_off' File='MP3Cnt_vol_off.tgf' Type='Image' Width='16' Height='168'/>";
      TreeXml += "    <Item Name='MP3Cnt_vol_on' File='MP3Cnt_vol_on.tgf' Type='Image' Width='16' Height='168'/>";
      TreeXml += "  </MP3>";

      TreeXml += "  <MoviePlayer>";
      TreeXml += "    <Item Name='mp_backlight' File='mp_backlight.tgf' Type='Image' Width='28' Height='28'/>";
      TreeXml += "    <Item Name='mp_bg' File='mp_bg.b15' Type='Image' Width='256' Height='144'/>";
      TreeXml += "    <Item Name='mp_digits' File='mp_digits.tgf' Type='Image' Width='8' Height='150'/>";
      TreeXml += "    <Item Name='mp_modelbl_allrep' File='mp_modelbl_allrep.tgf' Type='Image' Width='64' Height='16'/>";
      TreeXml += "    <Item Name='mp_modelbl_random' File='mp_modelbl_random.tgf' Type='Image' Width='64' Height='16'/>";
      TreeXml += "    <Item Name='mp_modelbl_repeat' File='mp_modelbl_repeat.tgf' Type='Image' Width='64' Height='16'/>";
      TreeXml += "    <Item Name='mp_mode_allrep' File='mp_mode_allrep.tgf' Type='Image' Width='48' Height='40'/>";
      TreeXml += "    <Item Name='mp_mode_random' File='mp_mode_random.tgf' Type='Image' Width='48' Height='40'/>";
      TreeXml += "    <Item Name='mp_mode_repeat' File='mp_mode_repeat.tgf' Type='Image' Width='48' Height='40'/>";
      TreeXml += "    <Item Name='mp_next' File='mp_next.tgf' Type='Image' Width='48' Height='64'/>";
      TreeXml += "    <Item Name='mp_pause' File='mp_pause.tgf' Type='Image' Width='64' Height='64'/>";
      TreeXml += "    <Item Name='mp_play' File='mp_play.tgf' Type='Image' Width='64' Height='64'/>";
      TreeXml += "    <Item Name='mp_prev' File='mp_prev.tgf' Type='Image' Width='48' Height='64'/>";
      TreeXml += "    <Item Name='mp_seekbargrip' File='mp_seekbargrip.tgf' Type='Image' Width='14' Height='48'/>";
      TreeXml += "    <Item Name='mp_seekbar_off' File='mp_seekbar_off.b15' Type='Image' Width='256' Height='48'/>";
      TreeXml += "    <Item Name='mp_seekbar_on' File='mp_seekbar_on.b15' Type='Image' Width='256' Height='48'/>";
      TreeXml += "    <Item Name='mp_stop' File='mp_stop.tgf' Type='Image' Width='48' Height='40'/>";
      TreeXml += "    <Item Name='mp_volbar_off' File='mp_volbar_off.tgf' Type='Image' Width='32' Height='96'/>";
      TreeXml += "    <Item Name='mp_volbar_on' File='mp_volbar_on.tgf' Type='Image' Width='32' Height='96'/>";
      TreeXml += "  </MoviePlayer>";

      TreeXml += "  <RP>";
      TreeXml += "    <Item Name='RP_BG_off' File='RP_BG_off.b15' Type='Image' Width='128' Height='36'/>";
      TreeXml += "    <Item Name='RP_BG_on' File='RP_BG_on.b15' Type='Image' Width='128' Height='36'/>";
      TreeXml += "    <Item Name='RP_ConvertingMsg' File='RP_ConvertingMsg.b15' Type='Image' Width='256' Height='192'/>";
      TreeXml += "    <Item Name='RP_WarrningMsg' File='RP_WarrningMsg.b15' Type='Image' Width='256' Height='192'/>";
      TreeXml += "  </RP>";

      TreeXml += "  <ScrollBar>";
      TreeXml += "    <Item Name='SB_BG' File='SB_BG.tgf' Type='Image' Width='14' Height='192'/>";
      TreeXml += "    <Item Name='SB_DownBtn_Normal' File='SB_DownBtn_Normal.tgf' Type='Image' Width='14' Height='14'/>";
      TreeXml += "    <Item Name='SB_DownBtn_Press' File='SB_DownBtn_Press.tgf' Type='Image' Width='14' Height='14'/>";
      TreeXml += "    <Item Name='SB_GripBG_Normal' File='SB_GripBG_Normal.tgf' Type='Image' Width='14' Height='1'/>";
      TreeXml += "    <Item Name='SB_GripBG_Press' File='SB_GripBG_Press.tgf' Type='Image' Width='14' Height='1'/>";
      TreeXml += "    <Item Name='SB_GripBottom_Normal' File='SB_GripBottom_Normal.tgf' Type='Image' Width='14' Height='4'/>";
      TreeXml += "    <Item Name='SB_GripBottom_Press' File='SB_GripBottom_Press.tgf' Type='Image' Width='14' Height='4'/>";
      TreeXml += "    <Item Name='SB_GripTop_Normal' File='SB_GripTop_Normal.tgf' Type='Image' Width='14' Height='4'/>";
      TreeXml += "    <Item Name='SB_GripTop_Press' File='SB_GripTop_Press.tgf' Type='Image' Width='14' Height='4'/>";
      TreeXml += "    <Item Name='SB_UpBtn_Normal' File='SB_UpBtn_Normal.tgf' Type='Image' Width='14' Height='14'/>";
      TreeXml += "    <Item Name='SB_UpBtn_Press' File='SB_UpBtn_Press.tgf' Type='Image' Width='14' Height='14'/>";
      TreeXml += "  </ScrollBar>";

      // Black and Normal hold parallel item sets, prefixed SCB_ and SCW_, with the same sizes
      // entry for entry.
      TreeXml += "  <ScreenSaver>";
      TreeXml += "    <Black>";
      TreeXml += "    <Item Name='SCB_BG' File='SCB_BG.b15' Type='Image' Width='256' Height='192'/>";
      TreeXml += "    <Item Name='SCB_CalenderFont' File='SCB_CalenderFont.tgf' Type='Image' Width='5' Height='90'/>";
      TreeXml += "    <Item Name='SCB_CalenderTodayFont' File='SCB_CalenderTodayFont.tgf' Type='Image' Width='5' Height='90'/>";
      TreeXml += "    <Item Name='SCB_Font16' File='SCB_Font16.tgf' Type='Image' Width='16' Height='240'/>";
      TreeXml += "    <Item Name='SCB_Font24' File='SCB_Font24.tgf' Type='Image' Width='24' Height='360'/>";
      TreeXml += "    <Item Name='SCB_Font32' File='SCB_Font32.tgf' Type='Image' Width='32' Height='480'/>";
      TreeXml += "    <Item Name='SCB_Font48' File='SCB_Font48.tgf' Type='Image' Width='48' Height='720'/>";
      TreeXml += "    <Item Name='SCB_Font56' File='SCB_Font56.tgf' Type='Image' Width='56' Height='840'/>";
      TreeXml += "    <Item Name='SCB_Font64' File='SCB_Font64.tgf' Type='Image' Width='64' Height='960'/>";
      TreeXml += "    </Black>";
      TreeXml += "    <Normal>";
      TreeXml += "    <Item Name='SCW_BG' File='SCW_BG.b15' Type='Image' Width='256' Height='192'/>";
      TreeXml += "    <Item Name='SCW_CalenderFont' File='SCW_CalenderFont.tgf' Type='Image' Width='5' Height='90'/>";
      TreeXml += "    <Item Name='SCW_CalenderTodayFont' File='SCW_CalenderTodayFont.tgf' Type='Image' Width='5' Height='90'/>";
      TreeXml += "    <Item Name='SCW_Font16' File='SCW_Font16.tgf' Type='Image' Width='16' Height='240'/>";
      TreeXml += "    <Item Name='SCW_Font24' File='SCW_Font24.tgf' Type='Image' Width='24' Height='360'/>";
      TreeXml += "    <Item Name='SCW_Font32' File='SCW_Font32.tgf' Type='Image' Width='32' Height='480'/>";
      TreeXml += "    <Item Name='SCW_Font48' File='SCW_Font48.tgf' Type='Image' Width='48' Height='720'/>";
      TreeXml += "    <Item Name='SCW_Font56' File='SCW_Font56.tgf' Type='Image' Width='56' Height='840'/>";
      TreeXml += "    <Item Name='SCW_Font64' File='SCW_Font64.tgf' Type='Image' Width='64' Height='960'/>";
      TreeXml += "    </Normal>";
      TreeXml += "  </ScreenSaver>";

      TreeXml += "  <Setup>";
      TreeXml += "    <Item Name='Setup_BG_Bottom' File='Setup_BG_Bottom.b15' Type='Image' Width='256' Height='192'/>";
      TreeXml += "    <Item Name='Setup_BG_Top' File='Setup_BG_Top.b15' Type='Image' Width='256' Height='192'/>";
      TreeXml += "    <Item Name='Setup_ChkOverlayOn' File='Setup_ChkOverlayOn.tgf' Type='Image' Width='13' Height='13'/>";
      TreeXml += "    <Item Name='Setup_RadioOverlayOn' File='Setup_RadioOverlayOn.tgf' Type='Image' Width='12' Height='12'/>";
      TreeXml += "  </Setup>";

      TreeXml += "  <SysMenu>";
      TreeXml += "    <Item Name='SysMenu_BG' File='SysMenu_BG.tgf' Type='Image' Width='256' Height='192'/>";
      TreeXml += "    <Item Name='SysMenu_SelectBar' File='SysMenu_SelectBar.tgf' Type='Image' Width='160' Height='24'/>";
      TreeXml += "  </SysMenu>";

      TreeXml += "  <TextView>";
      TreeXml += "    <Item Name='TV_Bookmark_Clear' File='TV_Bookmark_Clear.tgf' Type='Image' Width='256' Height='44'/>";
      TreeXml += "    <Item Name='TV_Bookmark_Cursor' File='TV_Bookmark_Cursor.tgf' Type='Image' Width='256' Height='44'/>";
      TreeXml += "    <Item Name='TV_Bookmark_LoadBG' File='TV_Bookmark_LoadBG.b15' Type='Image' Width='256' Height='192'/>";
      TreeXml += "    <Item Name='TV_Bookmark_PreviewBG' File='TV_Bookmark_PreviewBG.b15' Type='Image' Width='256' Height='192'/>";
      TreeXml += "    <Item Name='TV_Bookmark_SaveBG' File='TV_Bookmark_SaveBG.b15' Type='Image' Width='256' Height='192'/>";
      TreeXml += "    <Item Name='TV_Bookmark_Slot0Icon' File='TV_Bookmark_Slot0Icon.tgf' Type='Image' Width='256' Height='44'/>";
      TreeXml += "    <Item Name='TV_Bookmark_Slot1Icon' File='TV_Bookmark_Slot1Icon.tgf' Type='Image' Width='256' Height='44'/>";
      TreeXml += "    <Item Name='TV_Bookmark_Slot2Icon' File='TV_Bookmark_Slot2Icon.tgf' Type='Image' Width='256' Height='44'/>";
      TreeXml += "    <Item Name='TV_Bookmark_Slot3Icon' File='TV_Bookmark_Slot3Icon.tgf' Type='Image' Width='256' Height='44'/>";
      TreeXml += "    <Item Name='TV_Page12pixBG' File='TV_Page12pixBG.b15' Type='Image' Width='256' Height='192'/>";
      TreeXml += "    <Item Name='TV_Page14pixBG' File='TV_Page14pixBG.b15' Type='Image' Width='256' Height='192'/>";
      TreeXml += "    <Item Name='TV_Page16pixBG' File='TV_Page16pixBG.b15' Type='Image' Width='256' Height='192'/>";
      TreeXml += "  </TextView>";
      TreeXml += "</Items>";
    }

    /// <summary>
    /// Routes an imported file by item name. The name COLORTBL in any letter case goes to the
    /// colour-table import. Any other name is imported as a picture only when the file's extension
    /// is .png or .bmp in any case; other extensions are ignored without a message.
    /// </summary>
    public override void ImportFile(string Name, string Filename)
    {
      try
      {
        if (Name.ToUpper() != "COLORTBL")
        {
          FileInfo fi = new FileInfo(Filename);
          if (fi.Extension.ToUpper() == ".PNG" || fi.Extension.ToUpper() == ".BMP")
          {
            // Image.FromFile raises OutOfMemoryException for a file GDI+ cannot decode, not only
            // for a real memory shortage. The using block disposes the picture as soon as
            // Skin.Import returns, so anything the skin keeps from it must be taken during that
            // call.
            using (Image Picture = Image.FromFile(Filename)) Skin.Import(Name, Picture);
          }
        }
        else
        {
          // Uses the integer overload with 0 and passes the path itself rather than a loaded
          // Image.
          Skin.Import(0, Filename); //color table
        }
      }
      catch (OutOfMemoryException)
      {
        // Only OutOfMemoryException is caught here. A missing file or any other exception from
        // FileInfo, Image.FromFile or Skin.Import propagates to the caller.
        MessageBox.Show("Out of memory exception caught loading file \"" + Filename + "\"");
      }
    }
    
    /// <summary>
    /// Validity is decided entirely by the skin's own check for the named item. This class adds no
    /// test of its own.
    /// </summary>
    public override bool IsFileValid(string Name)
    {
      return Skin.IsValid(Name);
    }

    /// <summary>
    /// Passes the name straight through. ExtractFile calls Skin.GetImage directly with the
    /// extension stripped, as in "cmps_Ok" for "cmps_Ok.tgf".
    /// </summary>
    public override Image GetImage(string Name)
    {
      return Skin.GetImage(Name);
    }

    /// <summary>
    /// Turns the edited XML back into INI text with CreateINIFromXml and stores it as the data of
    /// every item whose Filename equals Name. Unlike ClearFile, the loop does not stop at the first
    /// match. If no item matches, the text is built and then dropped.
    /// </summary>
    public override void CreateINIFile(string Name, XmlDocument Xml)
    {
      string INI = CreateINIFromXml(Xml);

      // Encodes one byte per character by casting each char, so the byte count equals INI.Length.
      // LoadINI reverses this by widening each byte back to a char.
      byte[] IniBytes = new byte[INI.Length];
      for (int i = 0; i < IniBytes.Length; i++)
        IniBytes[i] = (byte)INI[i];

      for (int i = 0; i < Skin.Items.Length; i++)
      {
        if (Skin.Items[i].Filename == Name)
        {
          // Disposes and drops any previous stream first, so each matching item ends up with
          // exactly one fresh MemoryStream holding the new text.
          if (Skin.Items[i].Data != null) { Skin.Items[i].Data.Dispose(); Skin.Items[i].Data = null; GC.Collect(); }
          Skin.Items[i].Data = new MemoryStream();
          // Write leaves Position at the end of the stream. LoadINI, ExtractFile and
          // ExtractRawFile all reset Position to 0 before reading, which is why they still get the
          // whole text.
          Skin.Items[i].Data.Write(IniBytes, 0, IniBytes.Length);
        }
      }
    }

    /// <summary>
    /// Open and Save pass the path straight to SakuraSkin; this class adds no checks or conversion
    /// of its own.
    /// </summary>
    public override void Open(string Name)
    {
      Skin.LoadFromFile(Name);
    }

    public override void Save(string Name)
    {
      Skin.Save(Name);
    }

    /// <summary>
    /// Empties every item's data by disposing and nulling its stream, skipping items that are
    /// already null. The Items array and its file names stay as they are, so later imports can
    /// refill them. GC.Collect runs once, after the loop.
    /// </summary>
    public override void Clear()
    {
      for (int i = 0; i < Skin.Items.Length; i++)
      {
        if (Skin.Items[i].Data != null) { Skin.Items[i].Data.Dispose(); Skin.Items[i].Data = null; }
      }
      GC.Collect();
    }

    /// <summary>
    /// Finds the first item whose Filename equals Name and reads its whole stream from position 0
    /// into a byte array. It rebuilds the text one char per byte, then parses it against the
    /// ColorTblXml template through CreateXmlFromINI. It returns null when no item has that name.
    /// The matched item must already hold data, because Data.Length is read directly.
    /// </summary>
    public override XmlDocument LoadINI(string Name)
    {
      for (int i = 0; i < Skin.Items.Length; i++)
      {
        if (Skin.Items[i].Filename == Name)
        {
          byte[] b = new byte[Skin.Items[i].Data.Length];
          Skin.Items[i].Data.Position = 0;
          Skin.Items[i].Data.Read(b, 0, b.Length);
          string Ini = "";
          // Each byte b becomes the char with code b; for example, byte 65 gives 'A'. This matches
          // the char-to-byte cast in CreateINIFile.
          for (int j = 0; j < b.Length; j++) Ini += (char)b[j];
          return CreateXmlFromINI(Ini, ColorTblXml);
        }
      }
      return null;
    }

    /// <summary>
    /// Drops the data of the first item whose Filename equals Name and returns at once, so later
    /// items with the same name keep theirs. An unknown name, or an item that is already empty,
    /// changes nothing.
    /// </summary>
    public override void ClearFile(string Name)
    {
      for (int i = 0; i < Skin.Items.Length; i++)
      {
        if (Skin.Items[i].Filename == Name)
        {
          if (Skin.Items[i].Data != null) { Skin.Items[i].Data.Dispose(); Skin.Items[i].Data = null; }
          return;
        }
      }
    }

    /// <summary>
    /// Scans backwards for the last dot and returns what follows it: "cmps_Ok.tgf" gives "tgf" and
    /// "a.b.c" gives "c". With no dot the input comes back unchanged ("README" gives "README"), and
    /// a trailing dot gives an empty string. A null input throws at Filename.Length.
    /// </summary>
    public static string GetExtension(string Filename)
    {
      for (int i = Filename.Length - 1; i >= 0; i--)
      {
        if (Filename[i] == '.')
        {
          return Filename.Substring(i + 1, Filename.Length - i - 1);
        }
      }
      return Filename;
    }

    /// <summary>
    /// Cuts the string at the last dot: "out/x.tgf" gives "out/x" and "a.b.c" gives "a.b". Without
    /// a dot the input is returned unchanged, and ".png" gives the empty string.
    /// </summary>
    public static string RemoveExtension(string Filename)
    {
      for (int i = Filename.Length - 1; i >= 0; i--)
      {
        if (Filename[i] == '.')
        {
          return Filename.Substring(0, i);
        }
      }
      return Filename;
    }

    /// <summary>
    /// Exports the first item whose Filename equals Name and does nothing if that item's data is
    /// null. Items stored as .tgf or .b15 are decoded through Skin.GetImage and saved as PNG or
    /// BMP, with the target's extension replaced to match. Any other item is copied byte for byte.
    /// The method returns after the first match whether or not anything was written.
    /// </summary>
    public override void ExtractFile(string Name, string Filename)
    {
      for (int i = 0; i < Skin.Items.Length; i++)
      {
        if (Skin.Items[i].Filename == Name)
        {
          if (Skin.Items[i].Data != null)
          {
              if (GetExtension(Name).ToUpper() == "TGF" ||
                  GetExtension(Name).ToUpper() == "B15")
              {
                // GetImage is keyed by the item name without its extension, so Name "cmps_Ok.tgf"
                // looks up "cmps_Ok". A null result writes no file at all.
                Image img = Skin.GetImage(RemoveExtension(Name));
                if (img != null)
                {
                    if (GetExtension(Name).ToUpper() == "TGF")
                    {
                        // The caller's extension is overwritten, so a target of "out/cmps_Ok.tgf"
                        // is saved as "out/cmps_Ok.png". A .b15 item goes the same way with
                        // ".bmp".
                        Filename = RemoveExtension(Filename) + ".png";
                        img.Save(Filename, ImageFormat.Png);
                    }
                    else
                    {
                        Filename = RemoveExtension(Filename) + ".bmp";
                        img.Save(Filename, ImageFormat.Bmp);
                    }
                    // The image returned by GetImage is disposed here after saving, so this method
                    // owns it once the call returns.
                    img.Dispose(); img = null;
                }
              }
              else
              {
                // FileMode.Create creates Filename or truncates an existing file, and the copy
                // takes the full stream from position 0. The target name is used exactly as given.
                FileStream fs = new FileStream(Filename, FileMode.Create);
                byte[] b = new byte[Skin.Items[i].Data.Length];
                Skin.Items[i].Data.Position = 0;
                Skin.Items[i].Data.Read(b, 0, b.Length);
                fs.Write(b, 0, b.Length);
                fs.Close(); fs.Dispose();
              }
          }
          return;
        }
      }
    }

    /// <summary>
    /// Uses the same lookup as ExtractFile, but always writes the stored bytes unchanged to
    /// Filename. The .tgf and .b15 items stay in their stored form and the target name is not
    /// altered. It returns after the first match, and a match with null data writes nothing.
    /// </summary>
    public override void ExtractRawFile(string Name, string Filename)
    {
      for (int i = 0; i < Skin.Items.Length; i++)
      {
        if (Skin.Items[i].Filename == Name)
        {
          if (Skin.Items[i].Data != null)
          {
            FileStream fs = new FileStream(Filename, FileMode.Create);
            byte[] b = new byte[Skin.Items[i].Data.Length];
            Skin.Items[i].Data.Position = 0;
            Skin.Items[i].Data.Read(b, 0, b.Length);
            fs.Write(b, 0, b.Length);
            fs.Close(); fs.Dispose();
          }
          return;
        }
      }
    }

    /// <summary>
    /// Registers the plugin with the host and builds the skin model, relying on the constructor
    /// having already filled TreeXml and ColorTblXml. SkinType is set to 0, and both extract
    /// capabilities are switched on to match the ExtractFile and ExtractRawFile overrides. The
    /// filter string limits file choices to the .skn pattern it names.
    /// </summary>
    public override void Initialize()
    {
      Settings.Name = "M3 Sakura";
      Settings.SkinType = 0;
      Settings.Filter = "Sakura Skins|*.skn";
      Settings.CanExtract = true;
      Settings.CanExtractRaw = true;

      // The tree and the INI template are registered before Skin is created. The name
      // "colortbl.ini" matches the File attribute of the Color Table entry in TreeXml.
      SetTreeNodes(TreeXml);
      SetINIFile("colortbl.ini", ColorTblXml);

      // Skin is assigned only here. A second Initialize call replaces it with a new instance, and
      // data loaded into the previous instance is no longer reachable from this plugin.
      Skin = new SakuraSkin();
      Skin.Init(GetTreeFilenames(TreeXml));
    }
  }
}
