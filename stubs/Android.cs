// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject, AndroidJavaRunnable).
// There is no device: off Android, as in the engine, no Java object can be made; on Android
// runOnUiThread runs the runnable at once, and other calls answer a stand-in object or the default.
namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            if (Application.platform != RuntimePlatform.Android) throw new System.Exception("JNI: no Java VM on this platform");
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "runOnUiThread") ((AndroidJavaRunnable)args[0])();
        }

        public T Call<T>(string methodName, params object[] args) => Answer<T>();
        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>();
        public T GetStatic<T>(string fieldName) => Answer<T>();

        static T Answer<T>() => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("java.lang.Object") : default;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
