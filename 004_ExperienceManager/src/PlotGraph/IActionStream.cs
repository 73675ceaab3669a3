/*
 * Declares one method that maps an integer position to an array of strings.
 */
using System.Linq;

namespace PlotGraph
{
	internal interface IActionStream
	{
		string[] Get(int from);
	}
}
