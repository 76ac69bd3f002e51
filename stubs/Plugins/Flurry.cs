// Stand-in for the Flurry analytics plug-in (not its code). There is no analytics server here:
// the session calls print what they were given.
using UnityEngine;

namespace Analytics
{
    public enum LogLevel { All }

    public interface IAnalytics
    {
        void SetLogLevel(LogLevel level);
        void StartSession(string iosApiKey, string androidApiKey);
    }

    // Instance finds the component, or makes an object with it that is kept across scenes.
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (!instance) instance = FindObjectOfType<T>();
                if (!instance)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
                return instance;
            }
        }
    }

    public sealed class Flurry : MonoSingleton<Flurry>, IAnalytics
    {
        public void SetLogLevel(LogLevel level) { Engine.Print("flurry log level " + level); }

        public void StartSession(string iosApiKey, string androidApiKey)
        {
            Engine.Print("flurry session '" + iosApiKey + "' '" + androidApiKey + "'");
        }
    }
}
