/*
 * Adapts a skin container to a host plugin base class, so the host can browse, extract, import,
 * edit and save the files inside a skin. The constructor fills the inherited TreeXml with the list
 * of files and image sizes, then builds the INI schema that describes the color table's sections
 * and keys. Initialize must run after construction and before any other override, because it
 * creates the Skin object from the filenames in TreeXml. It also registers the tree and the schema
 * with the host. Most of the other overrides find an entry by scanning Skin.Items for an exact
 * Filename match, then read, replace or release that entry's Data stream.
 */
using System;

namespace Moonshell2
{
	/// <summary>
	/// Overrides the DSSM_SDK.Plugin hooks. Each hook either forwards to the Moonshell2Skin
	/// instance or works directly on the Items array that the instance exposes.
	/// </summary>
	public class Moonshell2 : DSSM_SDK.Plugin
	{
		/// <summary>
		/// Stays null until Initialize assigns it, so every override that reads Skin.Items or calls
		/// a Skin method relies on the host calling Initialize first.
		/// </summary>
		private Moonshell2Skin Skin;
		/// <summary>
		/// An XML schema of sections and Item keys, each with a Type and a Default, built once in
		/// the constructor. LoadINI passes it to CreateXmlFromINI, and Initialize registers it
		/// under colortbl.ini through SetINIFile.
		/// </summary>
		private string INI;

