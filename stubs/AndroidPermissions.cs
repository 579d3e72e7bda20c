// Stand-in for the Android permissions plug-in (the device): nothing is granted at first; a request prints the
// ask and grants each permission, as a person tapping Allow would. Granted names are remembered across starts in
// one file beside PlayerPrefs.txt.
using System;
using System.Collections.Generic;
using System.IO;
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
    static HashSet<string> grantedPermissions;
    internal static string file { get { return Path.Combine(AppContext.BaseDirectory, "Permissions.txt"); } }

    /// <summary>Read from the file at the first check.</summary>
    static HashSet<string> Granted
    {
        get { return grantedPermissions ?? (grantedPermissions = new HashSet<string>(File.Exists(file) ? File.ReadAllLines(file) : new string[0])); }
    }

    public static bool IsPermissionGranted(string permissionName) { return Granted.Contains(permissionName); }

    public static void RequestPermission(string[] permissionNames, AndroidPermissionCallback callback)
    {
        foreach (string permission in permissionNames)
        {
            Debug.Log("Permission asked: " + permission);
            Granted.Add(permission);
            callback.granted(permission);
        }
        File.WriteAllLines(file, Granted);
    }
}
