// Stand-in for Firebase Analytics: events are printed, not sent.
namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, double parameterValue) =>
            UnityEngine.Debug.Log("Analytics: " + name + " " + parameterName + "=" + parameterValue);
    }
}