        /// <summary>
        /// Builds both XML strings without touching Skin, so it works before Initialize has created
        /// the skin object.
        /// </summary>
        public Moonshell2()
        {
			// TreeXml is an inherited member that Initialize reads twice, through GetTreeFilenames
			// and SetTreeNodes, so it has to be filled here before the host calls Initialize.
			CreateTreeXml();
			
			// Concatenated as one string without line breaks. Each child element of INI names a
			// section, and each Item inside it names a key with its Type ('String' or 'Color') and
			// its Default written as text.
			INI = "<INI>";
			INI += "  <MetaData>";
			INI += "    <Item Name='Author' Type='String' Default='Nightowl'/>";
			INI += "    <Item Name='Comment' Type='String' Default='Default for global.'/>";
			INI += "  </MetaData>";
			// Every key in this section is typed String rather than Color, so its default is plain
			// text, not a color value.
			INI += "  <OwnerDrawText>";
			INI += "    <Item Name='Setup_Top' Type='String' Default='0'/>";
			INI += "    <Item Name='Setup_Bottom' Type='String' Default='0'/>";
			INI += "    <Item Name='BookmarkMenu' Type='String' Default='0'/>";
			INI += "    <Item Name='FileList_Top' Type='String' Default='0'/>";
			INI += "    <Item Name='Custom_Top' Type='String' Default='0'/>";
			INI += "    <Item Name='DisableParticles' Type='String' Default='0'/>";
			INI += "  </OwnerDrawText>";
			// Section and key names such as Calender and Satday are used exactly as spelled;
			// renaming one here changes which entry the schema describes.
			INI += "  <Calender>";
			INI += "    <Item Name='Enabled' Type='String' Default='1'/>";
			INI += "    <Item Name='PosX' Type='String' Default='8'/>";
			INI += "    <Item Name='PosY' Type='String' Default='136'/>";
			INI += "  </Calender>";
			INI += "  <Setup>";
			INI += "    <Item Name='HelpTop_Text' Type='Color' Default='e0e0e0'/>";
			INI += "    <Item Name='HelpBody_Text' Type='Color' Default='c0c0c0'/>";
			INI += "    <Item Name='Label_Text' Type='Color' Default='ffffff'/>";
			INI += "    <Item Name='Check_Text' Type='Color' Default='ffffff'/>";
			INI += "    <Item Name='Button_NormalText' Type='Color' Default='000000'/>";
			INI += "    <Item Name='Button_PressText' Type='Color' Default='000000'/>";
			INI += "  </Setup>";
			INI += "  <Component>";
			INI += "    <Item Name='HelpTop_Text' Type='Color' Default='d0d0d0'/>";
			INI += "    <Item Name='HelpBody_Text' Type='Color' Default='a0a0a0'/>";
			INI += "    <Item Name='Label_Text' Type='Color' Default='000000'/>";
			INI += "    <Item Name='TitleLabel_Text' Type='Color' Default='ffffff'/>";
			INI += "    <Item Name='Check_Text' Type='Color' Default='000000'/>";
			INI += "    <Item Name='Button_NormalHighlight' Type='Color' Default='e8e8e8'/>";
			INI += "    <Item Name='Button_NormalShadow' Type='Color' Default='484848'/>";
			INI += "    <Item Name='Button_NormalBG' Type='Color' Default='d0d0d0'/>";
			INI += "    <Item Name='Button_NormalText' Type='Color' Default='000000'/>";
			INI += "    <Item Name='Button_PressHighlight' Type='Color' Default='484848'/>";
			INI += "    <Item Name='Button_PressShadow' Type='Color' Default='e8e8e8'/>";
			INI += "    <Item Name='Button_PressBG' Type='Color' Default='a0a0a0'/>";
			INI += "    <Item Name='Button_PressText' Type='Color' Default='000000'/>";
			INI += "    <Item Name='SoftwareScrollBar_Frame' Type='Color' Default='b0a0c0'/>";
			INI += "    <Item Name='SoftwareScrollBar_BG' Type='Color' Default='808080'/>";
			INI += "  </Component>";
			INI += "  <ErrorDialog>";
			INI += "    <Item Name='MessageText' Type='Color' Default='000000'/>";
			INI += "  </ErrorDialog>";
			INI += "  <FileList>";
			INI += "    <Item Name='HelpTop_Text' Type='Color' Default='000000'/>";
			INI += "    <Item Name='HelpBody_Text' Type='Color' Default='000000'/>";
			INI += "    <Item Name='DeleteFileDialog_Title_Text' Type='Color' Default='ffffff'/>";
			INI += "    <Item Name='DeleteFileDialog_Body_Text' Type='Color' Default='000000'/>";
			INI += "    <Item Name='FolderNameText' Type='Color' Default='000000'/>";
			INI += "    <Item Name='FileNameText' Type='Color' Default='000000'/>";
			INI += "    <Item Name='SelectText' Type='Color' Default='f0f0f8'/>";
			INI += "    <Item Name='PopupBG' Type='Color' Default='404040'/>";
			INI += "    <Item Name='PopupFrame' Type='Color' Default='f8f8f8'/>";
			INI += "    <Item Name='PopupText' Type='Color' Default='f8f8f8'/>";
			INI += "    <Item Name='ID3TagText' Type='Color' Default='ffffff'/>";
			INI += "    <Item Name='ID3TagProgressBarAdd' Type='Color' Default='000000'/>";
			INI += "  </FileList>";
			INI += "  <ScreenSaverCustom>";
			INI += "    <Item Name='BG' Type='Color' Default='404040'/>";
			INI += "    <Item Name='Label_Text' Type='Color' Default='c0c0c0'/>";
			INI += "    <Item Name='TitleLabel_Text' Type='Color' Default='808080'/>";
			INI += "    <Item Name='Check_Text' Type='Color' Default='c0c0c0'/>";
			INI += "  </ScreenSaverCustom>";
			INI += "  <Launch>";
			INI += "    <Item Name='EmptyText' Type='Color' Default='000000'/>";
			INI += "    <Item Name='FileNameText' Type='Color' Default='000000'/>";
			INI += "    <Item Name='NDSFileInfoText' Type='Color' Default='000000'/>";
			INI += "    <Item Name='SaveFileInfoText' Type='Color' Default='000000'/>";
			INI += "  </Launch>";
			INI += "  <SystemMenu>";
			INI += "    <Item Name='ItemText' Type='Color' Default='000000'/>";
			INI += "    <Item Name='ItemSelectText' Type='Color' Default='ffffff'/>";
			INI += "  </SystemMenu>";
			INI += "  <Video>";
			INI += "    <Item Name='InitBG' Type='Color' Default='000000'/>";
			INI += "    <Item Name='FilenameShadow' Type='Color' Default='404080'/>";
			INI += "    <Item Name='FilenameText' Type='Color' Default='f8f8f8'/>";
			INI += "    <Item Name='VolumeShadow' Type='Color' Default='402020'/>";
			INI += "    <Item Name='VolumeText' Type='Color' Default='8080a0'/>";
			INI += "    <Item Name='VolumeMaxShadow' Type='Color' Default='602020'/>";
			INI += "    <Item Name='VolumeMaxText' Type='Color' Default='e0c0c0'/>";
			INI += "    <Item Name='InfoBG' Type='Color' Default='000000'/>";
			INI += "    <Item Name='InfoText' Type='Color' Default='f8f8f8'/>";
			INI += "    <Item Name='FrameCacheOff' Type='Color' Default='606098'/>";
			INI += "    <Item Name='FrameCacheOn' Type='Color' Default='7070a8'/>";
			INI += "    <Item Name='FrameCacheWarn' Type='Color' Default='f84040'/>";
			INI += "  </Video>";
			INI += "  <TextView>";
			// The Default attribute here includes the text after the semicolon as part of its
			// value, and that whole string reaches CreateXmlFromINI unchanged.
			INI += "    <Item Name='MainText' Type='Color' Default='000000 ; Pure black (000000) only.'/>";
			INI += "    <Item Name='ScrollBar_Frame' Type='Color' Default='808080'/>";
			INI += "    <Item Name='ScrollBar_Inside' Type='Color' Default='e0e0e0'/>";
			INI += "    <Item Name='BookmarkMenu_TitleText' Type='Color' Default='000000'/>";
			INI += "    <Item Name='BookmarkMenu_Empty' Type='Color' Default='404040'/>";
			INI += "    <Item Name='BookmarkMenu_Exists' Type='Color' Default='000000'/>";
			INI += "    <Item Name='PreviewText' Type='Color' Default='000000'/>";
			INI += "    <Item Name='Line' Type='Color' Default='e0e0e0'/>";
			INI += "    <Item Name='Bookmark0_FillBox' Type='Color' Default='cceaff'/>";
			INI += "    <Item Name='Bookmark1_FillBox' Type='Color' Default='fff5cc'/>";
			INI += "    <Item Name='Bookmark2_FillBox' Type='Color' Default='ffe6fd'/>";
			INI += "    <Item Name='Bookmark3_FillBox' Type='Color' Default='e5ffcc'/>";
			INI += "  </TextView>";
			// The three Calender_ sections repeat the same six key names, so a key is identified
			// by section and name together.
			INI += "  <Calender_Normal>";
			INI += "    <Item Name='BG_Sunday' Type='Color' Default='f88080'/>";
			INI += "    <Item Name='BG_Satday' Type='Color' Default='40f8f8'/>";
			INI += "    <Item Name='BG_Today' Type='Color' Default='000040'/>";
			INI += "    <Item Name='BG_Normal' Type='Color' Default='000000'/>";
			INI += "    <Item Name='FrameOutColor' Type='Color' Default='a0a0c0'/>";
			INI += "    <Item Name='FrameInColor' Type='Color' Default='c0c0e0'/>";
			INI += "  </Calender_Normal>";
			INI += "  <Calender_Digital>";
			INI += "    <Item Name='BG_Sunday' Type='Color' Default='b08080'/>";
			INI += "    <Item Name='BG_Satday' Type='Color' Default='40b0b0'/>";
			INI += "    <Item Name='BG_Today' Type='Color' Default='000040'/>";
			INI += "    <Item Name='BG_Normal' Type='Color' Default='000000'/>";
			INI += "    <Item Name='FrameOutColor' Type='Color' Default='a0a0b0'/>";
			INI += "    <Item Name='FrameInColor' Type='Color' Default='c0c0d0'/>";
			INI += "  </Calender_Digital>";
			INI += "  <Calender_Extend>";
			INI += "    <Item Name='BG_Sunday' Type='Color' Default='f88080'/>";
			INI += "    <Item Name='BG_Satday' Type='Color' Default='40f8f8'/>";
			INI += "    <Item Name='BG_Today' Type='Color' Default='400000'/>";
			INI += "    <Item Name='BG_Normal' Type='Color' Default='000000'/>";
			INI += "    <Item Name='FrameOutColor' Type='Color' Default='c0a0a0'/>";
			INI += "    <Item Name='FrameInColor' Type='Color' Default='e0c0c0'/>";
			INI += "  </Calender_Extend>";
			INI += "  <MemoList>";
			INI += "    <Item Name='TitleText' Type='Color' Default='ffffff'/>";
			INI += "    <Item Name='FileNumText' Type='Color' Default='ffffff'/>";
			INI += "    <Item Name='HelpText_Normal' Type='Color' Default='000000'/>";
			INI += "    <Item Name='HelpText_Shadow' Type='Color' Default='ffffff'/>";
			INI += "    <Item Name='FilenameText' Type='Color' Default='000000'/>";
			INI += "    <Item Name='SelectText' Type='Color' Default='ffffff'/>";
			INI += "  </MemoList>";
			INI += "  <MemoEdit>";
			INI += "    <Item Name='HelpText_Normal' Type='Color' Default='000000'/>";
			INI += "    <Item Name='HelpText_Shadow' Type='Color' Default='ffffff'/>";
			INI += "    <Item Name='FileInfo_Normal' Type='Color' Default='ffffff'/>";
			INI += "    <Item Name='FileInfo_Shadow' Type='Color' Default='000000'/>";
			INI += "  </MemoEdit>";
			INI += "</INI>";
		}

