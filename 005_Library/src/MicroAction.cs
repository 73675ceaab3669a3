/*
 * Concrete Action for micro steps, built from a name with either argument types or arguments.
 */
using System.Collections.Generic;

namespace Library
{
	public class MicroAction : Action
	{
		public MicroAction()
		{ }

		public MicroAction(string name, IEnumerable<Type> args) : base(name, args)
		{ }

		public MicroAction(string name, IEnumerable<Argument> args) : base(name, args)
		{ }
	}
}
