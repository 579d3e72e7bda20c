using UnityEngine;

/// <summary>
/// Lazily created singleton that asks for Android storage permissions. It is not a MonoBehaviour,
/// so it needs no scene object.
/// </summary>
public class AndroidPermissionsUsage
{


    private const string WRITE_STORAGE_PERMISSION = "android.permission.WRITE_EXTERNAL_STORAGE";
    private const string READ_STORAGE_PERMISSION = "android.permission.READ_EXTERNAL_STORAGE";

    private static AndroidPermissionsUsage _instance = null;

    /// <summary>
    /// Permissions specification | this is required to check if the permission is granted.
    /// </summary>
    private string[] permissionNames = new string[] { WRITE_STORAGE_PERMISSION, READ_STORAGE_PERMISSION };

    private static System.Action<string> cl;
    private static System.Action<string> cm;

    /// <summary>
    /// Constructor
    /// hides the default
    /// </summary>
    private AndroidPermissionsUsage()
    {
    }

    /// <summary>
    /// access to singleton from anywhere
    /// </summary>
    public static AndroidPermissionsUsage Instance
    {
        get
        {

            if (_instance == null)
            {
                _instance = new AndroidPermissionsUsage();
            }
            return _instance;
        }
    }

    /// <summary>
    /// ask all permissions defined in the permissionNames of this class ,shows the android default permission window
    /// </summary>
    public void InitiatePermissionsUsage()
    {
        // The prompt appears only when write permission is missing. On other platforms
        // CheckPermissions returns true, so nothing is asked.
        if (!CheckPermissions())
        {
            AskForGrantPermissions();
        }
    }

    /// <summary>
    /// Check if the user has granted the write storage permission
    /// </summary>
    /// <returns></returns>
    private bool CheckPermissions()
    {
        //if platform is android
        if (Application.platform == RuntimePlatform.Android)
        {
            // Only write permission is checked, while both read and write are requested.
            if (!AndroidPermissionsManager.IsPermissionGranted(WRITE_STORAGE_PERMISSION))
                return false;
        }

        return true;
    }

    /// <summary>
    /// call the default permission manager and pass the permissions we want to ask consent for
    /// </summary>
    private void AskForGrantPermissions()
    {
        // The result is only logged. Ads start without waiting for the user's answer.
        AndroidPermissionsManager.RequestPermission(permissionNames, new AndroidPermissionCallback(
            (grantedPermission) =>
            {
                Debug.Log("permissions granted");
            }, (deniedPermission) =>
            {
                 Debug.Log("permissions denied");
            })
            );
    }
}