		/// <summary>
		/// Rebuilds TreeXml as a nested XML listing. Group elements such as Controls, FileList or
		/// ScreenSaver hold Item entries, and each Item gives a display Name, the File name stored
		/// in the skin, a Type, and for images a Width and Height. Item lines end in CRLF but the
		/// group tags do not; the result is still one XML string.
		/// </summary>
		public void CreateTreeXml()
		{
			// Assigning with = rather than += resets TreeXml, so calling this method again
			// rebuilds the listing instead of appending a second copy.
			TreeXml  = "<Items>";
			// This is the only entry typed INI. ImportFile's COLORTBL branch and the SetINIFile
			// call in Initialize refer to this same item.
			TreeXml += "  <Item Name='Color Table' File='colortbl.ini' Type='INI'/>\r\n";
			TreeXml += "  <Controls>";
			// Width and Height are given for every Image entry and declare the size of each image.
			// The File value includes the extension that ExtractFile later uses to pick an output
			// format.
			TreeXml += "    <Item Name='cmps_BoxMin' File='cmps_BoxMin.tgf' Type='Image' Width='13' Height='13'/>\r\n";
			TreeXml += "    <Item Name='cmps_BoxPlus' File='cmps_BoxPlus.tgf' Type='Image' Width='13' Height='13'/>\r\n";
			TreeXml += "    <Item Name='cmps_Cancel' File='cmps_Cancel.tgf' Type='Image' Width='16' Height='15'/>\r\n";
			TreeXml += "    <Item Name='cmps_ChkOff' File='cmps_ChkOff.tgf' Type='Image' Width='13' Height='13'/>\r\n";
			TreeXml += "    <Item Name='cmps_ChkOn' File='cmps_ChkOn.tgf' Type='Image' Width='13' Height='13'/>\r\n";
			TreeXml += "    <Item Name='cmps_Ok' File='cmps_Ok.tgf' Type='Image' Width='16' Height='16'/>\r\n";
			TreeXml += "    <Item Name='cmps_RadioOff' File='cmps_RadioOff.tgf' Type='Image' Width='12' Height='12'/>\r\n";
			TreeXml += "    <Item Name='cmps_RadioOn' File='cmps_RadioOn.tgf' Type='Image' Width='12' Height='12'/>\r\n";
			TreeXml += "  </Controls>";
			TreeXml += "  <Backgrounds>";
			// A .b15 entry is exported as BMP and a .tgf entry as PNG by ExtractFile, so the
			// extension chosen here decides the format of each extracted file.
			TreeXml += "    <Item Name='Custom_BG' File='Custom_BG.b15' Type='Image' Width='256' Height='512'/>\r\n";
			TreeXml += "    <Item Name='Custom_TopMsg' File='Custom_TopMsg.b15' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "    <Item Name='ErrorDialogBG' File='ErrorDialogBG.tgf' Type='Image' Width='192' Height='78'/>\r\n";
			TreeXml += "  </Backgrounds>";
			TreeXml += "  <FileList>";
			TreeXml += "    <Item Name='FLCLK_BG' File='FLCLK_BG.tgf' Type='Image' Width='80' Height='32'/>\r\n";
			TreeXml += "    <Item Name='FLCLK_digits' File='FLCLK_digits.tgf' Type='Image' Width='8' Height='150'/>\r\n";
			TreeXml += "    <Item Name='FL_BG_Bottom' File='FL_BG_Bottom.b15' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "    <Item Name='FL_BG_Top' File='FL_BG_Top.b15' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "    <Item Name='FL_BG_TopMsg' File='FL_BG_TopMsg.b15' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "    <Item Name='FL_DeleteFileDialog' File='FL_DeleteFileDialog.b15' Type='Image' Width='192' Height='64'/>\r\n";
			// Nested groups such as DoubleLine and SingleLine only structure the tree; their items
			// are still ordinary File entries matched by name elsewhere.
			TreeXml += "    <DoubleLine>";
			TreeXml += "      <Item Name='FL_Double_Icon_Folder' File='FL_Double_Icon_Folder.tgf' Type='Image' Width='32' Height='32'/>\r\n";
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
			TreeXml += "    </DoubleLine>";
			TreeXml += "    <SingleLine>";
			TreeXml += "      <Item Name='FL_Single_Icon_Folder' File='FL_Single_Icon_Folder.tgf' Type='Image' Width='16' Height='16'/>\r\n";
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
			TreeXml += "    </SingleLine>";
			TreeXml += "  </FileList>";
			TreeXml += "  <ImageViewer>";
			TreeXml += "    <Item Name='iv_OverlayBG' File='iv_OverlayBG.b15' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "    <Item Name='iv_prgbar_off' File='iv_prgbar_off.b15' Type='Image' Width='256' Height='16'/>\r\n";
			TreeXml += "    <Item Name='iv_prgbar_on' File='iv_prgbar_on.b15' Type='Image' Width='256' Height='16'/>\r\n";
			TreeXml += "  </ImageViewer>";
			TreeXml += "  <Launch>";
			TreeXml += "    <Item Name='Launch_BGBottom' File='Launch_BGBottom.b15' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "    <Item Name='Launch_BGTop' File='Launch_BGTop.b15' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "    <Item Name='Launch_FileInfoFrame' File='Launch_FileInfoFrame.tgf' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "    <Item Name='Launch_Item_ClearBG' File='Launch_Item_ClearBG.tgf' Type='Image' Width='232' Height='34'/>\r\n";
			TreeXml += "    <Item Name='Launch_Item_SelectBG' File='Launch_Item_SelectBG.tgf' Type='Image' Width='232' Height='34'/>\r\n";
			TreeXml += "    <Item Name='Launch_Tab0_Launch' File='Launch_Tab0_Launch.tgf' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "    <Item Name='Launch_Tab1_NDS' File='Launch_Tab1_NDS.tgf' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "  </Launch>";
			TreeXml += "  <Cursor>";
			TreeXml += "    <Item Name='LongTap_f0' File='LongTap_f0.tgf' Type='Image' Width='32' Height='32'/>\r\n";
			TreeXml += "    <Item Name='LongTap_f1' File='LongTap_f1.tgf' Type='Image' Width='32' Height='32'/>\r\n";
			TreeXml += "    <Item Name='LongTap_f2' File='LongTap_f2.tgf' Type='Image' Width='32' Height='32'/>\r\n";
			TreeXml += "    <Item Name='LongTap_f3' File='LongTap_f3.tgf' Type='Image' Width='32' Height='32'/>\r\n";
			TreeXml += "    <Item Name='LongTap_f4' File='LongTap_f4.tgf' Type='Image' Width='32' Height='32'/>\r\n";
			TreeXml += "    <Item Name='LongTap_f5' File='LongTap_f5.tgf' Type='Image' Width='32' Height='32'/>\r\n";
			TreeXml += "    <Item Name='LongTap_f6' File='LongTap_f6.tgf' Type='Image' Width='32' Height='32'/>\r\n";
			TreeXml += "    <Item Name='LongTap_f7' File='LongTap_f7.tgf' Type='Image' Width='32' Height='32'/>\r\n";
			TreeXml += "  </Cursor>";
			TreeXml += "  <Memo>";
			TreeXml += "    <Item Name='MemoEdit_BGBottom' File='MemoEdit_BGBottom.b15' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "    <Item Name='MemoEdit_BGTop' File='MemoEdit_BGTop.b15' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "    <Item Name='MemoEdit_FileInfoBG' File='MemoEdit_FileInfoBG.tgf' Type='Image' Width='256' Height='32'/>\r\n";
			TreeXml += "    <Item Name='MemoList_BG' File='MemoList_BG.b15' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "  </Memo>";
			TreeXml += "  <MP3>";
			TreeXml += "    <Item Name='MP3Cnt_p0' File='MP3Cnt_p0.tgf' Type='Image' Width='64' Height='24'/>\r\n";
			TreeXml += "    <Item Name='MP3Cnt_p1_prev' File='MP3Cnt_p1_prev.tgf' Type='Image' Width='64' Height='40'/>\r\n";
			TreeXml += "    <Item Name='MP3Cnt_p2_pause' File='MP3Cnt_p2_pause.tgf' Type='Image' Width='64' Height='40'/>\r\n";
			TreeXml += "    <Item Name='MP3Cnt_p2_play' File='MP3Cnt_p2_play.tgf' Type='Image' Width='64' Height='40'/>\r\n";
			TreeXml += "    <Item Name='MP3Cnt_p2_stop' File='MP3Cnt_p2_stop.tgf' Type='Image' Width='64' Height='40'/>\r\n";
			TreeXml += "    <Item Name='MP3Cnt_p3_next' File='MP3Cnt_p3_next.tgf' Type='Image' Width='64' Height='40'/>\r\n";
			TreeXml += "    <Item Name='MP3Cnt_p4_allrep' File='MP3Cnt_p4_allrep.tgf' Type='Image' Width='64' Height='48'/>\r\n";
			TreeXml += "    <Item Name='MP3Cnt_p4_repeat' File='MP3Cnt_p4_repeat.tgf' Type='Image' Width='64' Height='48'/>\r\n";
			TreeXml += "    <Item Name='MP3Cnt_p4_shuffle' File='MP3Cnt_p4_shuffle.tgf' Type='Image' Width='64' Height='48'/>\r\n";
			TreeXml += "  </MP3>";
			TreeXml += "  <MoviePlayer>";
			TreeXml += "    <Item Name='mp_backlight' File='mp_backlight.tgf' Type='Image' Width='28' Height='28'/>\r\n";
			TreeXml += "    <Item Name='mp_bg' File='mp_bg.b15' Type='Image' Width='256' Height='144'/>\r\n";
			TreeXml += "    <Item Name='mp_digits' File='mp_digits.tgf' Type='Image' Width='8' Height='150'/>\r\n";
			TreeXml += "    <Item Name='mp_mode_allrep' File='mp_mode_allrep.tgf' Type='Image' Width='48' Height='48'/>\r\n";
			TreeXml += "    <Item Name='mp_mode_random' File='mp_mode_random.tgf' Type='Image' Width='48' Height='48'/>\r\n";
			TreeXml += "    <Item Name='mp_mode_repeat' File='mp_mode_repeat.tgf' Type='Image' Width='48' Height='48'/>\r\n";
			TreeXml += "    <Item Name='mp_next' File='mp_next.tgf' Type='Image' Width='64' Height='64'/>\r\n";
			TreeXml += "    <Item Name='mp_pause' File='mp_pause.tgf' Type='Image' Width='64' Height='64'/>\r\n";
			TreeXml += "    <Item Name='mp_play' File='mp_play.tgf' Type='Image' Width='64' Height='64'/>\r\n";
			TreeXml += "    <Item Name='mp_prev' File='mp_prev.tgf' Type='Image' Width='64' Height='64'/>\r\n";
			TreeXml += "    <Item Name='mp_seekbargrip' File='mp_seekbargrip.tgf' Type='Image' Width='14' Height='48'/>\r\n";
			TreeXml += "    <Item Name='mp_seekbar_off' File='mp_seekbar_off.b15' Type='Image' Width='256' Height='48'/>\r\n";
			TreeXml += "    <Item Name='mp_seekbar_on' File='mp_seekbar_on.b15' Type='Image' Width='256' Height='48'/>\r\n";
			TreeXml += "    <Item Name='mp_stop' File='mp_stop.tgf' Type='Image' Width='48' Height='48'/>\r\n";
			TreeXml += "    <Item Name='mp_volbar_off' File='mp_volbar_off.tgf' Type='Image' Width='32' Height='96'/>\r\n";
			TreeXml += "    <Item Name='mp_volbar_on' File='mp_volbar_on.tgf' Type='Image' Width='32' Height='96'/>\r\n";
			TreeXml += "  </MoviePlayer>";
			TreeXml += "  <ScrollBar>";
			TreeXml += "    <Item Name='SB_BG' File='SB_BG.tgf' Type='Image' Width='14' Height='192'/>\r\n";
			TreeXml += "    <Item Name='SB_DownBtn_Normal' File='SB_DownBtn_Normal.tgf' Type='Image' Width='14' Height='14'/>\r\n";
			TreeXml += "    <Item Name='SB_DownBtn_Press' File='SB_DownBtn_Press.tgf' Type='Image' Width='14' Height='14'/>\r\n";
			TreeXml += "    <Item Name='SB_GripBG_Normal' File='SB_GripBG_Normal.tgf' Type='Image' Width='14' Height='1'/>\r\n";
			TreeXml += "    <Item Name='SB_GripBG_Press' File='SB_GripBG_Press.tgf' Type='Image' Width='14' Height='1'/>\r\n";
			TreeXml += "    <Item Name='SB_GripBottom_Normal' File='SB_GripBottom_Normal.tgf' Type='Image' Width='14' Height='4'/>\r\n";
			TreeXml += "    <Item Name='SB_GripBottom_Press' File='SB_GripBottom_Press.tgf' Type='Image' Width='14' Height='4'/>\r\n";
			TreeXml += "    <Item Name='SB_GripTop_Normal' File='SB_GripTop_Normal.tgf' Type='Image' Width='14' Height='4'/>\r\n";
			TreeXml += "    <Item Name='SB_GripTop_Press' File='SB_GripTop_Press.tgf' Type='Image' Width='14' Height='4'/>\r\n";
			TreeXml += "    <Item Name='SB_UpBtn_Normal' File='SB_UpBtn_Normal.tgf' Type='Image' Width='14' Height='14'/>\r\n";
			TreeXml += "    <Item Name='SB_UpBtn_Press' File='SB_UpBtn_Press.tgf' Type='Image' Width='14' Height='14'/>\r\n";
			TreeXml += "  </ScrollBar>";
			TreeXml += "  <ScreenSaver>";
			// Digital, Extra and Normal each list the same kinds of files under different prefixes
			// (SCD_, SCE_, SCN_), and each file name is distinct, so lookups by Filename do not
			// collide.
			TreeXml += "    <Digital>";
			TreeXml += "      <Item Name='SCD_BG' File='SCD_BG.b15' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "      <Item Name='SCD_CalenderFont' File='SCD_CalenderFont.tgf' Type='Image' Width='5' Height='90'/>\r\n";
			TreeXml += "      <Item Name='SCD_CalenderTodayFont' File='SCD_CalenderTodayFont.tgf' Type='Image' Width='5' Height='90'/>\r\n";
			TreeXml += "      <Item Name='SCD_Font16' File='SCD_Font16.tgf' Type='Image' Width='13' Height='270'/>\r\n";
			TreeXml += "      <Item Name='SCD_Font24' File='SCD_Font24.tgf' Type='Image' Width='15' Height='360'/>\r\n";
			TreeXml += "      <Item Name='SCD_Font56' File='SCD_Font56.tgf' Type='Image' Width='32' Height='840'/>\r\n";
			TreeXml += "      <Item Name='SCD_WeekStr' File='SCD_WeekStr.tgf' Type='Image' Width='48' Height='126'/>\r\n";
			TreeXml += "    </Digital>";
			TreeXml += "    <Extra>";
			TreeXml += "      <Item Name='SCE_BG' File='SCE_BG.b15' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "      <Item Name='SCE_CalenderFont' File='SCE_CalenderFont.tgf' Type='Image' Width='5' Height='90'/>\r\n";
			TreeXml += "      <Item Name='SCE_CalenderTodayFont' File='SCE_CalenderTodayFont.tgf' Type='Image' Width='5' Height='90'/>\r\n";
			TreeXml += "      <Item Name='SCE_Font16' File='SCE_Font16.tgf' Type='Image' Width='16' Height='240'/>\r\n";
			TreeXml += "      <Item Name='SCE_Font24' File='SCE_Font24.tgf' Type='Image' Width='24' Height='360'/>\r\n";
			TreeXml += "      <Item Name='SCE_Font56' File='SCE_Font56.tgf' Type='Image' Width='56' Height='840'/>\r\n";
			TreeXml += "      <Item Name='SCE_WeekStr' File='SCE_WeekStr.tgf' Type='Image' Width='48' Height='112'/>\r\n";
			TreeXml += "    </Extra>";
			TreeXml += "    <Normal>";
			TreeXml += "      <Item Name='SCN_BG' File='SCN_BG.b15' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "      <Item Name='SCN_CalenderFont' File='SCN_CalenderFont.tgf' Type='Image' Width='5' Height='90'/>\r\n";
			TreeXml += "      <Item Name='SCN_CalenderTodayFont' File='SCN_CalenderTodayFont.tgf' Type='Image' Width='5' Height='90'/>\r\n";
			TreeXml += "      <Item Name='SCN_Font16' File='SCN_Font16.tgf' Type='Image' Width='16' Height='240'/>\r\n";
			TreeXml += "      <Item Name='SCN_Font24' File='SCN_Font24.tgf' Type='Image' Width='24' Height='360'/>\r\n";
			TreeXml += "      <Item Name='SCN_Font56' File='SCN_Font56.tgf' Type='Image' Width='56' Height='840'/>\r\n";
			TreeXml += "      <Item Name='SCN_WeekStr' File='SCN_WeekStr.tgf' Type='Image' Width='48' Height='112'/>\r\n";
			TreeXml += "    </Normal>";
			TreeXml += "  </ScreenSaver>";
			TreeXml += "  <Setup>";
			TreeXml += "    <Item Name='Setup_BG_Bottom' File='Setup_BG_Bottom.b15' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "    <Item Name='Setup_BG_Top' File='Setup_BG_Top.b15' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "    <Item Name='Setup_ChkOverlayOn' File='Setup_ChkOverlayOn.tgf' Type='Image' Width='13' Height='13'/>\r\n";
			TreeXml += "    <Item Name='Setup_RadioOverlayOn' File='Setup_RadioOverlayOn.tgf' Type='Image' Width='12' Height='12'/>\r\n";
			TreeXml += "  </Setup>";
			TreeXml += "  <SysMenu>";
			TreeXml += "    <Item Name='SysMenu_BG' File='SysMenu_BG.tgf' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "    <Item Name='SysMenu_SelectBar' File='SysMenu_SelectBar.tgf' Type='Image' Width='160' Height='24'/>\r\n";
			TreeXml += "  </SysMenu>";
			TreeXml += "  <TextView>";
			TreeXml += "    <Item Name='TV_Bookmark_Clear' File='TV_Bookmark_Clear.tgf' Type='Image' Width='256' Height='44'/>\r\n";
			TreeXml += "    <Item Name='TV_Bookmark_Cursor' File='TV_Bookmark_Cursor.tgf' Type='Image' Width='256' Height='44'/>\r\n";
			TreeXml += "    <Item Name='TV_Bookmark_LoadBG' File='TV_Bookmark_LoadBG.b15' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "    <Item Name='TV_Bookmark_PreviewBG' File='TV_Bookmark_PreviewBG.b15' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "    <Item Name='TV_Bookmark_SaveBG' File='TV_Bookmark_SaveBG.b15' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "    <Item Name='TV_Bookmark_Slot0Icon' File='TV_Bookmark_Slot0Icon.tgf' Type='Image' Width='256' Height='44'/>\r\n";
			TreeXml += "    <Item Name='TV_Bookmark_Slot1Icon' File='TV_Bookmark_Slot1Icon.tgf' Type='Image' Width='256' Height='44'/>\r\n";
			TreeXml += "    <Item Name='TV_Bookmark_Slot2Icon' File='TV_Bookmark_Slot2Icon.tgf' Type='Image' Width='256' Height='44'/>\r\n";
			TreeXml += "    <Item Name='TV_Bookmark_Slot3Icon' File='TV_Bookmark_Slot3Icon.tgf' Type='Image' Width='256' Height='44'/>\r\n";
			TreeXml += "    <Item Name='TV_PageBG' File='TV_PageBG.b15' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "  </TextView>";
			TreeXml += "</Items>";
		}

