/*
 * Test category offering five fixed hair color names; Select passes the current character and the
 * chosen name to SetHairColor.
 */
using System.Collections.Generic;
using Renlavex.Actions;

namespace Renlavex.Test
{
  class HairColorCategory : ElementList
  {
    public void Start()
    {
      name = "Hair Color";
    }

    public override List<string> maleItems
    {
      get
      {
        return new List<string>(){"Red", "Blonde", "Black", "Brown", "Gray"};
      }
    }

    public override void Select(string item)
    {
      new SetHairColor(new[] {character, item}).Start();
    }
  }
}
