using System.Collections.Generic;
using System.Linq;

namespace Medium
{
    /// <summary>
    /// The commands that carry out one key, each waiting for the previous one's success.
    /// </summary>
    public class Sequence
    {
        private string key;
        private List<string> commands;
        private bool fetched;

        /// <summary>
        /// The step whose start commits the sequence, -1 for none.
        /// </summary>
        public int primary { get; private set; }

        public Sequence(string key, IEnumerable<string> commands, int primary)
        {
            this.key = key;
            this.commands = commands.ToList();
            this.primary = primary;
        }

        /// <summary>
        /// A fresh copy that starts again from the first step.
        /// </summary>
        public Sequence(Sequence other) : this(other.key, other.commands, other.primary) { }

        /// <summary>
        /// All steps on the first call, null after.
        /// </summary>
        public List<UnityAction> Next()
        {
            if (fetched)
                return null;
            fetched = true;
            return commands.Select(z => new UnityAction(z, false)).ToList();
        }

        public override string ToString()
        {
            return key;
        }
    }
}
