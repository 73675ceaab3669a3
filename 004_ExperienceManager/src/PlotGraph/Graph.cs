using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExperienceManager;
using Medium;

namespace PlotGraph
{
    /// <summary>
    /// The plot graph: transitions "from,to,action" between numbered states, the action labels by
    /// index and the actions' positions. State 0 is the start.
    /// </summary>
    public class Graph
    {
        private List<string> labels;
        private List<int[]> transitions;
        private Dictionary<int, int> positions;
        private int current;

        public Graph(string plotpath, string mappath, string pospath, string log, string id)
        {
            labels = File.ReadAllLines(mappath).ToList();
            transitions = Read(plotpath, 3);
            // A missing positions file gives every action position 0.
            positions = File.Exists(pospath) ? Read(pospath, 2).ToDictionary(z => z[0], z => z[1]) : new Dictionary<int, int>();
            Reset(log, id);
        }

        /// <summary>
        /// Reads one line of count comma separated numbers per entry; a plot line must also name a
        /// known action.
        /// </summary>
        private List<int[]> Read(string path, int count)
        {
            var lines = File.ReadAllLines(path);
            var result = new List<int[]>();
            for (int i = 0; i < lines.Length; i++)
            {
                var values = lines[i].Split(',').Select(z => { int v; return int.TryParse(z, out v) ? v : (int?)null; }).ToList();
                if (values.Count != count || values.Contains(null) || (count == 3 && (values[2] < 0 || values[2] >= labels.Count)))
                    throw new PlotgraphException(string.Format("{0} line {1}: '{2}'", path, i + 1, lines[i]));
                result.Add(values.Select(z => z.Value).ToArray());
            }
            return result;
        }

        public void Reset(string log, string id)
        {
            current = 0;
            Logger.Open(log, id);
        }

        /// <summary>
        /// The labels of the transitions out of the current state, in file order, each once.
        /// </summary>
        public List<string> Actions()
        {
            return transitions.Where(z => z[0] == current).Select(z => labels[z[2]]).Distinct().ToList();
        }

        public int Current()
        {
            return current;
        }

        /// <summary>
        /// Takes the first transition out of the current state whose label the action selects;
        /// null, and no move, when there is none.
        /// </summary>
        public int? Navigate(string action)
        {
            var transition = transitions.FirstOrDefault(z => z[0] == current && Database.Selects(action, labels[z[2]]));
            if (transition == null)
                return null;
            current = transition[1];
            return current;
        }

        public int GetPriority(string action)
        {
            int position;
            positions.TryGetValue(labels.IndexOf(action), out position);
            return position;
        }
    }
}
