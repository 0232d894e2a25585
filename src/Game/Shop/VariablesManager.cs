using System.Collections.Generic;
using DralaNia.DravaVan;

namespace Game.Shop
{
    public class VariablesManager
    {
        public static readonly VariablesManager Instance = new VariablesManager();

        /// <summary>
        /// Each row goes into the game's Variables, in memory only.
        /// </summary>
        public void SetVariables(List<CustomVariables> rows)
        {
            foreach (var row in rows)
            {
                Variables.Instance.SetVariable(row.name, row.value);
            }
        }
    }
}
