namespace AnalyticsPack
{
    /// <summary>
    /// The report that each Events class gives of its parameters.
    /// </summary>
    public interface IEngineParams
    {
        System.Collections.Generic.Dictionary<string, string> GetAllParams();
    }
}
