/*
 * Test menu category that lists every Character.Animations name in alphabetical order; selecting
 * one parses it back to the enum and starts an Animate action on the current character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Renlavex.Actions;
using Renlavex.Controls;
using Renlavex.Entities;

namespace Renlavex.Test
{
  class AnimationCategory : ElementList
  {
    public void Start()
    {
      name = "Animations";
    }

    public override List<string> maleItems
    {
      get
      {
        return Enum.GetNames(typeof(Character.Animations)).OrderBy(z => z).ToList();
      }
    }

    public override void Select(string item)
    {
      // Enum.Parse throws if item is not an exact member name, so items must come from maleItems.
      new Animate(character, (Character.Animations) Enum.Parse(typeof(Character.Animations), item),
        CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished).Start();
    }
  }
}
