/*
 * Stores the car control mode and steering sensitivity in PlayerPrefs and raises static events
 * when either one is set. The mode is saved as 1 for Touch and 2 for Acc.
 */
using UnityEngine;

public class CarControlSetting: MonoBehaviour {
    public delegate void CarControlModeChanged_EventHandler(CarControlMode to);
    public static event CarControlModeChanged_EventHandler CarControlModeChanged;

    public delegate void CarControlSensitivityChanged_EventHandler(float to);
    public static event CarControlSensitivityChanged_EventHandler CarControlSensitivityChanged;

    public static CarControlMode GetControlMode()
    {
        // A missing key defaults to Touch; any stored value other than 1 reads as Acc.
        return PlayerPrefs.GetInt("ControlID", 1) == 1 ? CarControlMode.Touch : CarControlMode.Acc;
    }

    public static void SetControlMode(CarControlMode ccm)
    {
        PlayerPrefs.SetInt("ControlID", CarControlMode.Touch == ccm ? 1 : 2);

        if(null != CarControlModeChanged)
            CarControlModeChanged(ccm);
    }

    // 敏感度
    public static float GetControlSensitivity() {
        // Returns 0 when the key has never been set.
        return PlayerPrefs.GetFloat("ACC_KEY");
    }

    public static void SetControlSensitivity(float v) {
        PlayerPrefs.SetFloat("ACC_KEY", v);

        if(null != CarControlSensitivityChanged)
            CarControlSensitivityChanged(v);
    }
}
