// Stand-in for the Android permissions plug-in (the device): nothing is granted at first; a request prints the
// ask and grants each permission, as a person tapping Allow would.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidPermissionCallback
{
    internal Action<string> granted, denied;

    public AndroidPermissionCallback(Action<string> onGrantedCallback, Action<string> onDeniedCallback)
    {
        granted = onGrantedCallback;
        denied = onDeniedCallback;
    }
}

public static class AndroidPermissionsManager
{
    static HashSet<string> grantedPermissions = new HashSet<string>();

    public static bool IsPermissionGranted(string permissionName) { return grantedPermissions.Contains(permissionName); }

    public static void RequestPermission(string[] permissionNames, AndroidPermissionCallback callback)
    {
        foreach (string permission in permissionNames)
        {
            Debug.Log("Permission asked: " + permission);
            grantedPermissions.Add(permission);
            callback.granted(permission);
        }
    }
}
