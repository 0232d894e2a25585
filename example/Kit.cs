/*
 * Creates the objects the scene builders assemble scenes from, and writes component fields by
 * reflection. Obj makes an object under an optional parent at a local position, and Btn and Txt
 * build on it, so each button or text gets an object of its own. Set starts at the component's
 * runtime type and walks up through its base types until one of them declares the named field,
 * converting simple values when the field's type differs.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    // Helpers for the scene builders: objects, buttons and texts, and fields set as a scene file would set them.
    public static class Kit
    {
        public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
        {
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent);
            }
            // Set after parenting, so x, y and z are relative to the parent, or world coordinates
            // when there is no parent.
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        public static GameObject Obj(string name, Transform parent, bool active)
        {
            var go = Obj(name, parent);
            go.SetActive(active);
            return go;
        }

        public static Button Btn(string name, Transform parent, params UnityAction[] onClick)
        {
            var go = Obj(name, parent);
            go.AddComponent<Image>();
            var button = go.AddComponent<Button>();
            // Listeners are added in the order given, and one onClick.Invoke runs them in that
            // order.
            foreach (var action in onClick)
            {
                button.onClick.AddListener(action);
            }
            return button;
        }

        public static Text Txt(string name, Transform parent, string text = "")
        {
            var label = Obj(name, parent).AddComponent<Text>();
            label.text = text;
            return label;
        }

        // Sets a field, private ones of base classes too, as Unity's serializer does.
        public static void Set(object component, string field, object value)
        {
            for (var type = component.GetType(); type != null; type = type.BaseType)
            {
                // DeclaredOnly makes each level report only its own fields; without the walk, a
                // private field declared on a base class would not be found.
                var f = type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    // An int passed for a float field is converted, e.g. 5 becomes 5f. Enum fields
                    // are left out of the conversion, so an enum field needs a value of that enum.
                    if (value != null && !f.FieldType.IsInstanceOfType(value) && value is IConvertible && !f.FieldType.IsEnum)
                    {
                        value = Convert.ChangeType(value, f.FieldType);
                    }
                    f.SetValue(component, value);
                    return;
                }
            }
            // Reached when no type in the chain declares the field, e.g. after a misspelt name.
            throw new ArgumentException("no field " + field + " on " + component.GetType().Name);
        }
    }
}
