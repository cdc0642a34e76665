// Stand-in for BuglyAgent, the Bugly crash-report SDK's entry. There is no report server here: it
// only writes which app id it was given, and reports stay on this machine.
using UnityEngine;

public sealed class BuglyAgent
{
    public static void InitWithAppId(string appId)
    {
        Debug.Log("Bugly: app id " + appId + "; crash reports stay on this machine");
    }

    /// <summary>The engine stand-in already writes out every exception a script throws.</summary>
    public static void EnableExceptionHandler()
    {
    }
}
