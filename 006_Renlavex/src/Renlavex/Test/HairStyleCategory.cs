/*
 * Test category whose items are the names of the assigned hair style objects, a separate list per
 * gender; Select passes the current character and the chosen name to SetHairStyle.
 */
using System.Collections.Generic;
using System.Linq;
using Renlavex.Actions;
using UnityEngine;

namespace Renlavex.Test
{
	public class HairStyleCategory : ElementList
	{
		public List<GameObject> maleStyles;
		public List<GameObject> femaleStyles;

		public void Start()
		{
			name = "Hair Styles";
		}

		public override List<string> maleItems
		{
			get
			{
				return maleStyles.Select(z => z.name).ToList();
			}
		}

		public override List<string> femaleItems
		{
			get
			{
				// Unlike the base default, female items come from their own list, so both lists
				// must be assigned in the inspector.
				return femaleStyles.Select(z => z.name).ToList();
			}
		}

		public override void Select(string item)
		{
			new SetHairStyle(new[] { character, item }).Start();
		}
	}
}
