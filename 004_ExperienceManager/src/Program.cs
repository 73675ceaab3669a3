/*
 * Runs the experience manager on a worker thread and restarts it on request. Main takes up to five
 * positional arguments overriding the plot graph, action labels, positions, log and id, checks the
 * first two files and starts RunAsync. RunAsync builds or resets the static graph, makes a fresh
 * database and manager, and runs until input ends. Reset, reached from an 'input Reset' line or
 * RunAsync's error path, starts a new worker and aborts the old one, exiting at max_runs.
 * Unhandled exceptions are reported before the process exits.
 */
using System;

namespace ExperienceManager
{
    using Medium;
    using PlotGraph;
    using System.IO;
    using System.Threading;

    class Program
    {
        /// <summary>
        /// Counts resets: from 0, the tenth call to Reset reaches max_runs and exits with code 1,
        /// so nine restarts succeed.
        /// </summary>
        private static int runs = 0;
        const int max_runs = 10;

        private static string plotpath = @"G:\RenlavexPlotgraphs\random\random_temporal.csv";
        private static string mappath = @"G:\RenlavexPlotgraphs\random\random_actions.txt";
        private static string pospath = @"G:\RenlavexPlotgraphs\random\random_positions.csv";
        private static string log = "log";
        private static string id = "0";
        private static Graph graph;
        private static Thread thread;



        static void Main(string[] args)
        {
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionTrapper;
            // Arguments are positional; two arguments override only plotpath and mappath, keeping
            // the other defaults.
            if (args.Length != 0)
            {
                plotpath = args[0];
            }
            if (args.Length > 1)
            {
                mappath = args[1];
            }
            if (args.Length > 2)
            {
                pospath = args[2];
            }
            if (args.Length > 3)
            {
                log = args[3];
            }
            if (args.Length > 4)
            {
                id = args[4];
            }

            // Only the plot graph and labels files are checked; the positions path is passed on
            // unchecked.
            if (!File.Exists(plotpath))
                Console.WriteLine("Plotgraph file does not exist at " + plotpath);
            else if (!File.Exists(mappath))
                Console.WriteLine("The action labels file does not exist at " + mappath);
            else
            {
                thread = new Thread(RunAsync);
                thread.Start();
            }
            // Without a worker, waits for Enter so the message can be read. A started worker keeps
            // the process alive and is the only reader of standard input.
            if (thread == null)
                Console.ReadLine();
        }

        internal static void Reset()
        {
            // When called from ProcessCore, Reset runs on the worker itself, so old is the calling
            // thread: the new worker starts first, then the abort raises ThreadAbortException,
            // which RunAsync's empty catch absorbs.
            var old = thread;
            if ((++runs) >= max_runs)
            {
                Environment.Exit(1);
            }
            else
            {
                Console.WriteLine("@resetting");
                thread = new Thread(RunAsync);
                thread.Start();
                old.Abort();
            }
        }



        private static void RunAsync()
        {


            var db = new Database();
            var test = DateTime.Now;
            // The graph is static and built from files only once; later runs reset it with the log
            // and id.
            if (graph == null)
                graph = new Graph(plotpath, mappath, pospath,log,id);
            else
                graph.Reset(log,id);
            // Each run gets a new database and manager, and the manager's constructor clears the
            // static commit slot.
            var flow = new ExperienceManager(graph, db);
            try
            {
                flow.Run("Player");
            }
            catch (ThreadAbortException) { }
            catch (Exception e)
            {
                var message = string.Format("@Exception occured in the experience manager:{0}. #StackTrace:#{1}. InnerException: {2}", e.Message, e.StackTrace, e.InnerException?.ToString());
                File.AppendAllText("errorlog.txt", message);
                Console.WriteLine("start SetNarration('Congratulations! You broke the game! Click X to restart!')");
                Console.WriteLine("start ShowNarration()");
                // Waits for 'input Key Cancel', asks the client to quit, then waits for 'input
                // Reset'. The runs-- offsets Reset's increment so error restarts don't count: runs
                // at 3 drops to 2, and Reset brings it back to 3.
                string line;
                while ((line = Console.ReadLine()) != null && line != "input Key Cancel") ;
                Console.WriteLine("start Quit()");
                while ((line = Console.ReadLine()) != null && line != "input Reset");
                runs--;
                Reset();
            }
        }

        private static void UnhandledExceptionTrapper(object sender, UnhandledExceptionEventArgs e)
        {
            // Plot graph definition errors only print their message; other exceptions are appended
            // to errorlog.txt and shown as narration until a cancel key arrives.
            if(e.ExceptionObject is PlotgraphException)
            {
                Console.WriteLine((e.ExceptionObject as Exception).Message);
            }
            else
            {
                var exception = (Exception)e.ExceptionObject;
                var message = string.Format("@Exception occured in the experience manager:{0}. #StackTrace:#{1}. InnerException: {2}", exception.Message, exception.StackTrace, exception.InnerException?.ToString());
                File.AppendAllText("errorlog.txt", message);
                Console.WriteLine("start SetNarration('Congratulations! You broke the game! Click X to restart!')");
                Console.WriteLine("start ShowNarration()");
                string line;
                while ((line = Console.ReadLine()) != null && line != "input Key Cancel") ;
                Console.WriteLine("start Quit()");
                Console.WriteLine("Press Enter to continue");
            }
            // Waits for Enter before exiting with code 1.
            Console.ReadLine();
            Environment.Exit(1);
            Environment.Exit(1);
        }
    }
}
