// Stand-in for Android Native plug-in: runtime permissions (granted unless a test denies) and toasts.
using System;
using System.Collections.Generic;

public enum AN_ManifestPermission { READ_EXTERNAL_STORAGE, WRITE_EXTERNAL_STORAGE }

public enum AN_PermissionState { PERMISSION_GRANTED, PERMISSION_DENIED }

public class AN_GrantPermissionsResult {
    public Dictionary<AN_ManifestPermission, AN_PermissionState> RequestedPermissionsState = new Dictionary<AN_ManifestPermission, AN_PermissionState>();
}

public class PermissionsManager {
    public static PermissionsManager Instance = new PermissionsManager();
    public static event Action<AN_GrantPermissionsResult> ActionPermissionsRequestCompleted;
    public static bool bDenyAll;
    static HashSet<AN_ManifestPermission> Granted = new HashSet<AN_ManifestPermission>();

    /// <summary>
    /// Reflects only earlier requests made to this stub, not the device's real permission state.
    /// </summary>
    public static bool IsPermissionGranted(AN_ManifestPermission p) {
        return Granted.Contains(p);
    }

    // the user answers at once
    public void RequestPermissions(params AN_ManifestPermission[] p) {
        AN_GrantPermissionsResult res = new AN_GrantPermissionsResult();
        foreach(AN_ManifestPermission one in p) {
            if(bDenyAll) Granted.Remove(one);
            else Granted.Add(one);
            res.RequestedPermissionsState[one] = bDenyAll ? AN_PermissionState.PERMISSION_DENIED : AN_PermissionState.PERMISSION_GRANTED;
        }
        if(ActionPermissionsRequestCompleted != null) ActionPermissionsRequestCompleted(res);
    }
}

public static class AndroidToast {
    public static string LastText;

    /// <summary>
    /// Only stores the text: no toast appears and duration is ignored, whereas Android shows the
    /// message on screen.
    /// </summary>
    public static void ShowToastNotification(string text, int duration) {
        LastText = text;
    }
}
