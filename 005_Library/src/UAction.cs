/*
 * Wraps a micro action for use in a sequence, giving each argument its own binding slot; it is
 * bound once every slot is bound.
 */
using System.Collections.Generic;
using System.Linq;

namespace Library
{
	public class UAction
	{
		public bool primary
		{
			get;
			set;
		}

		public MicroAction action
		{
			get;
			private set;
		}

		public List<BoundArgument> boundArguments
		{
			get;
			private set;
		}

		public UAction(MicroAction action)
		{
			// Rebuilding the action gives it fresh argument copies, and the bindings are made over
			// those copies.
			this.action = new MicroAction(action.name, action.args);
			boundArguments = this.action.args.Select(z => new BoundArgument(z)).ToList();
		}

		public bool bound
		{
			get
			{
				return boundArguments.All(z => z.bound);
			}
		}

		public BoundArgument this[int index]
		{
			get
			{
				// An index of -1 gives null.
				return index == -1 ? null : boundArguments[index];
			}
		}
	}
}
