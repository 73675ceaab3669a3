/*
 * Runs action sequences as message-driven processors and expands named operators into action call
 * strings. A SequenceProcessor takes actions from a string list or batch by batch from a Sequence,
 * logs a start line for each, and advances as StatusMessages for the current action arrive. At the
 * sequence's primary count it commits, asks ExperienceManager for permission, then continues or
 * completes. Sequencer turns command text into calls by substituting arguments into each
 * Operator's action indices.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Medium;
using PlotGraph;

namespace ExperienceManager
{
	public enum Status
	{
	    input,
	    succeeded,
	    started,
	    failed
	}
	
	/// <summary>
	/// Splits text at the first space: the leading word becomes status and the rest the message
	/// text. The text needs a space, since otherwise Substring(0, -1) throws; an unrecognised word
	/// leaves status at its default, input.
	/// </summary>
	internal class StatusMessage : Message
	{
		public Status status
		{
			get;
			private set;
		}
		public StatusMessage(string msg) : base(msg.Substring(msg.IndexOf(' ') + 1))
		{
			Status s;
			Enum.TryParse(msg.Substring(0, msg.IndexOf(' ')), out s);
			status = s;
		}
	}

	public class SequenceProcessor : Processor
	{
	    public enum ProcessorState
	    {
	        None,
	        Running,
	        Committed,
	        Completed
	    }

		/// <summary>
		/// Count of succeeded actions, compared with sequence.primary to find the commit point.
		/// </summary>
		int current;
	    Sequence sequence;
	    UnityAction current_action;

		Queue<UnityAction> actions;
		internal System.Action<SequenceProcessor> OnCommitted { get; set; }
		internal System.Action<SequenceProcessor> OnCompleted { get; set; }

	    public ProcessorState state { get; private set; }

		/// <summary>
		/// Every action dequeued so far, in start order; Failed walks it backwards.
		/// </summary>
		List<UnityAction> completedActions;
	    bool player;

	    private SequenceProcessor(ProcessCore core, System.Action<SequenceProcessor> committed, System.Action<SequenceProcessor> completed) : base (core)
	    {
	        state = ProcessorState.None;
	        OnCompleted = completed;
	        OnCommitted = committed;
			completedActions = new List<UnityAction>();
	    }

		public SequenceProcessor(ProcessCore core, List<string> list, System.Action<SequenceProcessor> committed, System.Action<SequenceProcessor> completed)
			: this(core, committed, completed)
		{
	        if (list != null) 
	        {
				actions = new Queue<UnityAction>();
				completedActions = new List<UnityAction>();
	            foreach (var l in list)
	            {
	                // A '*' makes dontwait false, so the action waits for its status; without it
	                // dontwait is null and Run starts the next action at once.
	                var a = new UnityAction(l.Replace("*", "").Trim(), false);
	                a.dontwait = l.Contains("*") ? false : (bool?)null;
					actions.Enqueue(a);
				}
				Run();
	        }
		    else Completed();
		}

		protected override void Completed()
		{		
			state = ProcessorState.Completed;
			if (OnCompleted != null)
				OnCompleted(this);
				
	        base.Completed();
		}

		public SequenceProcessor(ProcessCore core, Sequence sequence, System.Action<SequenceProcessor> committed, System.Action<SequenceProcessor> completed, bool player = false)
			: this(core, committed, completed)
		{
	        this.player = player;
	        if (sequence == null)
		        Completed();
		    else
		    {
				current = 0;
				actions = new Queue<UnityAction>();
				this.sequence = sequence;
				Run();
			}
		}

		protected override void Process(Message message)
		{
			// Single quotes are stripped from both sides so 'door' and door match the current
			// action.
			if (message is StatusMessage && message.action.Replace("'", string.Empty).Equals(current_action.action.Replace("'", string.Empty)))
			{
				var m = message as StatusMessage;
				switch(m.status)
				{
					case Status.succeeded:
						current++;      
				        // With primary 2, the second success makes current 2, which tries the
				        // commit and checks permission; a refusal completes instead of running on.
				        // A list-built processor has no sequence, so these checks never match.
				        if (current == sequence?.primary && ExperienceManager.SetCommitted(this))
	                        Console.WriteLine("got committed " + ToString());
				        if (current == sequence?.primary && !ExperienceManager.GetPermission(player, this))
		                 	Completed();
		                else Run();
						break;
					case Status.started:
						if (current == sequence?.primary)
						    Committed();
	                    if (current_action.dontwait != null && (current_action.dontwait.Value))
	                        Run();
						break;
					case Status.failed:
				        // A failure after commit throws instead of unwinding the started actions.
				        if (state == ProcessorState.Committed)
						    throw new Exception("Oops! Action failed after being committed: '" + ToString() + "'");
						Failed();
						break;
				}
			}
		}

        /// <summary>
        /// The state change and OnCommitted callback happen only on the first call.
        /// </summary>
        void Committed()
        {
            if (state != ProcessorState.Committed)
            {
                state = ProcessorState.Committed;
                if (OnCommitted != null)
                    OnCommitted(this);            
            }
        }

		void Run()
		{
			// A drained queue pulls the next batch from the sequence; if none comes back, the run
			// commits and then completes.
			if (actions.Count == 0)
				sequence?.Next()?.ForEach(z => actions.Enqueue(z));
			if (actions.Count > 0)
			{
				current_action = actions.Dequeue();
				completedActions.Add(current_action);

	            if (state == ProcessorState.None)
	                state = ProcessorState.Running;

                string name = string.Format("start {0}", current_action.action);
				Console.WriteLine(name);
		        Logger.WritePlot(name);

		        // Null dontwait starts the next action recursively in the same call, so a chain
		        // ends at the first action that waits or at completion.
		        if (current_action.dontwait == null)
					Run();
			}
			else
			{
			    Committed();
				Completed();
			}
		}
				
		protected override void Failed()
		{
			// Only a running processor unwinds: it is marked Completed without calling
			// OnCompleted, and each started action gets a stop line and a base.Failed call, newest
			// first.
			if (state == ProcessorState.Running)
			{
			    state = ProcessorState.Completed;
				if (completedActions.Count > 0)
				{
				    for (int i = completedActions.Count - 1; i >= 0; i--)
				    {
                        Console.WriteLine("@stopped " + completedActions[i].action);
                        Console.WriteLine (string.Format("stop {0}", completedActions[i].action));
                        base.Failed();
				    }
				}
			}
		}

        public override string ToString()
        {
            return sequence.ToString();
        }
	}

	public class Sequencer
	{
		List<Operator> sequences;
		public Sequencer()
		{
			sequences = new List<Operator>();
		}

		internal void Add(Operator step)
		{
			sequences.Add(step);
		}

	    internal bool? IsPrimaryAction(string step, string action)
	    {
	        return sequences.FirstOrDefault(z => z.name.Equals(step))?.primary == action;
	    }

		internal IEnumerable<string> Fetch(string msg, out int primary)
		{
			// E.g. "give 'red key' bob" yields operator give with arguments 'red key' and bob.
			// Text with no token makes m[0] throw.
			var m = Regex.Matches(msg, "([A-Za-z0-9]+|'[^']*')");
			var params0 = new List<string>();
			for (int i = 1; i < m.Count; i++)
			    params0.Add(m[i].Value);
			return Fetch(m[0].Value, params0, out primary);
		}

		
		/// <summary>
		/// Each action argument is an index into args, and the values are joined with ", ", e.g.
		/// indices [1,0] over ["x","y"] give "name(y, x)". primary is -1 when no operator has that
		/// name.
		/// </summary>
		IEnumerable<string> Fetch(string name, List<string> args, out int primary)
		{
			var op = sequences.FirstOrDefault(z => z.name.Equals(name));
			if (op != null)
			{
                primary = op.primaryIndex;
                // Select is deferred, so an argument index beyond args throws only when the caller
                // enumerates the result.
                return op.actions.Select(action =>
				       string.Format("{0}({1})", action.name,
					               string.Join(", ", action.args.Select(arg => args[arg]))));
			}
		    primary = -1;
            return null;
		}
	}
}
