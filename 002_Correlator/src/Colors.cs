/*
 * Hands out a fixed set of 18 brushes in rotation, shared by all callers. Get builds the queue on
 * first use, then dequeues and requeues a brush, so the 19th call returns Green again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Correlator
{
    public static class Colors
    {
        private static Queue<SolidColorBrush> queue;
        public static SolidColorBrush Get()
        {
            if (queue == null) queue = colors;
            SolidColorBrush brush =  queue.Dequeue();
            queue.Enqueue(brush);
            return brush;
        }
        private static Queue<SolidColorBrush> colors { get { return new Queue<SolidColorBrush>(new List<SolidColorBrush>() { Brushes.Green, Brushes.Purple, Brushes.Pink, Brushes.Yellow, Brushes.SkyBlue, Brushes.Magenta, Brushes.Cyan, Brushes.Crimson, Brushes.Aqua, Brushes.SlateGray, Brushes.Violet, Brushes.Orange, Brushes.Brown, Brushes.LightPink, Brushes.LightYellow, Brushes.LightBlue, Brushes.LightSteelBlue, Brushes.LightSeaGreen }); } }

        internal static bool Contains(SolidColorBrush background)
        {
            // colors builds a fresh queue on each access, so this check leaves the rotation
            // untouched.
            return colors.Contains(background);
        }
    }
}
