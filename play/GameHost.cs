using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Play
{
    /// <summary>
    /// Does what the Unity player does for this game: registers the scenes, starts the app at
    /// Splash, runs the frame loop, and finds the scene's objects and scripts by name.
    /// </summary>
    public static class GameHost
    {
        public static readonly Assembly GameAssembly = typeof(solrezo.DataManager.GameDataManager).Assembly;

        /// <summary>
        /// Starts the app as a fresh process would: engine and game statics reset, saves read from
        /// dataDir (when given), Splash loaded and run until the next scene is open.
        /// </summary>
        public static void Start(string dataDir = null)
        {
            if (dataDir != null)
            {
                Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
            }
            EngineLoop.Reset();
            ResetGameStatics();
            Scenes.Register();
            SceneManager.LoadScene("Splash");
            RunUntil(() => SceneManager.GetActiveScene().name != "Splash", 10f);
            EngineLoop.Advance(1f);
        }

        /// <summary>Runs the frame loop until the condition holds or the time is up.</summary>
        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            for (float t = 0; t < maxSeconds; t += EngineLoop.FrameTime)
            {
                if (done())
                {
                    return true;
                }
                EngineLoop.RunFrame();
            }
            return done();
        }

        /// <summary>
        /// A new process starts with the game's static fields at their defaults, and those of the
        /// store, ad and analytics stand-ins: clear them and run each static constructor again.
        /// </summary>
        private static void ResetGameStatics()
        {
            string[] services = { "AppStore", "GoogleMobileAds", "UnityEngine.Advertisements", "Firebase", "DarkTonic" };
            var types = GameAssembly.GetTypes().Concat(typeof(EngineLoop).Assembly.GetTypes()
                .Where(t => t.Namespace != null && services.Any(n => t.Namespace.StartsWith(n))));
            foreach (Type type in types.Append(typeof(AppsFlyer)))
            {
                if (type.ContainsGenericParameters)
                {
                    continue;
                }
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!field.IsLiteral && !field.IsInitOnly)
                    {
                        field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                    }
                }
                if (type.TypeInitializer != null)
                {
                    // Reflection's Invoke skips a type initializer that has already run; a direct call runs it again.
                    DynamicMethod rerun = new DynamicMethod("cctor", null, Type.EmptyTypes, type.Module, true);
                    ILGenerator il = rerun.GetILGenerator();
                    il.Emit(OpCodes.Call, type.TypeInitializer);
                    il.Emit(OpCodes.Ret);
                    rerun.Invoke(null, null);
                }
            }
        }

        /// <summary>Every live object, roots first, depth first.</summary>
        public static IEnumerable<GameObject> AllObjects(bool activeOnly)
        {
            var stack = new Stack<Transform>(EngineLoop.RootObjects().Select(g => g.transform).Reverse());
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (activeOnly && !t.gameObject.activeInHierarchy)
                {
                    continue;
                }
                yield return t.gameObject;
                for (int i = t.childCount - 1; i >= 0; i--)
                {
                    stack.Push(t.GetChild(i));
                }
            }
        }

        /// <summary>
        /// Finds an object by name, or by a path whose last parts are its parents' names
        /// ("Popup/btnOk"); active objects first.
        /// </summary>
        public static GameObject Find(string path, bool activeOnly = true)
        {
            string[] parts = path.Split('/');
            foreach (bool active in activeOnly ? new[] { true } : new[] { true, false })
            {
                foreach (GameObject go in AllObjects(active))
                {
                    Transform t = go.transform;
                    int i = parts.Length - 1;
                    while (i >= 0 && t != null && t.name == parts[i])
                    {
                        t = t.parent;
                        i--;
                    }
                    if (i < 0)
                    {
                        return go;
                    }
                }
            }
            return null;
        }

        /// <summary>The scene's script of the named type, active ones first.</summary>
        public static MonoBehaviour FindScript(string typeName)
        {
            Type type = GameAssembly.GetTypes().FirstOrDefault(t => t.Name == typeName || t.FullName == typeName);
            if (type == null)
            {
                return null;
            }
            return AllObjects(true).Concat(AllObjects(false))
                .Select(g => g.GetComponent(type) as MonoBehaviour)
                .FirstOrDefault(c => c != null);
        }
    }
}
