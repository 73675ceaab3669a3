using System.Collections.Concurrent;

namespace ConsoleExperienceManager
{
    /// <summary>
    /// The console between the game and an experience manager that runs in the game's process on
    /// a thread of its own (BuiltInCommunication, Replay, Test, TestExperienceManager.Main). It
    /// holds two thread-safe queues: lines for the game and lines for the experience manager.
    /// </summary>
    static class Console
    {
        private static readonly ConcurrentQueue<string> toGame = new ConcurrentQueue<string>();
        private static readonly BlockingCollection<string> toExperienceManager = new BlockingCollection<string>();

        /// <summary>
        /// Setting it queues a line for the experience manager (Communication.Write).
        /// </summary>
        public static string message
        {
            set { toExperienceManager.Add(value); }
        }

        /// <summary>
        /// Queues a line for the game.
        /// </summary>
        public static void WriteLine(string line)
        {
            toGame.Enqueue(line);
        }

        /// <summary>
        /// The game's next line, or null when there is none; never blocks (Communication.Read).
        /// </summary>
        public static string Dequeue()
        {
            return toGame.TryDequeue(out string line) ? line : null;
        }

        /// <summary>
        /// The experience manager's next line, waiting until there is one.
        /// </summary>
        public static string ReadLine()
        {
            return toExperienceManager.Take();
        }
    }

    /// <summary>
    /// Two values kept together.
    /// </summary>
    class Pair<T1, T2>
    {
        public T1 First;
        public T2 Second;
    }
}
