/*
 * Pairs a type with a title and a fresh Guid, so equality is by identity: even a copy made with
 * the copy constructor differs from its source.
 */
using System;

namespace Library
{
	public class Argument
	{
		private Guid id;

		public Type type
		{
			get;
			private set;
		}

		public string title
		{
			get;
			set;
		}

		public Argument(Type type, string title = "")
		{
			this.type = type;
			this.title = title;
			this.id = Guid.NewGuid();
		}

		public Argument(Argument arg) : this(arg.type, arg.title)
		{}

		public bool Matches(Argument arg)
		{
			// The check is delegated to the given argument's type, with this argument's type
			// passed in.
			return arg.type.Matches(this.type);
		}

		public override bool Equals(object obj)
		{
			if (obj is Argument)
			{
				return this.id == (obj as Argument).id;
			}
			else
			{
				return base.Equals(obj);
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
