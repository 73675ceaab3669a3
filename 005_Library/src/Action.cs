/*
 * Base for named actions whose equality and hash rest on the name alone. Each constructor that
 * takes arguments copies every given argument into a new Argument, so the action owns its own
 * list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Library
{
	public abstract class Action
	{
		public string name
		{
			get;
			set;
		}

		public IEnumerable<Argument> args
		{
			get;
			set;
		}

		public Action()
		{ }

		public Action(string name, IEnumerable<Argument> args)
		{
			this.name = name;
			this.args = args.Select(z => new Argument(z)).ToList();
		}

		public Action(string name, IEnumerable<Type> args)
		{
			this.name = name;
			this.args = args.Select(z => new Argument(z, "")).ToList();
		}

		public override bool Equals(object obj)
		{
			// disconnected items don't have arguments and should be never considered equal
			if (obj.ToString().Equals("{DisconnectedItem}"))
				return false;

			// Only the names are compared, so two actions with the same name but different
			// arguments are equal.
			return name.Equals(((Action)obj).name);
		}

		public override int GetHashCode()
		{
			return name.GetHashCode();
		}
	}
}
