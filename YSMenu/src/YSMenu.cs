/*
 * Describes the YSMenu configuration to a DSSM_SDK plugin host. The constructor assembles two
 * strings: a default settings document and a resource list. Initialize passes both strings, along
 * with the plugin's own settings, to methods inherited from BasicPlugin. The settings document is
 * XML under an INI root, with sections for menu options, launch commands per file kind, file list
 * and file info colours, and four translated message tables; every entry is an Item with Name,
 * Type and Default attributes. Both strings are complete once the constructor returns, so a later
 * call to Initialize always registers finished text.
 */
using System;
using DSSM_SDK;

namespace YSMenu
{
    /// <summary>
    /// Settings, TreeXml, SetTreeNodes, CreateFileList and RegisterINI are used unqualified but are
    /// not declared in this class. A namespace cannot hold fields or methods, so they are members
    /// inherited through BasicPlugin. The class itself adds only the private INI field, a
    /// constructor that fills INI and TreeXml, and an override of Initialize.
    /// </summary>
    public class YSMenu : BasicPlugin
    {
        /// <summary>
        /// Holds the complete default settings document as one string. The constructor body
        /// replaces it wholesale and then only appends to it. Initialize reads it once, when
        /// registering it under the name YSMenu.ini.
        /// </summary>
        private string INI = "";