		/// <summary>
		/// Scans backwards for the last '.' and returns what follows it. "FL_BG_Top.b15" gives
		/// "b15", "a.b.tgf" gives "tgf", and "name." gives an empty string. An empty input skips
		/// the loop and returns "". A null input throws when Length is read.
		/// </summary>
		public static string GetExtension(string Filename)
		{
			for(int i=Filename.Length-1; i >= 0; i--)
			{
				if(Filename[i] == '.')
				{
					return Filename.Substring(i+1, Filename.Length-i-1);
				}
			}

			// With no dot the whole input comes back rather than an empty string. So "colortbl"
			// yields "colortbl", which never equals "TGF" or "B15" in ExtractFile and falls
			// through to the raw copy.
			return Filename;
		}

		/// <summary>
		/// Cuts at the last '.' anywhere in the string. "cmps_Ok.tgf" gives "cmps_Ok", "a.b.tgf"
		/// gives "a.b", ".x" gives "", and input without a dot is returned unchanged. Path
		/// separators are not treated specially, so a dot in a folder name counts when the file
		/// name itself has none.
		/// </summary>
		public static string RemoveExtension(string Filename)
		{
			for(int i=Filename.Length-1; i >= 0; i--)
			{
				if(Filename[i] == '.')
				{
					return Filename.Substring(0, i);
				}
			}

			return Filename;
		}

