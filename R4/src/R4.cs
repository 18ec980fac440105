/*
 * Describes an R4 skin to the DSSM_SDK host. The constructor builds two XML strings: one lists the
 * skin's files, and one gives the schema for theme.ini. Initialize passes both strings to
 * inherited methods along with the plugin's settings, so the constructor must run before
 * Initialize.
 */
using System;
using System.IO;
using DSSM_SDK;

namespace R4
{

	public class R4 : BasicPlugin
	{
		/// <summary>
		/// Schema for theme.ini: an About section of three string keys and a Color section of
		/// thirteen color keys, each with a six-digit hex default.
		/// </summary>
		private string INI = "";

		#region Constructor
		public R4()
		{
			TreeXml = "<Items>";
			TreeXml += "  <Item Name='theme.ini' File='theme.ini' Type='INI' />";
            // Every image entry declares a size of 256 by 192 pixels.
            TreeXml += "  <Item Name='bckgrd_1' File='bckgrd_1.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "  <Item Name='bckgrd_2' File='bckgrd_2.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "  <Item Name='gbaframe' File='gbaframe.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "  <Item Name='icons' File='icons.bmp' Type='Image' Width='256' Height='192'/>\r\n";
            TreeXml += "  <Item Name='logo' File='logo.bmp' Type='Image' Width='256' Height='192'/>\r\n";
			TreeXml += "</Items>";

			INI =  "<INI>";
			INI += "  <About>";
			INI += "    <Item Name='Title' Type='String' Default='Untitled'/>";
			INI += "    <Item Name='Author' Type='String' Default='Anonymous'/>";
			INI += "    <Item Name='Date' Type='String' Default=''/>";
			INI += "  </About>";
			INI += "  <Color>";
            INI += "    <Item Name='Color00' Type='Color' Default='FFFFFF'/>";
            INI += "    <Item Name='Color01' Type='Color' Default='FFFFFF'/>";
            INI += "    <Item Name='Color02' Type='Color' Default='FFFFFF'/>";
            INI += "    <Item Name='Color03' Type='Color' Default='FFFFFF'/>";
            INI += "    <Item Name='Color04' Type='Color' Default='FFFFFF'/>";
            INI += "    <Item Name='Color05' Type='Color' Default='FFFFFF'/>";
            INI += "    <Item Name='Color06' Type='Color' Default='eb9412'/>";
            INI += "    <Item Name='Color07' Type='Color' Default='c0c0c0'/>";
            INI += "    <Item Name='Color08' Type='Color' Default='FFFFFF'/>";
            INI += "    <Item Name='Color09' Type='Color' Default='FF8000'/>";
            INI += "    <Item Name='Color10' Type='Color' Default='FFFFFF'/>";
            INI += "    <Item Name='Color11' Type='Color' Default='FFFFFF'/>";
            INI += "    <Item Name='Color12' Type='Color' Default='FFFFFF'/>";
			INI += "  </Color>";
			INI += "</INI>";
		}
		#endregion

		#region Initialize
		public override void Initialize()
		{
			Settings.Name = "R4";
			Settings.SkinType = 1;
			Settings.CanExtract = false;
			Settings.CanExtractRaw = false;
			// The filter is built from Name, so the value is "R4 INI|theme.ini", and renaming the
			// skin changes this text too.
			Settings.Filter = Settings.Name + " INI|theme.ini";
			SetTreeNodes(TreeXml);
			// The schema is registered under the same theme.ini name that the tree item and the
			// filter use.
			RegisterINI("theme.ini", INI);
			CreateFileList();
		}
		#endregion

	}

}
