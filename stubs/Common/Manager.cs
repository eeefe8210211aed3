// Stands in for the studio's framework (Common.*): the managers' registry.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common.Managers
{
    public class Manager
    {
        static Dictionary<Type, object> managers = new Dictionary<Type, object>();
        static GameObject managersObject;

        /// <summary>
        /// One instance per type, made on first use; a component manager lives on the "Managers"
        /// object, kept across scene loads.
        /// </summary>
        public static T Get<T>() where T : class
        {
            object manager;
            if (managers.TryGetValue(typeof(T), out manager) && !(manager is UnityEngine.Object && (UnityEngine.Object)manager == null))
            {
                return (T)manager;
            }
            if (typeof(Component).IsAssignableFrom(typeof(T)))
            {
                if (managersObject == null)
                {
                    managersObject = new GameObject("Managers");
                    UnityEngine.Object.DontDestroyOnLoad(managersObject);
                }
                manager = managersObject.AddComponent(typeof(T));
            }
            else
            {
                manager = Activator.CreateInstance(typeof(T), true);
            }
            managers[typeof(T)] = manager;
            return (T)manager;
        }
    }
}
