/*
 * Wraps Google Play Games sign-in and reporting through Unity's Social API, a once-a-day free-gem
 * grant, and Android storage permissions. Instance makes its own GameObject on first use. Free
 * gems add up under the FreeGem preference, and the daily check compares a saved yyyyMMdd integer
 * with today's. Off Android the permission calls ask nothing: the check sets both flags true and
 * the request calls back with null.
 */
using UnityEngine;
using System;

// Google Play Games through Social, free gems and the storage permissions
public class GPManager : MonoBehaviour {
    public static float LastBackBtnClickTime;

    private static GPManager MyInstance;

    public static GPManager Instance {
        get {
            if(MyInstance == null) {
                MyInstance = new GameObject("GPManager").AddComponent<GPManager>();
            }
            return MyInstance;
        }
    }

    public void Init() {
        if(!Social.localUser.authenticated) {
            // Asks only when not yet signed in; the result is only logged.
            Social.localUser.Authenticate(bSuccess => Debug.Log("GPManager login " + bSuccess));
        }
    }

    public void ReportProgress(string AchievementID, double Progress, Action<bool> Callback) {
        Social.ReportProgress(AchievementID, Progress, Callback);
    }

    public void ReportScore(long Score, string BoardID, Action<bool> Callback) {
        Social.ReportScore(Score, BoardID, Callback);
    }

    private static int Today() {
        // Today's local date as a yyyyMMdd integer, so dates compare as plain ints.
        return int.Parse(DateTime.Now.ToString("yyyyMMdd"));
    }

    // true when the saved date (yyyyMMdd) is not today
    public static bool CheckFreeDate(int SavedDate) {
        return SavedDate != Today();
    }

    // once a day per key: the gems given, else -1
    public static int GiveFreeGem(string Key, int Amount) {
        // A key already stamped with today returns -1 and grants nothing; otherwise today is
        // stamped before the gems are added.
        if(!CheckFreeDate(SecurityPlayerPrefs.GetInt(Key, 0))) {
            return -1;
        }
        SecurityPlayerPrefs.SetInt(Key, Today());
        return GiveFreeGem(Amount);
    }

    public static int GiveFreeGem(int Amount) {
        // Adds to the running total and saves at once.
        SecurityPlayerPrefs.SetInt("FreeGem", SecurityPlayerPrefs.GetInt("FreeGem", 0) + Amount);
        SecurityPlayerPrefs.Save();
        return Amount;
    }

    public static void RequestReadWritePermission(Action<AN_GrantPermissionsResult> Callback, string Rationale) {
        if(Application.platform != RuntimePlatform.Android) {
            Callback(null);
            return;
        }

        Action<AN_GrantPermissionsResult> OnResult = null;
        // The handler removes itself before passing the result on, so it answers one completed
        // request and later requests do not reach this callback.
        OnResult = Result => {
            PermissionsManager.ActionPermissionsRequestCompleted -= OnResult;
            Callback(Result);
        };
        PermissionsManager.ActionPermissionsRequestCompleted += OnResult;
        PermissionsManager.Instance.RequestPermissions(AN_ManifestPermission.READ_EXTERNAL_STORAGE, AN_ManifestPermission.WRITE_EXTERNAL_STORAGE);
    }

    public static void CheckReadWritePermission(ref bool bRead, ref bool bWrite) {
        bool bAndroid = Application.platform == RuntimePlatform.Android;
        // Off Android both flags are true without asking.
        bRead = !bAndroid || PermissionsManager.IsPermissionGranted(AN_ManifestPermission.READ_EXTERNAL_STORAGE);
        bWrite = !bAndroid || PermissionsManager.IsPermissionGranted(AN_ManifestPermission.WRITE_EXTERNAL_STORAGE);
    }
}
