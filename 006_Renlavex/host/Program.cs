using Renlavex.Actions;
using Renlavex.Api;
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace RenlavexHost
{
    /// <summary>
    /// Plays the part of the Unity player, and no more: it makes what the "Loading" scene holds
    /// for the game to start, runs the frames through the Unity stand-in until the process is
    /// ended, and hands each line typed on standard input to Messenger.Upload, the way the game's
    /// UI sends "input ..." lines.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// About 30 frames a second.
        /// </summary>
        const float frame = 1f / 30;

        static void Main()
        {
            new GameObject("Status").AddComponent<Text>();
            new GameObject("ActionManager").AddComponent<ActionManager>();
            // Lines are read on their own thread and uploaded between frames, on the game's thread.
            var typed = new ConcurrentQueue<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                    typed.Enqueue(line);
            }) { IsBackground = true }.Start();
            Console.CancelKeyPress += (sender, e) => Frames.Quit();
            while (true)
            {
                string line;
                while (typed.TryDequeue(out line))
                    Messenger.Upload(line);
                Frames.Run(frame);
                Thread.Sleep((int)(frame * 1000));
            }
        }
    }
}
