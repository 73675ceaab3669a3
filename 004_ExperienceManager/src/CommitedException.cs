/*
 * Exceptions for sequences that fail, or are interrupted, after commit; the string overload names
 * the failed action.
 */
using System;

namespace ExperienceManager
{
    public class CommitedException : Exception
    {
        public CommitedException(string action) : base(string.Format("Action '{0}' failed after the sequence was committed", action)) { }
        public CommitedException() : base("Cannot interrupt sequence after it is committed") { }
    }
}
