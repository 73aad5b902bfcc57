// Stand-in for the Android bridge (Unity's AndroidJavaObject and AndroidJavaClass, and the platform plug-in's
// AndroidManager): there is no phone here, so each call is logged and answers a default value (a new object for
// object types).
using UnityEngine;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string name;

        public AndroidJavaObject(string className, params object[] args) { name = className; }

        public T GetStatic<T>(string fieldName) => Answer<T>("GetStatic " + fieldName);

        public T Get<T>(string fieldName) => Answer<T>("Get " + fieldName);

        public T Call<T>(string methodName, params object[] args) => Answer<T>("Call " + methodName + "(" + string.Join(", ", args) + ")");

        T Answer<T>(string call)
        {
            Debug.Log("android: " + name + " " + call);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name + "." + call) : default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

public static class AndroidManager
{
    public static void ApplicationExit()
    {
        Debug.Log("android: ApplicationExit");
        Application.Quit();
    }
}
