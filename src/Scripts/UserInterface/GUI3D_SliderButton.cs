/*
 * Drives a draggable slider that sets car control sensitivity. A touch maps its hit point to a 0
 * to 1 fraction between two end points along one axis and moves the knob live; the value goes to
 * CarControlSetting only when the touch ends or is cancelled.
 */
using UnityEngine;

public class GUI3D_SliderButton : MonoBehaviour
{
    private const string ACC_KEY = "ACC_KEY";

    public GameObject slider;
    public Vector3 startPt;
    public Vector3 endPt;
    public float defaultValue;
    public float minValue;
    public float maxValue;
    public int axisIndex; // xIndex = 0; yIndex = 1;

    private Vector3 diff;
    private float percentage;
    private float curValue;
   
    void Start() {
        // An existing ACC_KEY preference means a saved sensitivity is read back; otherwise
        // defaultValue is used and saved.
        if (PlayerPrefs.HasKey(ACC_KEY))
        {
            curValue = CarControlSetting.GetControlSensitivity();
        }
        else {
            curValue = defaultValue;
            CarControlSetting.SetControlSensitivity(curValue);
        }

        // startPt and endPt arrive as local positions and become world positions by placing the
        // slider at each in turn.
        slider.transform.localPosition = startPt;
        startPt = slider.transform.position;
        slider.transform.localPosition = endPt;
        endPt = slider.transform.position;

        // e.g. min 0, max 2 and value 0.5 give 0.25, a quarter of the way from start to end.
        percentage = (curValue - minValue) / (maxValue - minValue);
        diff = new Vector3(endPt.x - startPt.x, endPt.y - startPt.y, endPt.z - startPt.z);
        slider.transform.position = new Vector3(startPt.x + diff.x * percentage, startPt.y + diff.y * percentage, startPt.z + diff.z * percentage);
    }

    #region finger methods
	void FingerBegin(FingerTouch fingerTouch)
	{
		changePos(fingerTouch.hitPt);
	}

    void FingerMove(FingerTouch fingerTouch)
    {
        changePos(fingerTouch.hitPt);
    }
	

    void FingerEnd(FingerTouch fingerTouch)
    {
        changePos(fingerTouch.hitPt);
        curValue = minValue + (maxValue - minValue) * percentage;
        CarControlSetting.SetControlSensitivity(curValue);
    }

    void FingerCancel()
    {
        curValue = minValue + (maxValue - minValue) * percentage;
        CarControlSetting.SetControlSensitivity(curValue);
    }
    #endregion

    #region methods

    public void changePos(Vector3 touchPos)
    {
        if (axisIndex == 0) {
            // Clamped to 0 to 1 so the knob cannot leave the track.
            percentage = Mathf.Max(Mathf.Min((touchPos.x - startPt.x) / diff.x, 1.0f), 0.0f);
        }
        else if (axisIndex == 1) {
            percentage = Mathf.Max(Mathf.Min((touchPos.y - startPt.y) / diff.y, 1.0f), 0.0f);
        }

        slider.transform.position = new Vector3(startPt.x + diff.x * percentage, startPt.y + diff.y * percentage, startPt.z + diff.z * percentage);
    }
    #endregion
}
