using Renlavex.Api;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Renlavex.Actions
{
    /// <summary>
    /// Joins the experience manager's channel, the action parser and the running actions. It sits
    /// on the "ActionManager" GameObject, which lasts across scene loads.
    /// </summary>
    public class ActionManager : MonoBehaviour
    {
        static Communication channel;
        static List<Action> running = new List<Action>();
        /// <summary>
        /// Kept so that a "stop" line can still revert them.
        /// </summary>
        static List<Action> succeeded = new List<Action>();
        ActionParser parser = new ActionParser();

        /// <summary>
        /// Opens the channel named in the configuration and registers every action the parser can
        /// build.
        /// </summary>
        void Start()
        {
            DontDestroyOnLoad(gameObject);
            Configuration.Read();
            // For every in-process mode the arguments name the file it reads.
            string file = Configuration.ExperienceManagerArguments;
            switch (Configuration.ExperienceManagerMode)
            {
                case "external":
                    channel = new ExternalCommunication(Configuration.ExperienceManagerExecutable, file, Log.Id);
                    break;
                case "builtin":
                    channel = new ConsoleExperienceManager.BuiltInCommunication();
                    break;
                case "replay":
                    channel = new Replay(file);
                    break;
                case "test":
                    channel = new Api.Test(file);
                    break;
                case "random":
                    channel = new Api.TestExperienceManager.Main(file);
                    break;
            }
            foreach (Type type in typeof(Action).Assembly.GetTypes())
                if (type.IsSubclassOf(typeof(Action)) && !type.IsAbstract
                    && (type.GetConstructor(new[] { typeof(string[]) }) != null || type.GetConstructor(Type.EmptyTypes) != null))
                    parser.Register(type);
            Messenger.Listen += (message, send, log) =>
            {
                if (send) channel.Write(message);
                if (log) Log.WriteLine(message);
            };
            Log.WriteStartGame();
        }

        /// <summary>
        /// Takes every waiting line, then updates the running actions and answers those that ended.
        /// </summary>
        void Update()
        {
            string line;
            while ((line = channel.Read()) != null)
            {
                InGameConsole.WriteLine(line);
                // "start Game" and a blank "start " name no action and are only shown.
                if (line.StartsWith("start ") && line.Contains("("))
                    StartAction(line);
                else if (line.StartsWith("stop "))
                    StopAction(line.Substring("stop ".Length));
            }
            foreach (Action action in running.ToList())
            {
                action.Update();
                Ended(action);
            }
        }

        void OnApplicationQuit()
        {
            channel.Close();
        }

        /// <summary>
        /// Stops every running action; they are answered as failed in the next Update.
        /// </summary>
        public static void Stop()
        {
            // A copy, since an action stopped here may change the list.
            foreach (Action action in running.ToList())
                if (action.Status == Status.Running)
                    action.Stop();
        }

        /// <summary>
        /// Sends a line to the experience manager.
        /// </summary>
        public static void WriteLine(string line)
        {
            channel.Write(line);
        }

        void StartAction(string line)
        {
            string command = line.Substring("start ".Length);
            Action action = null;
            string error = "no action of that name takes these arguments";
            try
            {
                action = parser.Parse(line);
                if (action != null)
                    action.Start();
            }
            catch (Exception e)
            {
                // A constructor's exception comes wrapped by the parser's reflection.
                error = (e.InnerException ?? e).Message;
                action = null;
            }
            if (action == null)
            {
                InGameConsole.WriteError($"Error in Action {command}: {error}");
                Answer("failed " + command);
                return;
            }
            Answer("started " + action);
            running.Add(action);
            Ended(action);
        }

        /// <summary>
        /// Stops a running or succeeded action with that text; Action.Stop reverts a succeeded one.
        /// </summary>
        void StopAction(string text)
        {
            Action action = running.Concat(succeeded).LastOrDefault(z => z.ToString() == text);
            if (action != null)
            {
                action.Stop();
                running.Remove(action);
                succeeded.Remove(action);
                Answer("failed " + action);
            }
        }

        /// <summary>
        /// Answers an action that has succeeded or failed and takes it off the running list.
        /// </summary>
        void Ended(Action action)
        {
            if (action.Status == Status.Running)
                return;
            running.Remove(action);
            if (action.Status == Status.Succeeded)
            {
                succeeded.Add(action);
                Answer("succeeded " + action);
            }
            else
                Answer("failed " + action);
        }

        /// <summary>
        /// Shows the answer, sends it to the experience manager and logs it.
        /// </summary>
        void Answer(string message)
        {
            InGameConsole.WriteLine(message);
            Messenger.Upload(message, true, true);
        }
    }
}