		/// <summary>
		/// Looks up the first item whose Filename equals Name exactly; the == comparison is
		/// case-sensitive. Image entries (.tgf and .b15) are decoded through Skin.GetImage and
		/// saved in a converted format. Every other entry is copied byte for byte. An entry with no
		/// Data, or a name that matches nothing, writes no file.
		/// </summary>
		public override void ExtractFile(string Name, string Filename)
		{
			for(int i=0; i < Skin.Items.Length; i++)
			{
				if(Skin.Items[i].Filename == Name)
				{
					if(Skin.Items[i].Data != null)
					{
						// The extension test is case-insensitive through ToUpper, so "X.Tgf" is
						// treated like "X.tgf". GetExtension is called again for each comparison.
						if((GetExtension(Name).ToUpper() == "TGF") || (GetExtension(Name).ToUpper() == "B15"))
						{
							// Skin.GetImage is keyed by the name without its extension, so
							// "cmps_Ok.tgf" is looked up as "cmps_Ok". A null result means no file
							// is written and no error is raised.
							System.Drawing.Image Image = Skin.GetImage(RemoveExtension(Name));
							if(Image != null)
							{
								if(GetExtension(Name).ToUpper() == "TGF")
								{
									// The requested path keeps its folder and base name but its
									// extension is replaced. For example "out\cmps_Ok.tgf" is
									// saved as "out\cmps_Ok.png", so the caller's extension is
									// ignored.
									Filename = RemoveExtension(Filename) + ".png";
									Image.Save(Filename, System.Drawing.Imaging.ImageFormat.Png);
								}
								else
								{
									// Same replacement for .b15 entries: "out\FL_BG_Top.b15"
									// becomes "out\FL_BG_Top.bmp".
									Filename = RemoveExtension(Filename) + ".bmp";
									Image.Save(Filename, System.Drawing.Imaging.ImageFormat.Bmp);
								}

								// The image returned by GetImage is disposed here after saving, so
								// this method takes ownership of it.
								Image.Dispose();
								Image = null;
							}
						}
						else
						{
							// FileMode.Create replaces any existing file at Filename, and the path
							// is used exactly as given because non-image entries get no extension
							// change.
							System.IO.FileStream NewFile = new System.IO.FileStream(Filename, System.IO.FileMode.Create);
							byte[] Buffer = new byte[ Skin.Items[i].Data.Length ];
							// The stream is rewound before reading because it may have been left
							// at its end. CreateINIFile, for example, leaves a freshly written
							// stream positioned after the last byte, and reading from there would
							// return nothing.
							Skin.Items[i].Data.Position = 0;
							Skin.Items[i].Data.Read(Buffer, 0, Buffer.Length);
							NewFile.Write(Buffer, 0, Buffer.Length);
							NewFile.Close();
							NewFile.Dispose();
						}
					}

					// Returns after the first matching name, so any later item with the same
					// Filename is never extracted.
					return;
				}
			}
		}

