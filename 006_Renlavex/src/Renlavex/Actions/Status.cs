namespace Renlavex.Actions
{
    /// <summary>
    /// Ready comes first, so an action starts Ready.
    /// </summary>
    public enum Status
    {
        Ready,
        Running,
        Succeeded,
        Failed
    }

    /// <summary>
    /// A message for the experience manager (send) and for the gameplay log (log).
    /// </summary>
    public delegate void Send(string message, bool send, bool log);
}
