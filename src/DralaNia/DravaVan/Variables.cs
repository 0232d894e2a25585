/*
 * Keeps named values as floats in memory, with PlayerPrefs behind them for saved ones. GetInt
 * loads a name from PlayerPrefs only when memory lacks it, SetVariable changes memory only, and
 * SaveVariable writes to both.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DralaNia.DravaVan
{
    /// <summary>
    /// Game variables such as %MONEY%, kept in memory; saved ones are stored as floats in PlayerPrefs
    /// under the name without its % marks (%MONEY% as MONEY).
    /// </summary>
    public class Variables : MonoBehaviour
    {
        private static Variables _instance;
        private Dictionary<string, float> values = new Dictionary<string, float>();

        public static Variables Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<Variables>();
                }

                return _instance;
            }
        }

        public void LoadVariable(string name)
        {
            // With no PlayerPrefs key the name stays unset, so GetInt tries PlayerPrefs again on
            // each call.
            if (PlayerPrefs.HasKey(name.Trim('%')))
            {
                values[name] = PlayerPrefs.GetFloat(name.Trim('%'));
            }
        }

        public bool HasVariable(string name)
        {
            return values.ContainsKey(name);
        }

        public void SetVariable(string name, float value)
        {
            values[name] = value;
        }

        public void SaveVariable(string name, float value)
        {
            values[name] = value;
            PlayerPrefs.SetFloat(name.Trim('%'), value);
        }

        public int GetInt(string name)
        {
            if (!HasVariable(name))
            {
                LoadVariable(name);
            }
            values.TryGetValue(name, out float value);
            // An unknown name gives 0. The cast truncates toward zero, so 2.9 gives 2 and -2.9
            // gives -2.
            return (int)value;
        }
    }
}