        /// <summary>
        /// C# always runs the BasicPlugin constructor first, so anything the base put into TreeXml
        /// is already there when this body starts. INI is reset by a plain assignment before
        /// appending, but TreeXml is only appended to, so the Items block lands after any earlier
        /// TreeXml content. Had TreeXml been null, C# string concatenation treats null as empty and
        /// the result would simply begin with &lt;Items&gt;. Only string building happens in this
        /// body.
        /// </summary>
        public YSMenu()
        {
            // 设置部分
            INI = "<INI>\r\n";
            // Each appended element line ends in \r\n, so the document has Windows line breaks
            // between elements. Values sit in single-quoted attributes, which lets every piece be
            // a plain double-quoted C# literal without escaped quotes.
            INI += "  <YSMENU>\r\n";
            // The default LITERALS_ENG is spelled exactly like the tag of the first message table
            // further down. The other three tables are tagged LITERALS_FRA, LITERALS_ITA and
            // LITERALS_SPA.
            INI += "    <Item Name='LITERALS' Type='String' Default='LITERALS_ENG'/>\r\n";
            // All items in this section are typed String, flags and numbers included. So
            // SORT_BY_TIME stores the text 'false' and BRIGHT the text '-1', not a boolean or an
            // integer, and whatever reads them must convert the text itself.
            INI += "    <Item Name='SORT_BY_TIME' Type='String' Default='false'/>\r\n";
            INI += "    <Item Name='SKIN' Type='String' Default=''/>\r\n";
            INI += "    <Item Name='BRIGHT' Type='String' Default='-1'/>\r\n";
            INI += "    <Item Name='AUTO_BOOT' Type='String' Default=''/>\r\n";
            INI += "    <Item Name='VERSION' Type='String' Default=''/>\r\n";
            // Flag defaults in the whole document use the lower-case words true and false.
            // GBA_PATCH and DEFAULT_DMA start as true, while SORT_BY_TIME, NO_DEL, DEFAULT_RESET
            // and the FILEINFO item DRAW_FRAME start as false.
            INI += "    <Item Name='GBA_PATCH' Type='String' Default='true'/>\r\n";
            INI += "    <Item Name='NO_DEL' Type='String' Default='false'/>\r\n";       // 禁止删除
            // The default keeps its leading dot, so the value is the whole four-character suffix
            // '.sav' rather than just the three letters.
            INI += "    <Item Name='EXT_SAV' Type='String' Default='.sav'/>\r\n";      // SAV文件扩展名
            INI += "    <Item Name='DEFAULT_DMA' Type='String' Default='true'/>\r\n"; // 默认启动DMA
            INI += "    <Item Name='DEFAULT_RESET' Type='String' Default='false'/>\r\n";      // 默认不重置
            INI += "  </YSMENU>\r\n";

            // 模拟器
            INI += "  <FILETYPE>\r\n";
            // Each FILETYPE item is keyed by a file kind and defaults to a space-separated
            // command: a leading word, then an absolute path under /YSMenu/ to a .gba file, and in
            // one case a further token. GB and GBC carry identical text, so both kinds start out
            // with the same command.
            INI += "    <Item Name='GB' Type='String' Default='cat /YSMenu/goomba.gba'/>\r\n";
            INI += "    <Item Name='GBC' Type='String' Default='cat /YSMenu/goomba.gba'/>\r\n";
            // Nine kinds share six .gba files. goomba.gba serves GB and GBC, SMSAdvance.gba serves
            // SMS and GG, and SwanAdvance.gba serves WS and WSC. PocketNES.gba, hvca.gba and
            // NGPAdvance.gba each serve one kind.
            INI += "    <Item Name='NES' Type='String' Default='pnes /YSMenu/PocketNES.gba'/>\r\n";
            INI += "    <Item Name='FDS' Type='String' Default='hvca /YSMenu/hvca.gba'/>\r\n";
            // The leading words used in this section are cat, pnes, hvca and swan. SMS, GG, WS,
            // WSC and NGP all begin with swan, even though they point at three different files.
            INI += "    <Item Name='SMS' Type='String' Default='swan /YSMenu/SMSAdvance.gba'/>\r\n";
            // GG repeats the SMS command word for word and then appends the token 4 after the
            // path. It is the only FILETYPE default with anything after the .gba path, so that
            // trailing token is the whole difference between the SMS and GG defaults.
            INI += "    <Item Name='GG' Type='String' Default='swan /YSMenu/SMSAdvance.gba 4'/>\r\n";
            INI += "    <Item Name='WS' Type='String' Default='swan /YSMenu/SwanAdvance.gba'/>\r\n";
            // WSC is a character-for-character copy of WS, but each kind has its own item, so
            // changing one default leaves the other as it is.
            INI += "    <Item Name='WSC' Type='String' Default='swan /YSMenu/SwanAdvance.gba'/>\r\n";
            INI += "    <Item Name='NGP' Type='String' Default='swan /YSMenu/NGPAdvance.gba'/>\r\n";
            INI += "  </FILETYPE>\r\n";

            // 文件列表
            INI += "  <FILELIST>\r\n";
            // The colour items here and COLOR_TEXT in FILEINFO are the only entries typed Color15,
            // and all take four-digit hexadecimal defaults with a 0x prefix. The five list colours
            // use two values: COLOR_PATH and COLOR_SELTEXT share one, and COLOR_FILE, COLOR_FOLDER
            // and COLOR_SELECT share the other.
            INI += "    <Item Name='COLOR_PATH' Type='Color15' Default='0x8C0E'/>\r\n";
            INI += "    <Item Name='COLOR_FILE' Type='Color15' Default='0xDF7C'/>\r\n";
            INI += "    <Item Name='COLOR_FOLDER' Type='Color15' Default='0xDF7C'/>\r\n";
            INI += "    <Item Name='COLOR_SELECT' Type='Color15' Default='0xDF7C'/>\r\n";
            INI += "    <Item Name='COLOR_SELTEXT' Type='Color15' Default='0x8C0E'/>\r\n";
            INI += "  </FILELIST>\r\n";

            // 文件信息
            INI += "  <FILEINFO>\r\n";
            // Starts with the same value as COLOR_PATH and COLOR_SELTEXT in FILELIST. So three of
            // the six Color15 items hold one value and the other three hold the second.
            INI += "    <Item Name='COLOR_TEXT' Type='Color15' Default='0x8C0E'/>\r\n";
            INI += "    <Item Name='DRAW_FRAME' Type='String' Default='false'/>\r\n";       // 千万不要改成true .. 不然会有一条线在下面
            INI += "  </FILEINFO>\r\n";

            // 语言项目: 英文
            INI += "  <LITERALS_ENG>\r\n";
            // Each of the four message tables lists the same 85 item names in the same order, from
            // BTN_OK to CANT_OPEN_FILE, and only the Default text differs. A new message key has
            // to go into every table at the matching place to keep the tables parallel.
            INI += "    <Item Name='BTN_OK' Type='String' Default='OK(A)'/>\r\n";
            // Button labels end with the button letter in parentheses, and every table uses the
            // same letter for each key. BTN_OK and BTN_YES use A, BTN_NO and BTN_STOP use B, and
            // BTN_IGNORE and GBA_NOR_SRAM_ONLY use X.
            INI += "    <Item Name='BTN_YES' Type='String' Default='Yes(A)'/>\r\n";
            INI += "    <Item Name='BTN_NO' Type='String' Default='No(B)'/>\r\n";
            INI += "    <Item Name='BTN_STOP' Type='String' Default='Stop(B)'/>\r\n";
            INI += "    <Item Name='BTN_IGNORE' Type='String' Default='Ignore(X)'/>\r\n";
            INI += "    <Item Name='ERROR' Type='String' Default='Error'/>\r\n";
            INI += "    <Item Name='CHEAT' Type='String' Default='Cheat'/>\r\n";
            INI += "    <Item Name='DMA' Type='String' Default='DMA'/>\r\n";
            INI += "    <Item Name='RESET' Type='String' Default='Reset'/>\r\n";
            INI += "    <Item Name='BROWSE' Type='String' Default='...'/>\r\n";
            INI += "    <Item Name='SLOT2' Type='String' Default='Slot2'/>\r\n";
            INI += "    <Item Name='NDS' Type='String' Default='NDS'/>\r\n";
            INI += "    <Item Name='GBA' Type='String' Default='GBA'/>\r\n";
            INI += "    <Item Name='FIRMWARE' Type='String' Default='DS Menu'/>\r\n";
            INI += "    <Item Name='GAMES' Type='String' Default='Games'/>\r\n";
            INI += "    <Item Name='SAVES' Type='String' Default='Saves'/>\r\n";
            INI += "    <Item Name='ALL_FILES' Type='String' Default='All Files'/>\r\n";
            // The three RUMBLE_ level keys use the suffixes LOW, MID and TOP; in this table TOP is
            // shown to the user as High.
            INI += "    <Item Name='RUMBLE' Type='String' Default='Rumble'/>\r\n";
            INI += "    <Item Name='RUMBLE_LOW' Type='String' Default='Rumble(Low)'/>\r\n";
            INI += "    <Item Name='RUMBLE_MID' Type='String' Default='Rumble(Mid)'/>\r\n";
            INI += "    <Item Name='RUMBLE_TOP' Type='String' Default='Rumble(High)'/>\r\n";
            INI += "    <Item Name='GBA_NOR' Type='String' Default='GBA-NOR'/>\r\n";
            INI += "    <Item Name='GBA_NOR_WRITE' Type='String' Default='Write'/>\r\n";         // Write to NOR
            // XML does not allow a literal < inside an attribute value, so the angle brackets are
            // written as &lt; and &gt;. After XML parsing, this default reads SRAM->File.
            INI += "    <Item Name='GBA_NOR_READ_SRAM' Type='String' Default='SRAM-&gt;File'/>\r\n";        // Read SRAM as a file backup
            INI += "    <Item Name='GBA_NOR_CONFIRM' Type='String' Default='Write to NOR?'/>\r\n"; // Writting to NOR, are you sure?
            // The C# literal \\n leaves two characters in the text, a backslash and the letter n,
            // not a line break. The document therefore stores this prompt as one line with that
            // two-character sequence between its sentences, so any visible line break has to come
            // from the code that reads it.
            INI += "    <Item Name='GBA_NOR_SAME' Type='String' Default='TheROM had been write to NOR.\\nRewrite?'/>\r\n";  // Same game, ask for writting again?
            INI += "    <Item Name='GBA_NOR_SRAM_ONLY' Type='String' Default='SRAM Only(X)'/>\r\n";   // Same game, Save to SRAM Only
            INI += "    <Item Name='GBA_NOR_DIFF' Type='String' Default='There is other ROM on NOR.\\nBackup SRAM to file?'/>\r\n";  // Write another game to NOR, question if backup first.
            INI += "    <Item Name='GBA_NOR_SRAM_CONFIRM' Type='String' Default='Save SRAM to File?'/>\r\n";  // Ask for reading SRAM back to a file.
            INI += "    <Item Name='GBA_NOR_NO_INFO' Type='String' Default='No filename data for NOR'/>\r\n"; // Start a ROM on NOR but no any filename information for it.
            // BOOTING, LOADING, COPYING, CREATING_SAV, CREATING_SYS and SAVING_SRAM all end in
            // three dots. The CANT_ messages in this table carry no closing punctuation.
            INI += "    <Item Name='BOOTING' Type='String' Default='Booting...'/>\r\n";
            INI += "    <Item Name='LOADING' Type='String' Default='Loading...'/>\r\n";
            INI += "    <Item Name='UNKNOWN_DLDI_TYPE' Type='String' Default='Unsupported DLDI Name'/>\r\n";
            // An apostrophe would end a single-quoted attribute early, so every Can't message
            // spells it &apos;. Once parsed, this default reads Can't open loader, and any new
            // text containing an apostrophe needs the same escape.
            INI += "    <Item Name='NO_BOOT_LOADER' Type='String' Default='Can&apos;t open loader'/>\r\n";
            INI += "    <Item Name='CANT_READ_BOOT_LOADER' Type='String' Default='Can&apos;t read loader'/>\r\n";
            INI += "    <Item Name='NO_SAV_CREATE' Type='String' Default='No SAV file.\\nCreate it?'/>\r\n";
            INI += "    <Item Name='CANT_CREATE_SAV' Type='String' Default='Can&apos;t create SAV'/>\r\n";
            INI += "    <Item Name='COPYING' Type='String' Default='Copying...'/>\r\n";  // Used in file managment
            INI += "    <Item Name='CANT_OPEN_COPY_SRC' Type='String' Default='Can&apos;t open source file'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_COPY_DST' Type='String' Default='Can&apos;t open destination'/>\r\n";
            // Each \\0 in the C# literal likewise leaves a backslash and a zero, so as written the
            // English default is 33 characters: 7 × 3 letters plus 6 × 2 separator characters. The
            // DAY_WEEK_LEN rule gives 4 × 7 = 28, one four-unit slot per day, enough for a
            // three-letter name plus one separator character. A language with longer abbreviations
            // would need both values changed together.
            INI += "    <Item Name='DAY_WEEK' Type='String' Default='Sun\\0Mon\\0Tue\\0Wed\\0Thu\\0Fri\\0Sat'/>\r\n";   // 定义星期标识缩写无逗号分隔
            // Stored as the text '4', like every other String default. It is the per-day slot size
            // in the rule above, and all four tables keep it at 4.
            INI += "    <Item Name='DAY_WEEK_LEN' Type='String' Default='4'/>\r\n";    // 星期字符串长,预设4个字符，DAY_WEEK_LEN * 7 应等于 DAY_WEEK 的值的长度
            // &lt; and &gt; decode to angle brackets, so once parsed this label reads < SaveFile
            // >, and the spaces inside the brackets are part of the value. Every other KIND_ entry
            // in this table uses the same wrapping except KIND_PARENT.
            INI += "    <Item Name='KIND_SAVE' Type='String' Default='&lt; SaveFile &gt;'/>\r\n";
            INI += "    <Item Name='KIND_BACKUP' Type='String' Default='&lt; Backup &gt;'/>\r\n";
            INI += "    <Item Name='KIND_GB' Type='String' Default='&lt; GameBoy &gt;'/>\r\n";
            INI += "    <Item Name='KIND_NES' Type='String' Default='&lt; Famicom/NES &gt;'/>\r\n";
            INI += "    <Item Name='KIND_TEXT' Type='String' Default='&lt; Text &gt;'/>\r\n";
            INI += "    <Item Name='KIND_UNKNOWN' Type='String' Default='&lt; Unknown &gt;'/>\r\n";
            INI += "    <Item Name='KIND_FOLDER' Type='String' Default='&lt; Folder &gt;'/>\r\n";
            INI += "    <Item Name='KIND_PARENT' Type='String' Default='Parent'/>\r\n";
            // MOD_DATE and MOD_DATE_SAVE are short prefixes ending in a colon with no trailing
            // space.
            INI += "    <Item Name='MOD_DATE' Type='String' Default='Time:'/>\r\n";
            INI += "    <Item Name='MOD_DATE_SAVE' Type='String' Default='SAV:'/>\r\n";
            INI += "    <Item Name='CHEAT_SAVE_FAIL' Type='String' Default='Save failed'/>\r\n";  // cheat save failed TIP
            // CHEAT_SAVE_FAIL and CHEAT_CANCEL are the two cheat messages, and only CHEAT_CANCEL
            // is a two-part question split by the \n sequence.
            INI += "    <Item Name='CHEAT_CANCEL' Type='String' Default='Cancel modification and\\nReturn to menu?'/>\r\n"; // quit cheat without save.
            INI += "    <Item Name='PASSME' Type='String' Default='PassMe'/>\r\n";
            INI += "    <Item Name='BOOT_SLOT2' Type='String' Default='Boot GBA'/>\r\n";
            INI += "    <Item Name='NO_SLOT2' Type='String' Default='No cartridge in slot2.\\nForce booting?'/>\r\n";
            INI += "    <Item Name='NO_PASS' Type='String' Default='No pass in slot2.\\nForce booting?'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_NDS' Type='String' Default='Can&apos;t open NDS file'/>\r\n";
            INI += "    <Item Name='CANT_READ_NDS' Type='String' Default='Can&apos;t read from NDS file'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_SAV' Type='String' Default='Can&apos;t open SAV file'/>\r\n";
            INI += "    <Item Name='SAV_IS_DIR' Type='String' Default='There is directory named SAV'/>\r\n";
            INI += "    <Item Name='CREATING_SAV' Type='String' Default='Creating SAV...'/>\r\n";
            INI += "    <Item Name='CANT_CREATE_SAV2' Type='String' Default='SAV Creation failed'/>\r\n";
            INI += "    <Item Name='CANT_CREATE_ARP' Type='String' Default='Can&apos;t create YSMENU.ARP'/>\r\n";
            INI += "    <Item Name='CREATING_SYS' Type='String' Default='Creating TTMENU.SYS...'/>\r\n";
            INI += "    <Item Name='CANT_CREATE_SYS' Type='String' Default='Can&apos;t create TTMENU.SYS'/>\r\n";
            INI += "    <Item Name='BACKUP' Type='String' Default='Backup'/>\r\n";
            INI += "    <Item Name='RESTORE' Type='String' Default='Restore'/>\r\n";
            // BACKUP_CONFIRM and RESTORE_CONFIRM mirror each other, SAV to BAK and BAK to SAV.
            // Each puts its overwrite warning in parentheses after the \n sequence.
            INI += "    <Item Name='BACKUP_CONFIRM' Type='String' Default='Backup SAV to BAK?\\n(may overwrites old BAK)'/>\r\n";
            INI += "    <Item Name='RESTORE_CONFIRM' Type='String' Default='Restore BAK to SAV?\\n(may overwrites current SAV)'/>\r\n";
            INI += "    <Item Name='DELETE' Type='String' Default='Delete'/>\r\n";
            INI += "    <Item Name='DEL_FOLDER_CONFIRM' Type='String' Default='Delete this folder?'/>\r\n";
            INI += "    <Item Name='DEL_FILE_CONFIRM' Type='String' Default='Delete this file?'/>\r\n";
            INI += "    <Item Name='CANT_DEL' Type='String' Default='Can&apos;t delete it'/>\r\n";
            INI += "    <Item Name='SAVING_SRAM' Type='String' Default='Saving GBA SRAM...'/>\r\n";
            INI += "    <Item Name='NO_FLASH_CART' Type='String' Default='No flash cartridge in slot2'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_GBA' Type='String' Default='Can&apos;t open GBA file'/>\r\n";
            // GBA_EZ4PATCHED, GBA_NORPATCHED, GBA_SRAM_FORMAT and GBA_SIZE_OVER are all two-part
            // prompts split by \n. GBA_SRAM_FORMAT also carries an &apos; escape in its second
            // part.
            INI += "    <Item Name='GBA_EZ4PATCHED' Type='String' Default='rom is patched for EZ\\nContinue loading?'/>\r\n";
            INI += "    <Item Name='GBA_NORPATCHED' Type='String' Default='rom is patched for NOR\\nOverwrite SRAM for NOR?'/>\r\n";
            INI += "    <Item Name='GBA_SRAM_FORMAT' Type='String' Default='format SRAM for YSMENU?\\nthe other tool&apos;s data will be overwritten'/>\r\n";
            INI += "    <Item Name='GBA_SIZE_OVER' Type='String' Default='rom is larger than PSRAM\\nContinue loading?'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_ROM' Type='String' Default='Can&apos;t open rom file'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_EMU' Type='String' Default='Can&apos;t open emulator'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_FILE' Type='String' Default='Can&apos;t open the file'/>\r\n";
            INI += "  </LITERALS_ENG>\r\n";

            // 语言项目: 法文 - French
            INI += "  <LITERALS_FRA>\r\n";
            // French table with the same keys in the same order as LITERALS_ENG, so the n-th item
            // here translates the n-th English item.
            INI += "    <Item Name='BTN_OK' Type='String' Default='OK(A)'/>\r\n";
            INI += "    <Item Name='BTN_YES' Type='String' Default='Oui(A)'/>\r\n";
            INI += "    <Item Name='BTN_NO' Type='String' Default='Non(B)'/>\r\n";
            INI += "    <Item Name='BTN_STOP' Type='String' Default='Stop(B)'/>\r\n";
            INI += "    <Item Name='BTN_IGNORE' Type='String' Default='Ignorer(X)'/>\r\n";
            INI += "    <Item Name='ERROR' Type='String' Default='Erreur'/>\r\n";
            INI += "    <Item Name='CHEAT' Type='String' Default='Triche'/>\r\n";
            INI += "    <Item Name='DMA' Type='String' Default='DMA'/>\r\n";
            INI += "    <Item Name='RESET' Type='String' Default='Reset'/>\r\n";
            INI += "    <Item Name='BROWSE' Type='String' Default='...'/>\r\n";
            INI += "    <Item Name='SLOT2' Type='String' Default='Slot2'/>\r\n";
            INI += "    <Item Name='NDS' Type='String' Default='NDS'/>\r\n";
            INI += "    <Item Name='GBA' Type='String' Default='GBA'/>\r\n";
            INI += "    <Item Name='FIRMWARE' Type='String' Default='Menu DS'/>\r\n";
            INI += "    <Item Name='GAMES' Type='String' Default='Jeux'/>\r\n";
            INI += "    <Item Name='SAVES' Type='String' Default='SAVs'/>\r\n";
            INI += "    <Item Name='ALL_FILES' Type='String' Default='Tout'/>\r\n";
            INI += "    <Item Name='RUMBLE' Type='String' Default='Niveau de vibration'/>\r\n";
            INI += "    <Item Name='RUMBLE_LOW' Type='String' Default='Faible'/>\r\n";
            INI += "    <Item Name='RUMBLE_MID' Type='String' Default='Moyen'/>\r\n";
            INI += "    <Item Name='RUMBLE_TOP' Type='String' Default='Fort'/>\r\n";
            INI += "    <Item Name='GBA_NOR' Type='String' Default='GBA-NOR'/>\r\n";
            // The GBA_NOR title itself stays GBA-NOR here, identical to the English table, while
            // the entries after it are translated.
            INI += "    <Item Name='GBA_NOR_WRITE' Type='String' Default='Ecrire'/>\r\n";         // Write to NOR
            INI += "    <Item Name='GBA_NOR_READ_SRAM' Type='String' Default='SRAM-&gt;Fichier'/>\r\n";        // Read SRAM as a file backup
            INI += "    <Item Name='GBA_NOR_CONFIRM' Type='String' Default='Ecrire sur NOR?'/>\r\n"; // Writting to NOR, are you sure?
            INI += "    <Item Name='GBA_NOR_SAME' Type='String' Default='La ROM va Ãªtre Ã©crite sur NOR.\\nRÃ©Ã©crire?'/>\r\n";  // Same game, ask for writting again?
            INI += "    <Item Name='GBA_NOR_SRAM_ONLY' Type='String' Default='SRAM Seulement(X)'/>\r\n";   // Same game, Save to SRAM Only
            INI += "    <Item Name='GBA_NOR_DIFF' Type='String' Default='Il y a d&apos;autre ROM en NOR.\\nBackup SRAM en fichier?'/>\r\n";  // Write another game to NOR, question if backup first.
            INI += "    <Item Name='GBA_NOR_SRAM_CONFIRM' Type='String' Default='Sauver SRAM sur fichier?'/>\r\n";  // Ask for reading SRAM back to a file.
            INI += "    <Item Name='GBA_NOR_NO_INFO' Type='String' Default='Aucun fichier de donnÃ©s sur NOR'/>\r\n"; // Start a ROM on NOR but no any filename information for it.
            INI += "    <Item Name='BOOTING' Type='String' Default='DÃ©marrage...'/>\r\n";
            INI += "    <Item Name='LOADING' Type='String' Default='Chargement...'/>\r\n";
            INI += "    <Item Name='UNKNOWN_DLDI_TYPE' Type='String' Default='NNom du DLDI non reconnu'/>\r\n";
            INI += "    <Item Name='NO_BOOT_LOADER' Type='String' Default='Ne peut pas ouvrir le lanceur'/>\r\n";
            INI += "    <Item Name='CANT_READ_BOOT_LOADER' Type='String' Default='Ne peut pas lire le lanceur'/>\r\n";
            INI += "    <Item Name='NO_SAV_CREATE' Type='String' Default='Aucun fichier SAV.\\nCrÃ©er ?'/>\r\n";
            INI += "    <Item Name='CANT_CREATE_SAV' Type='String' Default='Ne peut pas crÃ©er le SAV'/>\r\n";
            INI += "    <Item Name='COPYING' Type='String' Default='En Copie...'/>\r\n";  // Used in file managment
            INI += "    <Item Name='CANT_OPEN_COPY_SRC' Type='String' Default='Ne peut pas ouvrir le fichier source'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_COPY_DST' Type='String' Default='Ne peut pas ouvrir la destination'/>\r\n";
            // The French day abbreviations are three letters each, so the same 4 × 7 = 28 sizing
            // as English holds and DAY_WEEK_LEN stays 4.
            INI += "    <Item Name='DAY_WEEK' Type='String' Default='Dim\\0Lun\\0Mar\\0Mer\\0Jeu\\0Ven\\0Sam'/>\r\n";   // 定义星期标识缩写无逗号分隔
            INI += "    <Item Name='DAY_WEEK_LEN' Type='String' Default='4'/>\r\n";    // 星期字符串长,预设4个字符，DAY_WEEK_LEN * 7 应等于 DAY_WEEK 的值的长度
            INI += "    <Item Name='KIND_SAVE' Type='String' Default='Fichier de sauvegarde'/>\r\n";
            INI += "    <Item Name='KIND_BACKUP' Type='String' Default='Backup'/>\r\n";
            INI += "    <Item Name='KIND_GB' Type='String' Default='ROM GameBoy'/>\r\n";
            INI += "    <Item Name='KIND_NES' Type='String' Default='ROM Famicom/NES'/>\r\n";
            INI += "    <Item Name='KIND_TEXT' Type='String' Default='Fichier de Text'/>\r\n";
            INI += "    <Item Name='KIND_UNKNOWN' Type='String' Default='Inconnu'/>\r\n";
            INI += "    <Item Name='KIND_FOLDER' Type='String' Default='Dossier'/>\r\n";
            INI += "    <Item Name='KIND_PARENT' Type='String' Default='Parent'/>\r\n";
            INI += "    <Item Name='MOD_DATE' Type='String' Default='Date :'/>\r\n";
            INI += "    <Item Name='MOD_DATE_SAVE' Type='String' Default='SAV :'/>\r\n";
            INI += "    <Item Name='CHEAT_SAVE_FAIL' Type='String' Default='Sauvegarde ratÃ©'/>\r\n";  // cheat save failed TIP
            INI += "    <Item Name='CHEAT_CANCEL' Type='String' Default='Annulez la modification et\\nRevenir au menu ?'/>\r\n"; // quit cheat without save.
            INI += "    <Item Name='PASSME' Type='String' Default='Mode PasseMe'/>\r\n";
            INI += "    <Item Name='BOOT_SLOT2' Type='String' Default='DÃ©marrer GBA'/>\r\n";
            INI += "    <Item Name='NO_SLOT2' Type='String' Default='Aucune cartouche dans le slot2.\\nForcer le Demarrage?'/>\r\n";
            INI += "    <Item Name='NO_PASS' Type='String' Default='Aucun PasseMe dans le slot1.\\nForcer le Demarrage?'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_NDS' Type='String' Default='Ne peut pas ouvrir le fichier NDS'/>\r\n";
            INI += "    <Item Name='CANT_READ_NDS' Type='String' Default='Ne peut pas lire le fichier NDS'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_SAV' Type='String' Default='Ne peut pas ouvrir le fichier SAV'/>\r\n";
            INI += "    <Item Name='SAV_IS_DIR' Type='String' Default='Il y a un dossier appelÃ© SAV'/>\r\n";
            INI += "    <Item Name='CREATING_SAV' Type='String' Default='CrÃ©ation de SAV...'/>\r\n";
            INI += "    <Item Name='CANT_CREATE_SAV2' Type='String' Default='La crÃ©ation de SAV a ratÃ©e'/>\r\n";
            INI += "    <Item Name='CANT_CREATE_ARP' Type='String' Default='Le YSMENU.ARP ne peut pas crÃ©Ã©'/>\r\n";
            INI += "    <Item Name='CREATING_SYS' Type='String' Default='CrÃ©ation du TTMENU.SYS...'/>\r\n";
            INI += "    <Item Name='CANT_CREATE_SYS' Type='String' Default='Le TTMENU.SYS ne peut pas crÃ©Ã©'/>\r\n";
            INI += "    <Item Name='BACKUP' Type='String' Default='Backup'/>\r\n";
            INI += "    <Item Name='RESTORE' Type='String' Default='Restituer'/>\r\n";
            // &apos; also works in the middle of a word: once parsed, l&apos;ancien reads
            // l'ancien.
            INI += "    <Item Name='BACKUP_CONFIRM' Type='String' Default='Ecrire SAV sur BAK?\\n(Remplace l&apos;ancien BAK)'/>\r\n";
            INI += "    <Item Name='RESTORE_CONFIRM' Type='String' Default='Restituer BAK sur SAV?\\n(Remplace la SAV actuel)'/>\r\n";
            INI += "    <Item Name='DELETE' Type='String' Default='Effacer'/>\r\n";
            INI += "    <Item Name='DEL_FOLDER_CONFIRM' Type='String' Default='Effacer ce dossier?'/>\r\n";
            INI += "    <Item Name='DEL_FILE_CONFIRM' Type='String' Default='Effacer ce fichier?'/>\r\n";
            INI += "    <Item Name='CANT_DEL' Type='String' Default='Effacement impossible'/>\r\n";
            INI += "    <Item Name='SAVING_SRAM' Type='String' Default='Sauvegarde de la SRAM GBA...'/>\r\n";
            INI += "    <Item Name='NO_FLASH_CART' Type='String' Default='Aucune cartouche dans le slot2'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_GBA' Type='String' Default='Le fichier GBA ne peut Ãªtre lancÃ©'/>\r\n";
            INI += "    <Item Name='GBA_EZ4PATCHED' Type='String' Default='ROM patchÃ© pour EZ\\nCharger quand mÃªme ?'/>\r\n";
            INI += "    <Item Name='GBA_NORPATCHED' Type='String' Default='ROM patchÃ© pour la NOR\\nRemplacer la SRAM pour la NOR?'/>\r\n";
            INI += "    <Item Name='GBA_SRAM_FORMAT' Type='String' Default='Formater la SRAM pour YSMENU ?\\nLes donnÃ©es seront remplacÃ©es'/>\r\n";
            INI += "    <Item Name='GBA_SIZE_OVER' Type='String' Default='ROM plus grande que la PSRAM\\nCharger quand mÃªme ?'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_ROM' Type='String' Default='Ne peut pas lancer la ROM'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_EMU' Type='String' Default='Ne peut pas lancer l&apos;Ã©mulateur'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_FILE' Type='String' Default='Ne peut pas ouvrir le fichier'/>\r\n";
            INI += "  </LITERALS_FRA>\r\n";

            // 语言项目: 意大利文 - Italy
            INI += "  <LITERALS_ITA>\r\n";
            // Italian table, matching LITERALS_ENG item for item with identical names, so the n-th
            // item here translates the n-th English one.
            INI += "    <Item Name='BTN_OK' Type='String' Default='OK(A)'/>\r\n";
            INI += "    <Item Name='BTN_YES' Type='String' Default='Si(A)'/>\r\n";
            INI += "    <Item Name='BTN_NO' Type='String' Default='No(B)'/>\r\n";
            INI += "    <Item Name='BTN_STOP' Type='String' Default='Stop(B)'/>\r\n";
            INI += "    <Item Name='BTN_IGNORE' Type='String' Default='Ignora(X)'/>\r\n";
            INI += "    <Item Name='ERROR' Type='String' Default='Errore'/>\r\n";
            INI += "    <Item Name='CHEAT' Type='String' Default='Cheat'/>\r\n";
            INI += "    <Item Name='DMA' Type='String' Default='DMA'/>\r\n";
            INI += "    <Item Name='RESET' Type='String' Default='Resetta'/>\r\n";
            INI += "    <Item Name='BROWSE' Type='String' Default='...'/>\r\n";
            INI += "    <Item Name='SLOT2' Type='String' Default='Slot2'/>\r\n";
            INI += "    <Item Name='NDS' Type='String' Default='NDS'/>\r\n";
            INI += "    <Item Name='GBA' Type='String' Default='GBA'/>\r\n";
            INI += "    <Item Name='FIRMWARE' Type='String' Default='DS Menu'/>\r\n";
            INI += "    <Item Name='GAMES' Type='String' Default='Giochi'/>\r\n";
            INI += "    <Item Name='SAVES' Type='String' Default='Salvataggi'/>\r\n";
            INI += "    <Item Name='ALL_FILES' Type='String' Default='Tutti i File'/>\r\n";
            INI += "    <Item Name='RUMBLE' Type='String' Default='vibrazione(Spenta)'/>\r\n";
            INI += "    <Item Name='RUMBLE_LOW' Type='String' Default='vibrazione(Bassa)'/>\r\n";
            INI += "    <Item Name='RUMBLE_MID' Type='String' Default='vibrazione(Media)'/>\r\n";
            INI += "    <Item Name='RUMBLE_TOP' Type='String' Default='vibrazione(Alta)'/>\r\n";
            INI += "    <Item Name='GBA_NOR' Type='String' Default='GBA-NOR'/>\r\n";
            INI += "    <Item Name='GBA_NOR_WRITE' Type='String' Default='Scrivi'/>\r\n";         // Write to NOR
            INI += "    <Item Name='GBA_NOR_READ_SRAM' Type='String' Default='SRAM-&gt;File'/>\r\n";        // Read SRAM as a file backup
            INI += "    <Item Name='GBA_NOR_CONFIRM' Type='String' Default='Scrivi NOR?'/>\r\n"; // Writting to NOR, are you sure?
            INI += "    <Item Name='GBA_NOR_SAME' Type='String' Default='Rom scritta sulla NOR.\\nRiscrivi?'/>\r\n";  // Same game, ask for writting again?
            INI += "    <Item Name='GBA_NOR_SRAM_ONLY' Type='String' Default='Solo SRAM(X)'/>\r\n";   // Same game, Save to SRAM Only
            INI += "    <Item Name='GBA_NOR_DIFF' Type='String' Default='CÃ¨ un altra Rom nella NOR.\\nCreo un backup della SRAM?'/>\r\n";  // Write another game to NOR, question if backup first.
            INI += "    <Item Name='GBA_NOR_SRAM_CONFIRM' Type='String' Default='Salvare SRAM in un file?'/>\r\n";  // Ask for reading SRAM back to a file.
            INI += "    <Item Name='GBA_NOR_NO_INFO' Type='String' Default='Nessun file sulla NOR'/>\r\n"; // Start a ROM on NOR but no any filename information for it.
            INI += "    <Item Name='BOOTING' Type='String' Default='Booting...'/>\r\n";
            INI += "    <Item Name='LOADING' Type='String' Default='Caricamento...'/>\r\n";
            INI += "    <Item Name='UNKNOWN_DLDI_TYPE' Type='String' Default='DLDI non supportata'/>\r\n";
            INI += "    <Item Name='NO_BOOT_LOADER' Type='String' Default='Impossibile aprire il LOADER'/>\r\n";
            INI += "    <Item Name='CANT_READ_BOOT_LOADER' Type='String' Default='Impossibile leggere il LOADER'/>\r\n";
            INI += "    <Item Name='NO_SAV_CREATE' Type='String' Default='Nessun salvataggio.\\nCrearne uno?'/>\r\n";
            INI += "    <Item Name='CANT_CREATE_SAV' Type='String' Default='Impossibile creare SAV'/>\r\n";
            INI += "    <Item Name='COPYING' Type='String' Default='Sto copiando...'/>\r\n";  // Used in file managment
            INI += "    <Item Name='CANT_OPEN_COPY_SRC' Type='String' Default='Impossibile aprire il file sorgente'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_COPY_DST' Type='String' Default='Impossibile aprire il file di destinazione'/>\r\n";
            // Dom, Lun, Mar, Mer, Gio, Ven and Sab are three letters each, so DAY_WEEK_LEN 4 fits
            // them under the same 28-unit rule.
            INI += "    <Item Name='DAY_WEEK' Type='String' Default='Dom\\0Lun\\0Mar\\0Mer\\0Gio\\0Ven\\0Sab'/>\r\n";   // 定义星期标识缩写无逗号分隔
            INI += "    <Item Name='DAY_WEEK_LEN' Type='String' Default='4'/>\r\n";    // 星期字符串长,预设4个字符，DAY_WEEK_LEN * 7 应等于 DAY_WEEK 的值的长度
            INI += "    <Item Name='KIND_SAVE' Type='String' Default='&lt; Salvataggio &gt;'/>\r\n";
            INI += "    <Item Name='KIND_BACKUP' Type='String' Default='&lt; Backup &gt;'/>\r\n";
            INI += "    <Item Name='KIND_GB' Type='String' Default='&lt; GameBoy &gt;'/>\r\n";
            INI += "    <Item Name='KIND_NES' Type='String' Default='&lt; Famicom/NES &gt;'/>\r\n";
            INI += "    <Item Name='KIND_TEXT' Type='String' Default='&lt; Testo &gt;'/>\r\n";
            INI += "    <Item Name='KIND_UNKNOWN' Type='String' Default='&lt; Sconosciuto &gt;'/>\r\n";
            INI += "    <Item Name='KIND_FOLDER' Type='String' Default='&lt; Cartella &gt;'/>\r\n";
            // Once parsed, &lt;.. reads <.., a single less-than sign followed by two dots with no
            // closing bracket, unlike the wrapped KIND_ labels around it.
            INI += "    <Item Name='KIND_PARENT' Type='String' Default='&lt;..'/>\r\n";
            INI += "    <Item Name='MOD_DATE' Type='String' Default='Data-Ora:'/>\r\n";
            INI += "    <Item Name='MOD_DATE_SAVE' Type='String' Default='SAV:'/>\r\n";
            INI += "    <Item Name='CHEAT_SAVE_FAIL' Type='String' Default='Salvataggio cheat fallito'/>\r\n";  // cheat save failed TIP
            INI += "    <Item Name='CHEAT_CANCEL' Type='String' Default='Ignora modifiche\\nTornare al menu?'/>\r\n"; // quit cheat without save.
            INI += "    <Item Name='PASSME' Type='String' Default='PassMe'/>\r\n";
            INI += "    <Item Name='BOOT_SLOT2' Type='String' Default='Avvia GBA'/>\r\n";
            INI += "    <Item Name='NO_SLOT2' Type='String' Default='Nessuna cartuccia nello slot2.\\nForzare avvio?'/>\r\n";
            INI += "    <Item Name='NO_PASS' Type='String' Default='Nessuna passCard nello slot2.\\nForzare avvio?'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_NDS' Type='String' Default='Impossibile aprire file NDS'/>\r\n";
            INI += "    <Item Name='CANT_READ_NDS' Type='String' Default='Impossibile leggere file NDS'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_SAV' Type='String' Default='Impossibile aprire file SAV'/>\r\n";
            INI += "    <Item Name='SAV_IS_DIR' Type='String' Default='Esiste una directory SAV'/>\r\n";
            INI += "    <Item Name='CREATING_SAV' Type='String' Default='Sto creando il SAV...'/>\r\n";
            INI += "    <Item Name='CANT_CREATE_SAV2' Type='String' Default='Creazione del SAV fallita'/>\r\n";
            INI += "    <Item Name='CANT_CREATE_ARP' Type='String' Default='Impossibile creare YSMENU.ARP'/>\r\n";
            INI += "    <Item Name='CREATING_SYS' Type='String' Default='Sto creando il TTMENU.SYS...'/>\r\n";
            INI += "    <Item Name='CANT_CREATE_SYS' Type='String' Default='Impossibile creare TTMENU.SYS'/>\r\n";
            INI += "    <Item Name='BACKUP' Type='String' Default='Backup'/>\r\n";
            INI += "    <Item Name='RESTORE' Type='String' Default='Ripristina'/>\r\n";
            INI += "    <Item Name='BACKUP_CONFIRM' Type='String' Default='Backup SAV in BAK?\\n(verrÃ\u00A0 sovrascritto il vecchio BAK)'/>\r\n";
            INI += "    <Item Name='RESTORE_CONFIRM' Type='String' Default='Ripristinare BAK in SAV?\\n(verrÃ\u00A0 sovrascritto il vecchio SAV)'/>\r\n";
            INI += "    <Item Name='DELETE' Type='String' Default='Elimina'/>\r\n";
            INI += "    <Item Name='DEL_FOLDER_CONFIRM' Type='String' Default='Eliminare questa cartella?'/>\r\n";
            INI += "    <Item Name='DEL_FILE_CONFIRM' Type='String' Default='Eliminare questo file?'/>\r\n";
            INI += "    <Item Name='CANT_DEL' Type='String' Default='Impossibile da eliminare...'/>\r\n";
            INI += "    <Item Name='SAVING_SRAM' Type='String' Default='Salvataggio GBA in SRAM...'/>\r\n";
            INI += "    <Item Name='NO_FLASH_CART' Type='String' Default='Nessuna flashcard nello slot2'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_GBA' Type='String' Default='Impossibile aprire il file GBA'/>\r\n";
            INI += "    <Item Name='GBA_EZ4PATCHED' Type='String' Default='Rom preparata per ez\\nContinuo caricamento?'/>\r\n";
            INI += "    <Item Name='GBA_NORPATCHED' Type='String' Default='Rom preparata per NOR\\nSovrascrivi SRAM per NOR?'/>\r\n";
            INI += "    <Item Name='GBA_SRAM_FORMAT' Type='String' Default='Formattare la SRAM per YSMENU?\\nogni dato verrÃ\u00A0 sovrascritto'/>\r\n";
            INI += "    <Item Name='GBA_SIZE_OVER' Type='String' Default='La rom Ã¨ pu grande del PSAR\\nContinuo caricamento?'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_ROM' Type='String' Default='Impossibile aprire la rom'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_EMU' Type='String' Default='Impossibile aprire emulatore'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_FILE' Type='String' Default='Impossibile aprire il file'/>\r\n";
            INI += "  </LITERALS_ITA>\r\n";

            // 语言项目: 西班牙文 - Spain
            INI += "  <LITERALS_SPA>\r\n";
            // Spanish table, parallel item for item to LITERALS_ENG, like the French and Italian
            // ones.
            INI += "    <Item Name='BTN_OK' Type='String' Default='OK(A)'/>\r\n";
            INI += "    <Item Name='BTN_YES' Type='String' Default='SÃ\u00AD(A)'/>\r\n";
            INI += "    <Item Name='BTN_NO' Type='String' Default='No(B)'/>\r\n";
            INI += "    <Item Name='BTN_STOP' Type='String' Default='Parar(B)'/>\r\n";
            INI += "    <Item Name='BTN_IGNORE' Type='String' Default='Ignorar(X)'/>\r\n";
            INI += "    <Item Name='ERROR' Type='String' Default='Error'/>\r\n";
            INI += "    <Item Name='CHEAT' Type='String' Default='Truco'/>\r\n";
            INI += "    <Item Name='DMA' Type='String' Default='DMA'/>\r\n";
            INI += "    <Item Name='RESET' Type='String' Default='Reset'/>\r\n";
            INI += "    <Item Name='BROWSE' Type='String' Default='...'/>\r\n";
            INI += "    <Item Name='SLOT2' Type='String' Default='Slot2'/>\r\n";
            INI += "    <Item Name='NDS' Type='String' Default='NDS'/>\r\n";
            INI += "    <Item Name='GBA' Type='String' Default='GBA'/>\r\n";
            INI += "    <Item Name='FIRMWARE' Type='String' Default='MenÃº de DS'/>\r\n";
            INI += "    <Item Name='GAMES' Type='String' Default='Juegos'/>\r\n";
            INI += "    <Item Name='SAVES' Type='String' Default='Saves'/>\r\n";
            INI += "    <Item Name='ALL_FILES' Type='String' Default='Todos los archivos'/>\r\n";
            INI += "    <Item Name='RUMBLE' Type='String' Default='Rumble'/>\r\n";
            INI += "    <Item Name='RUMBLE_LOW' Type='String' Default='Rumble(Bajo)'/>\r\n";
            INI += "    <Item Name='RUMBLE_MID' Type='String' Default='Rumble(Medio)'/>\r\n";
            INI += "    <Item Name='RUMBLE_TOP' Type='String' Default='Rumble(Alto)'/>\r\n";
            INI += "    <Item Name='GBA_NOR' Type='String' Default='GBA-NOR'/>\r\n";
            INI += "    <Item Name='GBA_NOR_WRITE' Type='String' Default='Escribir'/>\r\n";         // Write to NOR
            INI += "    <Item Name='GBA_NOR_READ_SRAM' Type='String' Default='SRAM-&gt;Archivo'/>\r\n";        // Read SRAM as a file backup
            INI += "    <Item Name='GBA_NOR_CONFIRM' Type='String' Default='Escribir a NOR?'/>\r\n"; // Writting to NOR, are you sure?
            INI += "    <Item Name='GBA_NOR_SAME' Type='String' Default='La ROM ha sido escrita en NOR.\\nReescribir?'/>\r\n";  // Same game, ask for writting again?
            INI += "    <Item Name='GBA_NOR_SRAM_ONLY' Type='String' Default='Solo SRAM(X)'/>\r\n";   // Same game, Save to SRAM Only
            INI += "    <Item Name='GBA_NOR_DIFF' Type='String' Default='AquÃ\u00AD hay otra ROM en NOR.\\nBackupear SRAM a un archivo?'/>\r\n";  // Write another game to NOR, question if backup first.
            INI += "    <Item Name='GBA_NOR_SRAM_CONFIRM' Type='String' Default='Guardar SRAM a un archivo?'/>\r\n";  // Ask for reading SRAM back to a file.
            INI += "    <Item Name='GBA_NOR_NO_INFO' Type='String' Default='No hay nombre para NOR'/>\r\n"; // Start a ROM on NOR but no any filename information for it.
            INI += "    <Item Name='BOOTING' Type='String' Default='Booting...'/>\r\n";
            INI += "    <Item Name='LOADING' Type='String' Default='Cargando...'/>\r\n";
            INI += "    <Item Name='UNKNOWN_DLDI_TYPE' Type='String' Default='DLDI no soportado'/>\r\n";
            INI += "    <Item Name='NO_BOOT_LOADER' Type='String' Default='No se puede cargar el loader'/>\r\n";
            INI += "    <Item Name='CANT_READ_BOOT_LOADER' Type='String' Default='No se puede leer el loader'/>\r\n";
            INI += "    <Item Name='NO_SAV_CREATE' Type='String' Default='No hay SAV.\\nCrearlo?'/>\r\n";
            INI += "    <Item Name='CANT_CREATE_SAV' Type='String' Default='No se puede crear el SAV'/>\r\n";
            INI += "    <Item Name='COPYING' Type='String' Default='Copiando...'/>\r\n";  // Used in file managment
            INI += "    <Item Name='CANT_OPEN_COPY_SRC' Type='String' Default='No se puede abrir el archivo de origen'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_COPY_DST' Type='String' Default='No se puede abrir el destinatario'/>\r\n";
            // Dom, Lun, Mar, Mie, Jue, Vie and Sab keep every abbreviation at three letters, so
            // DAY_WEEK_LEN stays 4 here too.
            INI += "    <Item Name='DAY_WEEK' Type='String' Default='Dom\\0Lun\\0Mar\\0Mie\\0Jue\\0Vie\\0Sab'/>\r\n";   // 定义星期标识缩写无逗号分隔
            INI += "    <Item Name='DAY_WEEK_LEN' Type='String' Default='4'/>\r\n";    // 星期字符串长,预设4个字符，DAY_WEEK_LEN * 7 应等于 DAY_WEEK 的值的长度
            INI += "    <Item Name='KIND_SAVE' Type='String' Default='&lt; Save &gt;'/>\r\n";
            INI += "    <Item Name='KIND_BACKUP' Type='String' Default='&lt; Backup &gt;'/>\r\n";
            INI += "    <Item Name='KIND_GB' Type='String' Default='&lt; GameBoy &gt;'/>\r\n";
            INI += "    <Item Name='KIND_NES' Type='String' Default='&lt; Famicom/NES &gt;'/>\r\n";
            INI += "    <Item Name='KIND_TEXT' Type='String' Default='&lt; Texto &gt;'/>\r\n";
            INI += "    <Item Name='KIND_UNKNOWN' Type='String' Default='&lt; Desconocido &gt;'/>\r\n";
            INI += "    <Item Name='KIND_FOLDER' Type='String' Default='&lt; Carpeta &gt;'/>\r\n";
            INI += "    <Item Name='KIND_PARENT' Type='String' Default='RaÃ\u00ADz'/>\r\n";
            INI += "    <Item Name='MOD_DATE' Type='String' Default='Fecha:'/>\r\n";
            INI += "    <Item Name='MOD_DATE_SAVE' Type='String' Default='SAV:'/>\r\n";
            INI += "    <Item Name='CHEAT_SAVE_FAIL' Type='String' Default='Guardado fallido'/>\r\n";  // cheat save failed TIP
            INI += "    <Item Name='CHEAT_CANCEL' Type='String' Default='Cancelar modificaciÃ³n y\\nvolver al menÃº?'/>\r\n"; // quit cheat without save.
            INI += "    <Item Name='PASSME' Type='String' Default='PassMe'/>\r\n";
            INI += "    <Item Name='BOOT_SLOT2' Type='String' Default='Cargar GBA'/>\r\n";
            INI += "    <Item Name='NO_SLOT2' Type='String' Default='No hay ningÃºn cartucho en el slot2.\\nForzar cargado?'/>\r\n";
            INI += "    <Item Name='NO_PASS' Type='String' Default='No hay ningÃºn pass en el slot2.\\nForzar cargado?'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_NDS' Type='String' Default='No se puede abbrir el archivo NDS'/>\r\n";
            INI += "    <Item Name='CANT_READ_NDS' Type='String' Default='No se puede leer desde el archivo NDS'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_SAV' Type='String' Default='No se puede abrir el SAV'/>\r\n";
            INI += "    <Item Name='SAV_IS_DIR' Type='String' Default='Este es el directorio llamado SAV'/>\r\n";
            INI += "    <Item Name='CREATING_SAV' Type='String' Default='Creando SAV...'/>\r\n";
            INI += "    <Item Name='CANT_CREATE_SAV2' Type='String' Default='CreaciÃ³n del SAV fallida'/>\r\n";
            INI += "    <Item Name='CANT_CREATE_ARP' Type='String' Default='No se puede crear YSMENU.ARP'/>\r\n";
            INI += "    <Item Name='CREATING_SYS' Type='String' Default='Creando TTMENU.SYS...'/>\r\n";
            INI += "    <Item Name='CANT_CREATE_SYS' Type='String' Default='No se puede crear TTMENU.SYS'/>\r\n";
            INI += "    <Item Name='BACKUP' Type='String' Default='Backup'/>\r\n";
            INI += "    <Item Name='RESTORE' Type='String' Default='Restarurar'/>\r\n";
            INI += "    <Item Name='BACKUP_CONFIRM' Type='String' Default='Backupear SAV a BAK?\\n(sobreescribirÃ¡ el antiguo BAK)'/>\r\n";
            INI += "    <Item Name='RESTORE_CONFIRM' Type='String' Default='Restaurar BAK a SAV?\\n(sbescribirÃ¡ el actual SAV)'/>\r\n";
            INI += "    <Item Name='DELETE' Type='String' Default='Borrar'/>\r\n";
            INI += "    <Item Name='DEL_FOLDER_CONFIRM' Type='String' Default='Borrar esta carpeta?'/>\r\n";
            INI += "    <Item Name='DEL_FILE_CONFIRM' Type='String' Default='Borrar este archivo?'/>\r\n";
            INI += "    <Item Name='CANT_DEL' Type='String' Default='No se puede borrar'/>\r\n";
            INI += "    <Item Name='SAVING_SRAM' Type='String' Default='Guardando GBA SRAM...'/>\r\n";
            INI += "    <Item Name='NO_FLASH_CART' Type='String' Default='No hay flashcard en slot2'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_GBA' Type='String' Default='No se puede abrir el archivo GBA'/>\r\n";
            INI += "    <Item Name='GBA_EZ4PATCHED' Type='String' Default='ROM parcheada para EZ\\nContinuar cargando?'/>\r\n";
            INI += "    <Item Name='GBA_NORPATCHED' Type='String' Default='ROM parcheada para NOR\\nSobreescribir SRAM para NOR?'/>\r\n";
            INI += "    <Item Name='GBA_SRAM_FORMAT' Type='String' Default='Formatear SRAM para YSMENU?\\nLa otra herramienta de datos serÃ¡ sobreescrita'/>\r\n";
            INI += "    <Item Name='GBA_SIZE_OVER' Type='String' Default='La ROM es demasiado grande para PSRAM\\nContinuar carga?'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_ROM' Type='String' Default='No se puede abrir la ROM'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_EMU' Type='String' Default='No se puede abrir el emulador'/>\r\n";
            INI += "    <Item Name='CANT_OPEN_FILE' Type='String' Default='No se puede abrir el archivo'/>\r\n";
            INI += "  </LITERALS_SPA>\r\n";

            // The root element is closed last and without a trailing \r\n, so the finished string
            // ends exactly at </INI>. A section appended after this point would sit outside the
            // root and leave the text as malformed XML, so new sections belong before it.
            INI += "</INI>";

            // 菜单图片资源
            // 技巧: 如果找不到文件就不写文件路径可以不显示那个图片了。
            TreeXml += "<Items>";
            // The first resource is the settings document itself, typed INI and named YSMenu.ini,
            // the same name Initialize puts in Settings.Filter and passes to RegisterINI. Unlike
            // the image items, this line ends without \r\n, so it follows <Items> on the same text
            // line.
            TreeXml += "  <Item Name='YSMenu' File='YSMenu.ini' Type='INI' />";
            // preview is 256 × 384 pixels, twice the 192-pixel height of YSMenu1 and YSMenu2,
            // which share its 256-pixel width. Since 2 × 192 = 384, one preview has the area of
            // the other two images together.
            TreeXml += "  <Item Name='preview' File='preview.png' Type='Image' Width='256' Height='384'/>\r\n";
            TreeXml += "  <Item Name='YSMenu1' File='YSMenu1.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "  <Item Name='YSMenu2' File='YSMenu2.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            // Closes the list that Initialize hands to SetTreeNodes. The opening and closing Items
            // tags are appended in the same constructor run, so each instance adds exactly one
            // Items block to TreeXml.
            TreeXml += "</Items>";
        }

        /// <summary>
        /// Sets the plugin's descriptive Settings, then passes the two strings built by the
        /// constructor to the base class. TreeXml goes to SetTreeNodes, CreateFileList is called in
        /// between with no arguments, and INI goes to RegisterINI under the name YSMenu.ini.
        /// Settings.Name is assigned before Filter because Filter is built from it.
        /// </summary>
        public override void Initialize()
        {
            //插件需要设定这里的标准参数：
            Settings.Name = "YSMenu"; //插件发布后名称不能改变，不然配置文件所属会出问题。
            Settings.CanExtract = false;
            Settings.CanExtractRaw = false;
            Settings.SkinType = 1;
            // Built from Settings.Name, so it must stay below the Name assignment. With Name set
            // to YSMenu, the result is 'YSMenu INI|YSMenu.ini': a description before the bar and a
            // file pattern after it.
            Settings.Filter = Settings.Name + " INI|YSMenu.ini"; //设置文件类型Filter

            // Hands over the Items list built in the constructor. SetTreeNodes runs before
            // CreateFileList, and both run before the settings text is registered.
            SetTreeNodes(TreeXml);
            CreateFileList();

            // 复盖菜单 Ini
            RegisterINI("YSMenu.ini", INI);
        }
    }
}
