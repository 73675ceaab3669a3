/// <summary>
/// Default channel: Read returns ConsoleExperienceManager.Console.Dequeue(), Write stores the
/// message in that class's static field, and Close does nothing.
/// </summary>
public abstract class Communication
{
    public Communication(string argument)
    {

    }

    public virtual string Read()
    {
        return ConsoleExperienceManager.Console.Dequeue();
    }

    public virtual void Write(string message)
    {
        ConsoleExperienceManager.Console.message = message;
    }

    public virtual void Close()
    {
    }
}