		/// <summary>
		/// Does the same lookup as ExtractFile but always writes the stored bytes unchanged to
		/// Filename, with no image decoding and no extension change. Missing data or an unknown
		/// name writes nothing.
		/// </summary>
		public override void ExtractRawFile(string Name, string Filename)
		{
			for(int i=0; i < Skin.Items.Length; i++)
			{
				if(Skin.Items[i].Filename == Name)
				{
					if(Skin.Items[i].Data != null)
					{
						// The buffer covers the whole stream, and Position is reset to 0 so the
						// copy starts at the first byte whatever earlier reads or writes left
						// behind.
						System.IO.FileStream NewFile = new System.IO.FileStream(Filename, System.IO.FileMode.Create);
						byte[] Buffer = new byte[ Skin.Items[i].Data.Length ];
						Skin.Items[i].Data.Position = 0;
						Skin.Items[i].Data.Read(Buffer, 0, Buffer.Length);
						NewFile.Write(Buffer, 0, Buffer.Length);
						NewFile.Close();
						NewFile.Dispose();
					}

					return;
				}
			}
		}

		/// <summary>
		/// Saving is handled entirely by the skin object under the given name.
		/// </summary>
		public override void Save(string Name)
		{
			Skin.Save(Name);
		}

		/// <summary>
		/// Replaces one entry from a file on disk. Name is compared without its extension:
		/// "COLORTBL" in any letter case takes the color-table path, and any other name is treated
		/// as an image. Image files are accepted only with a .png or .bmp extension, compared
		/// case-insensitively; any other extension returns without importing or reporting anything.
		/// </summary>
		public override void ImportFile(string Name, string Filename)
		{
			try
			{
				if(Name.ToUpper() != "COLORTBL")
				{
					System.IO.FileInfo FI = new System.IO.FileInfo(Filename);

					if((FI.Extension.ToUpper() == ".PNG") || (FI.Extension.ToUpper() == ".BMP"))
						using (System.Drawing.Image Image = System.Drawing.Image.FromFile(Filename)) Skin.Import(Name, Image);
				}
				else
					Skin.Import(0, Filename);
			}
			catch(OutOfMemoryException)
			{
				System.Windows.Forms.MessageBox.Show("Out of memory exception caught loading file \"" + Filename + "\"");
			}
		}

