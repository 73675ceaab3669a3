/*
 * Test category listing the names of the nested expressions enum in declaration order; Select
 * passes the current character and the chosen name to SetExpression.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Renlavex.Actions;

namespace Renlavex.Test
{
  class ExpressionCategory : ElementList
  {
    public void Start()
    {
      name = "Expressions";
    }

    public override List<string> maleItems
    {
      get
      {
        return Enum.GetNames(typeof(expressions)).ToList();
      }
    }

    public override void Select(string item)
    {
      new SetExpression(new [] {character, item}).Start();
    }

    public enum expressions
    {
      Neutral, Happy, Sad, Surprised, Thoughtful, Suspicious, Scared, Asleep
    }
  }
}
