// Stand-ins for the vehicle and path assets (Realistic Car Controller, hoMove, the vehicle camera): the members
// the scripts call. No physics is simulated; gears, control type and the reset are kept as the scripts set them.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    /// <summary>The car that woke last.</summary>
    public static RCC_CarControllerV3 Instance;
    /// <summary>-1 neutral (the start), 0 reverse, 1-5 forward.</summary>
    public int currentGear = -1;
    public bool canControl;
    Vector3 startPosition;

    void Awake()
    {
        Instance = this;
        startPosition = transform.position;
    }

    public void GearShiftUp(int gear)
    {
        currentGear = gear;
        Debug.Log(name + " gear " + gear);
    }

    public void my_rest_funcc()
    {
        transform.position = startPosition;
        Debug.Log(name + " reset");
    }
}

public class RCC_Settings
{
    public enum MobileController { TouchScreen, Gyro, SteeringWheel }

    static RCC_Settings instance;
    public static RCC_Settings Instance { get { return instance ?? (instance = new RCC_Settings()); } }
    public bool useAutomaticGear;
    public MobileController mobileController;
}

public static class RCC
{
    public static void SetMobileController(RCC_Settings.MobileController controller)
    {
        RCC_Settings.Instance.mobileController = controller;
        Debug.Log("Mobile controller " + controller);
    }
}

/// <summary>Moves an object along its path while enabled.</summary>
public class hoMove : MonoBehaviour
{
    void OnEnable() { Debug.Log(name + " moving"); }
    public void Pause() { Debug.Log(name + " paused"); }
    public void Resume() { Debug.Log(name + " resumed"); }
}

public class VehicleCamera : MonoBehaviour
{
    public Transform target;
    public Transform[] cameraSwitchView = new Transform[3];
}

public class VehicleControl : MonoBehaviour { }
