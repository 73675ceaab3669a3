/*
 * A named binding of actions: primary gives the name of the action flagged primary, or null, and
 * primaryIndex its position, or -1. SingleOrDefault throws if two are flagged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Medium;

namespace ExperienceManager
{
    public class Operator
    {
        public string name { get; set; }
        public List<Action> actions { get; set; }

        public string primary
        {
            get
            {
                return actions.SingleOrDefault(z => z.primary)?.name;
            }
        }

        public int primaryIndex
        {
            get
            {
                return actions.FindIndex(z => z.primary);
            }
        }
    }
}
