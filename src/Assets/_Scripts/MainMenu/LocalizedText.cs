using DralaNia.DravaVan;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._Scripts.MainMenu
{
    /// <summary>
    /// Shows its key on the object's Text: a %NAME% key shows that variable's value, any other key as it is.
    /// </summary>
    public class LocalizedText : MonoBehaviour
    {
        [SerializeField] private string textKey = "";

        public string TextKey
        {
            get { return textKey; }
            set
            {
                textKey = value;
                Show();
            }
        }

        // Keeps variable texts such as %MONEY% up to date.
        void Update()
        {
            Show();
        }

        private void Show()
        {
            if (textKey.Length > 1 && textKey.StartsWith("%") && textKey.EndsWith("%"))
            {
                GetComponent<Text>().text = Variables.Instance.GetInt(textKey).ToString();
            }
            else
            {
                GetComponent<Text>().text = textKey;
            }
        }
    }
}
