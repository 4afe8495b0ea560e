// Part of the plain stand-in for the Unity engine.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        internal static ScriptableObject CreateInstance(Type type)
        {
            var instance = (ScriptableObject)Activator.CreateInstance(type, true);
            Cloner.Fill(instance, type, typeof(ScriptableObject), 0);
            instance.InvokeMessage("Awake");
            instance.InvokeMessage("OnEnable");
            return instance;
        }
    }
}