		/// <summary>
		/// Reads a stored INI entry and returns it as XML structured by the INI schema. The first
		/// item with an exactly matching Filename is read in full from position 0. The text and
		/// schema go to CreateXmlFromINI. An unknown name returns null.
		/// </summary>
		public override System.Xml.XmlDocument LoadINI(string Name)
		{
			for(int i=0; i < Skin.Items.Length; i++)
			{
				if(Skin.Items[i].Filename == Name)
				{
					byte[] Buffer = new byte[Skin.Items[i].Data.Length];
					Skin.Items[i].Data.Position = 0;
					Skin.Items[i].Data.Read(Buffer, 0, Buffer.Length);

					// Each byte becomes the char with the same code, so byte 0x41 is 'A' and 0xE9
					// is U+00E9. No text encoding is applied, which is the exact inverse of the
					// byte cast in CreateINIFile.
					string RAW = "";
					for(int j=0; j < Buffer.Length; j++)
						RAW += (char)Buffer[j];

					return CreateXmlFromINI(RAW, INI);
				}
			}

			return null;
		}

		/// <summary>
		/// Turns the edited XML back into INI text and stores it as the new data of every item
		/// whose Filename equals Name. If no item matches, the converted data is dropped without
		/// any error.
		/// </summary>
		public override void CreateINIFile(string Name, System.Xml.XmlDocument Xml)
		{
			string RawData = CreateINIFromXml(Xml);
			byte[] WriteData = new byte[RawData.Length];

			// Each char keeps only its low byte, so 'A' becomes 0x41 and a char above U+00FF loses
			// its upper bits (U+0141 becomes 0x41). Text round-trips unchanged only when it stays
			// within U+0000 to U+00FF.
			for(int i=0; i < WriteData.Length; i++)
				WriteData[i] = (byte)RawData[i];

			// The loop does not stop at the first match, so each item with this Filename gets its
			// own new stream holding the same bytes.
			for(int i=0; i < Skin.Items.Length; i++)
			{
				if(Skin.Items[i].Filename == Name)
				{
					if(Skin.Items[i].Data != null) 
					{
						// The previous stream is disposed before being replaced, so the entry
						// never holds two streams at once.
						Skin.Items[i].Data.Dispose();
						Skin.Items[i].Data = null;
						System.GC.Collect();
					}

					// After Write the stream is positioned at its end. Readers such as LoadINI and
					// ExtractFile set Position back to 0 before reading.
					Skin.Items[i].Data = new System.IO.MemoryStream();
					Skin.Items[i].Data.Write(WriteData, 0, WriteData.Length);
				}
			}
		}

