/*
 * Drives one wheel's physics controls, visible body and effects from its WheelCollider.
 * initPhysics assigns the wheel's role from the car body's drive layout and its position, and
 * records the collider's resting local position. Update then runs each frame: it spins the visible
 * body by collider rpm, places it by ground contact or full suspension droop, and sets flame, skid
 * trail and smoke emission from flags set through enableSkid, enableSkidSmoke and enableFlame.
 * Update emits effects only while the collider is grounded. The torque, brake and steer methods
 * write straight to the collider. Until initPhysics runs, _originalPosition is the zero vector and
 * Update places the body relative to it.
 */
using System;
using UnityEngine;

public class Wheel : MonoBehaviour
{
    public WheelType wheelType;

    public WheelPosition wheelPosition; // can override after placing. for custom layouts

    public WheelCollider wc;

    public Transform wheelBodyTransform;
    public Transform pt_skidRenderer;

    public GameObject prefab_skidRenderer;

    public ParticleEmitter skidSmoke;
    public ParticleEmitter flame;

    private TrailRenderer _skidRenderer;

    public bool simulateDummyWheelRotation = true;

    public bool isBraking;

    private float _wheelXAngle;

    private Vector3 _originalPosition;

    private bool _isSkidEnabled;
    private bool _isSkidSmokeEnabled;
    private bool _isFlameEnabled;

    public void initPhysics(Rigidbody carBody)
    {
        DestroyImmediate(gameObject.GetComponent<Rigidbody>());

        CarBody carBodyScript = carBody.GetComponent<CarBody>();
        // A layout or position not matched here leaves wheelType as it was set in the inspector.
        switch (carBodyScript.engineDriveLayout) {
			case EngineDriveLayout.YYPP:
				switch (wheelPosition) {
					case WheelPosition.FL:
					case WheelPosition.FR:
						wheelType = WheelType.YRotatable;
						break;
					case WheelPosition.RL:
					case WheelPosition.RR:
						wheelType = WheelType.PowerProvider;
						break;
				}
				break;
			case EngineDriveLayout.MMPP:
				switch (wheelPosition) {
					case WheelPosition.FL:
					case WheelPosition.FR:
						wheelType = WheelType.YRotatablePowerProvider;
						break;
					case WheelPosition.RL:
					case WheelPosition.RR:
						wheelType = WheelType.PowerProvider;
						break;
				}
				break;
            case EngineDriveLayout.MMXX:
                switch (wheelPosition)
                {
                    case WheelPosition.FL:
                    case WheelPosition.FR:
                        wheelType = WheelType.YRotatablePowerProvider;
                        break;
                    case WheelPosition.RL:
                    case WheelPosition.RR:
                        wheelType = WheelType.OnlyXRotatable;
                        break;
                }
                break;
            }

        // Read from the collider's transform but applied to wheelBodyTransform in Update, so both
        // are assumed to share a parent space.
        _originalPosition = wc.transform.localPosition;
    }

    public void enableSkid(bool f)
    {
        _isSkidEnabled = f;

        // Turning skid on makes a trail at once. Turning it off hands an existing trail to
        // detachSkid, which also clears the smoke and flame flags.
        if (f==true)
        {
            if (!_skidRenderer)
            {
                createSkidmark();
            }
        }
        else {
            if (_skidRenderer)
            {
                detachSkid();
            }
        }
    }

    public void enableSkidSmoke(bool f) {
        _isSkidSmokeEnabled = f;
    }

    public void enableFlame(bool f)
    {
        _isFlameEnabled = f;
    }


    private void createSkidmark() {
        GameObject goSkidmark = Instantiate(prefab_skidRenderer) as GameObject;
        goSkidmark.transform.parent = pt_skidRenderer;
        goSkidmark.transform.rotation = pt_skidRenderer.rotation;
        // Each new trail starts a random 0 to 0.1 units above the anchor point.
        goSkidmark.transform.position = pt_skidRenderer.position
                                        + new Vector3(0, UnityEngine.Random.Range(0.0f, 0.1f), 0);

        _skidRenderer = goSkidmark.GetComponent<TrailRenderer>();
    }

    private void detachSkid() {
        enableSkidSmoke(false);
        enableFlame(false);

        // Unparenting leaves the finished trail in the world while the wheel moves on. Clearing
        // the field makes the next skid build a fresh trail.
        StartCoroutine(_skidRenderer.GetComponent<SkidmarkTrail>().end());
        _skidRenderer.transform.parent = null;
        _skidRenderer = null;
    }

    // Update is called once per frame
    private void Update()
    {
        if (simulateDummyWheelRotation)
            rotateDummyWheelBy(wc.rpm * 6 * Time.deltaTime);

        WheelHit hit = new WheelHit();
        if (wc.GetGroundHit(out hit))
        {
            // Rest height minus the wheel's height above the contact point, plus the radius, never
            // above rest. For example, rest y 0, 0.5 above the hit and radius 0.4 gives -0.1.
            wheelBodyTransform.localPosition = new Vector3(_originalPosition.x,
                                                           Mathf.Clamp(
                                                                       _originalPosition.y - (transform.position.y - hit.point.y) + wc.radius,
                                                                       Mathf.NegativeInfinity, _originalPosition.y),
                                                           _originalPosition.z);
        }
        else
        {
            // With no contact the body hangs a full suspensionDistance below rest.
            wheelBodyTransform.localPosition = -new Vector3(0, wc.suspensionDistance, 0) + _originalPosition;
        }

        //flame logics
        if (wc.isGrounded)
        {
            flame.emit = _isFlameEnabled;
        }
        else
        {
            flame.emit = false;
        }

        //skid logics
        if (_isSkidEnabled && wc.isGrounded)
        {
            if (!_skidRenderer)
            {
                createSkidmark();
            }
            _skidRenderer.enabled = true;


            skidSmoke.emit = _isSkidSmokeEnabled;
        }
        else
        {
            if (_skidRenderer)
            {
                detachSkid();
                skidSmoke.emit = false;
            }
            else
            {
                skidSmoke.emit = false;
            }
        }
    }

    public void enableDummyWheelsRotation(bool f) {
        simulateDummyWheelRotation = f;
    }

    public void rotateDummyWheelBy(float xAngle) {
        _wheelXAngle += xAngle;
        // The angle accumulates without wrapping, and the steer angle is reapplied on every call.
        wheelBodyTransform.localEulerAngles = new Vector3(_wheelXAngle, wc.steerAngle, 0);
    }

    // Wheel control
    public void setTorque(float v)
    {
        wc.motorTorque = v;
    }

    public void applyBrake(float brakeTorque)
    {
        isBraking = true;
        wc.brakeTorque = brakeTorque;
        // Braking cancels drive torque, so drive resumes only after a later setTorque call.
        wc.motorTorque = 0;
    }

    public void releaseBrake()
    {
        isBraking = false;
        wc.brakeTorque = 0;
        // Releasing also zeroes motor torque, so the caller must reapply torque after releasing.
        wc.motorTorque = 0;
    }

    //(only for steering wheels) for steering and dummy wheels
    public void steer(float v)
    {
        wc.steerAngle = v;
    }
}
