namespace M3_Sakura
{
  /// <summary>
  /// An M3 Sakura skin: the same MoonShell2 .skn package that Moonshell2Skin
  /// reads and writes, with room for the 160 files of Sakura's tree.
  /// </summary>
  public class SakuraSkin : Moonshell2.Moonshell2Skin
  {
    public SakuraSkin()
    {
      Items = new SkinItem[160];
    }

    /// <summary>
    /// True when the item whose Filename is Name holds data.
    /// </summary>
    public bool IsValid(string Name)
    {
      for (int i = 0; i < Items.Length; i++)
      {
        // Only the first item whose Filename matches decides the result; a name that matches no
        // item gives false.
        if (Items[i].Filename == Name) return (Items[i].Data != null);
      }
      return false;
    }
  }
}
