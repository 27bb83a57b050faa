using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a scene through the example host, as the program does, on fresh settings.
public abstract class SceneTest {
    protected Host H = new Host();

    static SceneTest() {
        // The process id in the file name keeps concurrent test runs off one file.
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "dogdog-tests-" + Environment.ProcessId + ".txt"));
    }

    protected SceneTest() {
        // Static state outlives each test, so all of it is reset here, and tests run serially.
        PlayerPrefs.DeleteAll();
        PermissionsManager.bDenyAll = false;
        Advertisement.NextResult = null;
        AndroidToast.LastText = null;
        UM_ShareUtility.LastWhere = UM_ShareUtility.LastMessage = null;
        Social.Reports.Clear();
        Application.systemLanguage = SystemLanguage.English;
    }

    // settings are given as key, value pairs, stored as the game stores them
    protected Host Start(string scene, bool android = false, params object[] settings) {
        // Pairs are read by index: an odd count throws IndexOutOfRangeException, and a non-int
        // value throws InvalidCastException.
        for (int i = 0; i < settings.Length; i += 2) SecurityPlayerPrefs.SetInt((string)settings[i], (int)settings[i + 1]);
        H.Load(scene, android);
        PlayerLoop.Frame();
        return H;
    }

    protected string Label(string name) => H.Find(name).GetComponent<UILabel>().text;

    protected bool Active(string name) => H.Find(name).activeInHierarchy;
}
