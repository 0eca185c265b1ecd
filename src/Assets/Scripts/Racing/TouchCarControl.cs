/*
 * Turns touch button flags into CarControl calls, one step per controlUpdate. Braking reverses;
 * otherwise the car accelerates. A virtual wheel angle within ±90 moves 3 × sensitivity per call
 * while a side is held and returns toward 0 by 30 × sensitivity when released. The angle is scaled
 * to the car's maxWheelYAngles.
 */
using UnityEngine;

public class TouchCarControl
{
    const float MAX_WHEEL_ANGLE = 90.0f;
    const float WHEEL_SPEED = 3.0f;

    private CarControl carControl;

    public bool bAcc;
    public bool bBrake;
    public bool bWheelLeft;
    public bool bWheelRight;

    // for temporary to normal state notify
    private float curWheelAngle;
    private bool bPrevAcc;
    private bool bPrevBrake;

    private float sensitivity = 1.0f; 

	public TouchCarControl(CarControl carControl)
    {
        this.carControl = carControl;
        
    }

    public float getCurWheelAngle()
    {
        return curWheelAngle;
    }

    public float getCurWheelAngleInPercentage()
    {
        // Example: -45 gives -0.5.
        return curWheelAngle / MAX_WHEEL_ANGLE;
    }

    public void setSensitivity(float sensitivity)
    {
        this.sensitivity = sensitivity;
    }

    /// <summary>
    /// bAcc is overwritten on every call: it is true whenever the brake is not held. On the first
    /// braking call after accelerating, moveBack runs and then the bPrevAcc branch sets the torque
    /// to 0.
    /// </summary>
    public void controlUpdate()
    {
        // break
        if(bBrake)
        {
            bPrevBrake = true;
            carControl.moveBack();
            bAcc = false;
        }

        // acc
        else
        {
            bAcc = true;

            if(bPrevBrake)
            {
                bPrevBrake = false;
                // Leaving the brake zeroes the reverse torque before moveForward adds
                // acceleration.
                carControl.setWheelTorque(0);
            }
        }

        // forward
        if(bAcc)
        {
            bPrevAcc = true;
            carControl.moveForward();

        }
        else if(bPrevAcc)
        {
            bPrevAcc = false;
            carControl.setWheelTorque(0);
        }

        // wheel 
        if(bWheelLeft)
        {
            // A step that would leave the range is skipped: at -88 with sensitivity 1, -91 is out,
            // so the angle stays -88.
            if(curWheelAngle - WHEEL_SPEED * sensitivity >= -MAX_WHEEL_ANGLE)
                curWheelAngle -= (WHEEL_SPEED * sensitivity);

             // Both sides scale maxWheelYAngles, so a negative wheel angle yields a negative
             // steer.
             carControl.steerWheels(curWheelAngle / MAX_WHEEL_ANGLE * carControl.netCarSpecModifier.maxWheelYAngles);
        }
        else if(bWheelRight)
        {
            if(curWheelAngle + WHEEL_SPEED * sensitivity <= MAX_WHEEL_ANGLE)
                curWheelAngle += (WHEEL_SPEED * sensitivity);

            carControl.steerWheels(curWheelAngle / MAX_WHEEL_ANGLE * carControl.netCarSpecModifier.maxWheelYAngles);
        }
        else if(Mathf.Abs(curWheelAngle) > 0.00001)
        {
            // Example: 40 with sensitivity 1 becomes 10, then snaps to 0 on the next call.
            float offset = 30.0f * sensitivity;

            if (curWheelAngle > offset)
                curWheelAngle -= offset;
            else if (curWheelAngle < -offset)
                curWheelAngle += offset;
            else
                curWheelAngle = 0.0f;

            carControl.steerWheels(curWheelAngle / MAX_WHEEL_ANGLE * carControl.netCarSpecModifier.maxWheelYAngles);
        }
    }

    public void reset()
    {
        bAcc = bBrake = bWheelLeft = bWheelRight = bPrevAcc = bPrevBrake= false;
        curWheelAngle = 0;
    }

    
}
