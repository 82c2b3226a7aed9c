/*
 * Helpers that find a child by Transform.Find path and return its component or GameObject, or
 * default or null when the path is missing. addComponent attaches an IScreen subclass to a found
 * child and runs Init, then runs InitValue only when data is non-null, which is the order the
 * screen classes rely on.
 */
using UnityEngine;
using UnityEngine.UI;
using cargame;

namespace cargame
{
    public class UIUtils
    {
        public static T getComponent<T>(GameObject obj, string name)
        {
            Transform temp = obj.transform.Find(name);
            if (temp != null)
            {
                return temp.GetComponent<T>();
            }
            return default(T);
        }

        public static GameObject getGameObject(GameObject obj, string name)
        {
            Transform temp = obj.transform.Find(name);
            if (temp != null)
            {
                return temp.gameObject;
            }
            return null;
        }

        public static T addComponent<T>(GameObject obj, string name, object data = null) where T : IScreen
        {
            GameObject newObj = UIUtils.getGameObject(obj, name);
            T component = newObj.AddComponent<T>();
            component.Init(newObj);
            if (data != null)
            {
                component.InitValue(data);
            }
            return component;
        }
    }
}
