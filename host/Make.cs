// Scene-building helpers for the host's builders: plain objects, labels, sprites and buttons.
using System.Reflection;
using UnityEngine;

namespace Host
{
    public static class Make
    {
        public static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            GameObject obj = new GameObject(name);
            if (parent != null)
            {
                obj.transform.SetParent(parent);
            }
            obj.SetActive(active);
            return obj;
        }

        // Creates (or reuses) every object along "a/b/c" below root and returns the last.
        public static GameObject Path(Transform root, string path, bool active = true)
        {
            Transform current = root;
            foreach (string part in path.Split('/'))
            {
                Transform child = current.FindChild(part);
                current = child != null ? child : Obj(part, current, active).transform;
            }
            return current.gameObject;
        }

        public static UILabel Label(string name, Transform parent, string text = "", bool active = true)
        {
            UILabel label = Obj(name, parent, active).AddComponent<UILabel>();
            label.text = text;
            return label;
        }

        public static UISprite Sprite(string name, Transform parent, string spriteName = "", bool active = true)
        {
            UISprite sprite = Obj(name, parent, active).AddComponent<UISprite>();
            sprite.spriteName = spriteName;
            return sprite;
        }

        // A tappable sprite whose click sends function to target, as the game's buttons are wired.
        public static GameObject Button(string name, Transform parent, GameObject target, string function, bool active = true)
        {
            GameObject obj = Sprite(name, parent, name, active).gameObject;
            obj.AddComponent<BoxCollider>();
            UIButtonMessage message = obj.AddComponent<UIButtonMessage>();
            message.target = target;
            message.functionName = function;
            return obj;
        }

        // Sets a serialized field that the inspector would set, whatever its access.
        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
