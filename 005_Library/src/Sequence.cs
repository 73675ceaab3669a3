/*
 * Holds an optional header of any type and an ordered list of UAction steps; the sequence is bound
 * once every step's arguments are bound.
 */
using System.Collections.Generic;
using System.Linq;

namespace Library
{
	public class Sequence<T>
	{
		public T header
		{
			get;
			private set;
		}

		public Sequence(T header)
		{
			this.header = header;
			this.steps = new List<UAction>();
		}

		public List<UAction> steps
		{
			get;
			set;
		}

		public Sequence()
		{
			this.steps = new List<UAction>();
		}

		public void Add(UAction uaction)
		{
			this.steps.Add(uaction);
		}

		public void Remove(UAction uaction)
		{
			this.steps.Remove(uaction);
		}

		public UAction this[int index]
		{
			get
			{
				// An index of -1 returns null instead of throwing; any other index outside the
				// list throws.
				return index == -1 ? null : this.steps[index];
			}
		}

		public UAction this[UAction uaction]
		{
			get
			{
				// UAction does not override Equals, so this finds the same instance, not an
				// equal-looking step.
				return this.steps.FirstOrDefault(z => z.Equals(uaction));
			}
		}

		public bool bound
		{
			get
			{
				// True when every step has all its arguments bound.
				return this.steps.All(z => z.bound);
			}
		}
	}
}
