using System.Collections.Generic;
using System.Linq;
using Renlavex.Actions;

namespace Renlavex.Test
{
  /// <summary>
  /// Test category offering skin color indices "0" to "9" for both genders; Select passes the
  /// current character and the chosen index to SetSkinColor.
  /// </summary>
  class SkinColorCategory : ElementList
  {
    public void Start()
    {
      name = "Skin";
    }

    public override List<string> maleItems
    {
      get
      {
        string[] r = new string[10];
        for (int i = 0; i < 10; i++)
        {
          // Yields "0" through "9", one string per index.
          r[i] = i.ToString();
        }

        return r.ToList();
      }
    }

    public override void Select(string item)
    {
      new SetSkinColor(new [] {character, item}).Start();
    }
  }
}
