using System.IO;

namespace PlotGraph
{
    /// <summary>
    /// Writes the plot log, a text file in the working directory named from log and id, e.g.
    /// "log_0.txt".
    /// </summary>
    public static class Logger
    {
        private static string path;

        /// <summary>
        /// Starts an empty plot log for the run.
        /// </summary>
        internal static void Open(string log, string id)
        {
            path = string.Format("{0}_{1}.txt", log, id);
            File.WriteAllText(path, string.Empty);
        }

        public static void WritePlot(string line)
        {
            File.AppendAllText(path, line + "\n");
        }
    }
}
