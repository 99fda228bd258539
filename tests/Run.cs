/*
 * Wraps one headless start of the example for the tests. The constructor sets the static sign-in
 * answer and the prefs folder variable, builds a Session that appends every output line to Log,
 * then starts the given scene. Do runs commands in order, and Print, Saw and Scene read state
 * back. These settings are process-wide, so test parallelization is turned off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One run of the example's start, with its own PlayerPrefs folder unless one is handed on.
public class Run
{
    public readonly List<string> Log = new List<string>();
    public readonly Session Session;
    public readonly string PrefsDir;

    public Run(string scene = null, string prefsDir = null, bool signIn = false)
    {
        GooglePlayGames.PlayGamesPlatform.SignInAnswer = signIn;
        PrefsDir = prefsDir ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid());
        // Set before the Session is built, so a prefsDir taken from an earlier Run makes this run
        // see that run's folder.
        Environment.SetEnvironmentVariable("UNITY_PREFS_DIR", PrefsDir);
        Session = new Session(Log.Add);
        Session.Start(scene);
    }

    public Run Do(params string[] commands)
    {
        foreach (string c in commands) Session.Execute(c);
        return this;
    }

    public string Print(string name) { return Session.Describe(name); }
    public bool Saw(string text) { return Log.Any(l => l.Contains(text)); }
    public string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }
}
