/*
 * Exception for bad plot graph definitions; Main's handler prints only its message.
 */
using System;

namespace ExperienceManager
{
    public class PlotgraphException : Exception
    {
        public PlotgraphException(string msg) : base("Plotgraph definition problem: " + msg) { }
    }
}
