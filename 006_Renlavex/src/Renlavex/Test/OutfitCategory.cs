using System.Collections.Generic;
using System.Linq;
using Renlavex.Actions;
using UnityEngine;

namespace Renlavex.Test
{
  /// <summary>
  /// Test category whose items are the outfit object names for the current gender merged with
  /// extra_items; Select passes the current character and the chosen name to ChangeClothing.
  /// </summary>
  public class OutfitCategory : ElementList
  {
    public List<GameObject> malePrefabs;
    public List<GameObject> femalePrefabs;
    public List<string> extra_items;

    public override List<string> maleItems
    {
      get
      {
        // Union drops duplicates, so an extra item matching a prefab name appears once.
        return malePrefabs.Select(z => z.name).Union(extra_items).ToList();
      }
    }

    public override List<string> femaleItems
    {
      get
      {
        return femalePrefabs.Select(z => z.name).Union(extra_items).ToList();
      }
    }

    void Start()
    {
      name = "Outfits";
    }

    public override void Select(string item)
    {
      new ChangeClothing(new [] {character, item}).Start();
    }
  }
}
