namespace Game.Shop
{
    /// <summary>
    /// A row of the vars sheet.
    /// </summary>
    [System.Serializable]
    public class CustomVariables
    {
        public string name;
        public float value;
    }
}
