/*
 * Reads standard input line by line until it ends, wraps each usable line as an InputMessage when
 * its first word is input or as a StatusMessage otherwise, and raises OnNewMessage for every
 * subscribed processor.
 */
using SimpleJSON;
using System;

namespace ExperienceManager
{
    public class ProcessCore
    {
        public delegate void OnReceive(Message message); 
        public event OnReceive OnNewMessage;

        public void Process()
        {
            string s;
            while ((s = Console.ReadLine()) != null)
            {
                if (s.Equals("input Reset")) Program.Reset();
                // Lines without a space are dropped, since the type comes from the first word;
                // 'input go(Home.Door)' becomes an InputMessage.
                if (s.ToLower().Equals("started walking") || s.ToLower().Equals("stopped walking") || s.IndexOf(' ') == -1)
                {
                    continue;
                }

                Message msg;
                switch (s.Substring(0, s.IndexOf(' ')))
                {
                    case ("input"):
                        msg = new InputMessage(s);
                        break;
                    default:
                        msg = new StatusMessage(s);
                        break;
                }

                if (OnNewMessage != null)
                {
                    OnNewMessage(msg);
                }
            }
        }
    }
}
