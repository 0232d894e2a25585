namespace AnalyticsPack
{
    /// <summary>
    /// An event handed to IAnalytics.InvokeEvents; nothing reads a member of it.
    /// </summary>
    public class Ev
    {
    }
}