		/// <summary>
		/// Releases the data of every entry while keeping the entries themselves, so afterwards
		/// IsFileValid is false for every name. Because ClearFile scans the whole array for each
		/// name, items sharing a Filename are visited more than once, which is harmless once their
		/// Data is already null.
		/// </summary>
		public override void Clear()
		{
			for(int i=0; i < Skin.Items.Length; i++)
				ClearFile(Skin.Items[i].Filename);
		}

		/// <summary>
		/// Disposes and nulls Data for every item whose Filename matches exactly. A name that
		/// matches nothing, or an entry that is already empty, is left as it is.
		/// </summary>
		public override void ClearFile(string Name)
		{
			for(int i=0; i < Skin.Items.Length; i++)
			{
				if(Skin.Items[i].Filename == Name)
				{
					if(Skin.Items[i].Data != null)
					{
						Skin.Items[i].Data.Dispose();
						Skin.Items[i].Data = null;
					}
				}
			}
		}

		/// <summary>
		/// Passes the name straight to the skin object. Unlike ExtractFile, no extension is
		/// stripped here, so the caller supplies the form of the name that Skin.GetImage expects.
		/// </summary>
		public override System.Drawing.Image GetImage(string Name)
		{
			return Skin.GetImage(Name);
		}

		/// <summary>
		/// Reports whether the first item with this exact Filename currently holds data. An unknown
		/// name returns false, the same as an empty entry.
		/// </summary>
		public override bool IsFileValid(string Name)
		{
			for(int i=0; i < Skin.Items.Length; i++)
			{
				if(Skin.Items[i].Filename == Name)
				{
					return(Skin.Items[i].Data != null);
				}
			}

			return false;
		}

		/// <summary>
		/// Loading is delegated to the skin object, which fills the entries that the other
		/// overrides then look up by Filename.
		/// </summary>
		public override void Open(string Name)
		{
			Skin.LoadFromFile(Name);
		}

		/// <summary>
		/// Order matters here. Skin is created and initialized from the filenames listed in TreeXml
		/// before the tree nodes and the INI schema are registered, and every other override
		/// depends on Skin existing.
		/// </summary>
		public override void Initialize()
		{
			UnderlineRemove = false;

			Skin = new Moonshell2Skin();
			// The skin's entries are created from the File values in TreeXml, so the names used in
			// ExtractFile, LoadINI and ClearFile must match those File attributes exactly.
			Skin.Init(GetTreeFilenames(TreeXml));

			Settings.Name = "Moonshell2";
			// Enables both export paths the host offers: converted extraction through ExtractFile
			// and byte-for-byte extraction through ExtractRawFile.
			Settings.CanExtract = true;
			Settings.CanExtractRaw = true;
			// Uses the description|pattern form of Windows Forms file-dialog filters: "Moonshell2
			// Skin" is the label and *.skn is the pattern.
			Settings.Filter = "Moonshell2 Skin|*.skn";
			Settings.SkinType = 0;

			// Builds the host's tree from the same TreeXml that supplied the filenames above, so
			// every tree node corresponds to an entry that exists in Skin.Items.
			SetTreeNodes(TreeXml);

			// Creates Colortbl.ini file for use with the edit INI gui.
			SetINIFile("colortbl.ini", INI);
		}
    }
}
