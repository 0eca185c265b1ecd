/*
 * Drives a physics car built from child components: initPhysics collects the CarBody rigidbody,
 * the Wheel components, the CarSpecModifier parts, the Pipe and the CarAudioController, then sums
 * the modifiers into netCarSpecModifier and applies mass and drag. Each LateUpdate turns
 * horizontal input into a clamped steering angle, retunes sideways friction and turns the wheels.
 * Each FixedUpdate turns vertical input into accumulated wheel torque and braking, then applies
 * anti-roll, downforce and boost timing. Drift mode widens the steering limits, tweens the body
 * yaw and can arm a torque boost that fires on leaving drift. initPhysics must run before the
 * update loops, which read the lookups and the net modifier it fills.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class CarControl : MonoBehaviour {
	/// <summary>
	/// Reassigned by registerCarBody to the CarBody child's Rigidbody; every force, velocity and
	/// shadow call below goes through it.
	/// </summary>
	public Rigidbody carBody;
    public bool initPhysicsAtWake = false;
    public bool initShadowAtWake = false;
    public bool manualControl = true;
    public bool isBraking = false;
    public bool isHandBraking = false;
    /// <summary>
    /// Accumulator: computeNetCarSpecModifier adds every other modifier into it, and drift mode
    /// overwrites its steering limits while active.
    /// </summary>
    public CarSpecModifier netCarSpecModifier;
    /// <summary>
    /// Steering angle in degrees, kept within the net modifier's min/max limits; holdwheelRotation
    /// pushes it to the steerable wheels every LateUpdate.
    /// </summary>
    public float currentWheelYAngle = 0;
    /// <summary>
    /// Torque last sent to the powered wheels; moveForward, moveBack and gearOff change it step by
    /// step rather than setting it outright.
    /// </summary>
    public float currentWheelTorque = 0;
    public bool canSteer = true;
	public float downWardForceCoef = 1;
	public float wheelLimitRotationCoef = 0.1f;
    /// <summary>
    /// Steering limits saved after the modifiers are summed, so that leaving drift can restore them
    /// after the ±_driftMaxYAngle override.
    /// </summary>
    private float _originalWheelMaxRotate = 0;
    private float _originalWheelMinRotate = 0;
	private CarBody _carBody;
    private Pipe _pipe;
	/// <summary>
	/// The same Wheel can be reached both through its type here and through _ownedWheels; braking
	/// and torque iterate by type.
	/// </summary>
	private Dictionary<WheelType, List<Wheel>> _wheels = new Dictionary<WheelType, List<Wheel>>();
	/// <summary>
	/// Lookups by FL, FR, RL and RR throughout this class expect each of those four positions to be
	/// registered, or the dictionary throws.
	/// </summary>
	private Dictionary<WheelPosition, WheelCollider> _wheelsByPos = new Dictionary<WheelPosition, WheelCollider>();
    private List<Wheel> _ownedWheels = new List<Wheel>();
    /// <summary>
    /// boostSpeed is the torque, not a speed, applied while boosting; boostDuration is the seconds
    /// left.
    /// </summary>
    private float boostSpeed, boostDuration;
    private bool isUsingBoost;
    private static string _ShadowResourcesPath = "prefab/carShadow";
	/// <summary>
	/// Torque restored once the boost timer runs out.
	/// </summary>
	private float _beforeBoostTorque;

	// Drifting related
	private CarDriftState _carDriftState;
    /// <summary>
    /// Drift time only accumulates while the steering angle is beyond ±5 degrees.
    /// </summary>
    private float _driftToTurboAngle = 5;
    private float _driftMaxYAngle = 70;
    /// <summary>
    /// iTween arguments built once in Start; "from" and "to" are rewritten at each drift start.
    /// </summary>
    private Hashtable _driftHash;
	/// <summary>
	/// Seconds of accumulated drift time needed before the turbo is armed.
	/// </summary>
	private float _driftToTurboInterval = 1f;
	private float _carDriftTime;
	/// <summary>
	/// Counter-steer added by onDriftAngleUpdate on top of player steering; reset to 0 when drift
	/// ends.
	/// </summary>
	private float _extraSteerAngle = 0;
	private float _startDriftAngle;
	private bool _canUseDriftTurbo;

	public float sidewayFrictionCoef = 10;
	/// <summary>
	/// With minFrictionYAngle, scales how much front grip drops with wheel rpm and steering angle
	/// in updateFriction.
	/// </summary>
	private float _minFrictionRPMs = 1200;

	public float minFrictionYAngle = 15;
	/// <summary>
	/// Used as fixed front grip in drift and as the lower bound for front grip in normal steering.
	/// </summary>
	private float _driftSideFrictionExt = 100;
	private float _driftSideFrictionAsy = 75;
	/// <summary>
	/// Normal-steer extremum below this turns skids on; below _skidSmokeFriction the rear wheels
	/// also smoke.
	/// </summary>
	private float _skidYFrictionExt = 1000;
	private float _skidSmokeFriction = 500;

	//car audio controler
	public CarAudioController carAudioController;

    /// <summary>
    /// Front-left sideways friction as authored, captured by registerWheels; normal steering scales
    /// down from these values.
    /// </summary>
    public float swfExtOrg;
    public float swfAsyOrg;

    /// <summary>
    /// Start calls initPhysics before addShadow, so when both flags are set the shadow is parented
    /// to the rigidbody that registerCarBody just found.
    /// </summary>
    void Start() {
		_driftHash = iTween.Hash(
			"time", 0.5f,
			"onupdatetarget", gameObject,
			"onupdate", "onDriftAngleUpdate"
		);
		if (initPhysicsAtWake) {
            initPhysics();
        }
        if (initShadowAtWake) {
            addShadow();
        }
    }

    /// <summary>
    /// Does nothing while carBody is unset; otherwise it loads the shadow prefab and places it at
    /// the body's local origin.
    /// </summary>
    public void addShadow() {
        if (carBody) {
            Transform shadow = (Instantiate(Resources.Load(_ShadowResourcesPath)) as GameObject).transform;
            shadow.parent = carBody.transform;
            shadow.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Order matters: the body is found before the wheels, which receive its rigidbody, and the
    /// modifiers are summed before their mass and drag are applied.
    /// </summary>
    public void initPhysics() {
        registerCarBody();
        registerWheels();
        registerCarAssets();
		registerCrashAudio();
        computeNetCarSpecModifier();
        applyNetCarSpecPhysicalValues();
        limitProperties();
	}

    /// <summary>
    /// Adds each field of every other CarSpecModifier among the children into netCarSpecModifier in
    /// place, so each call adds them again. Example: a net maxWheelTorque of 100 and one part with
    /// 20 gives 120.
    /// </summary>
    public void computeNetCarSpecModifier() {
        Component[] specs = GetComponentsInChildren<CarSpecModifier>();
        foreach (CarSpecModifier spec in specs) {
            if(spec != netCarSpecModifier) {
                netCarSpecModifier.wheelTorqueAcc += spec.wheelTorqueAcc;
                netCarSpecModifier.maxWheelTorque += spec.maxWheelTorque;
                netCarSpecModifier.minWheelTorque += spec.minWheelTorque;
                netCarSpecModifier.maxWheelYAngles += spec.maxWheelYAngles;
                netCarSpecModifier.minWheelYAngles += spec.minWheelYAngles;
                netCarSpecModifier.brakeTorque += spec.brakeTorque;
                netCarSpecModifier.mass += spec.mass;
                netCarSpecModifier.drag += spec.drag;
                netCarSpecModifier.angularDrag += spec.angularDrag;
                netCarSpecModifier.power += spec.power;
                netCarSpecModifier.appearance += spec.appearance;
                netCarSpecModifier.creativity += spec.creativity;
            }
        }
        // Captured after summing, so these are the part-adjusted limits that leaving drift
        // restores.
        _originalWheelMaxRotate = netCarSpecModifier.maxWheelYAngles;
        _originalWheelMinRotate = netCarSpecModifier.minWheelYAngles;
        carAudioController = gameObject.GetComponentInChildren<CarAudioController>();
        // The audio controller's init runs as a coroutine, so it may still be in progress when
        // this method returns.
        StartCoroutine(carAudioController.init());
    }

    /// <summary>
    /// Mass is always added, but a drag change is skipped when the result would be negative.
    /// Example: drag 0.1 plus a modifier of -0.3 gives -0.2, so the drag stays 0.1.
    /// </summary>
    public void applyNetCarSpecPhysicalValues() {
        carBody.mass += netCarSpecModifier.mass;
        float _newDrag = carBody.drag + netCarSpecModifier.drag;
        if(_newDrag >= 0) {
            carBody.drag = _newDrag;
        }
        _newDrag = carBody.angularDrag + netCarSpecModifier.angularDrag;
        if(_newDrag >= 0) {
            carBody.angularDrag = _newDrag;
        }
		// Expects a MassControl on the body; the center of mass is set after the mass change.
		carBody.GetComponent<MassControl>().initPhysics();
    }

    /// <summary>
    /// A second wheel at the same position replaces the first in _wheelsByPos but is still kept in
    /// _wheels and _ownedWheels.
    /// </summary>
    public void registerWheels() {
        Component[] wheels = GetComponentsInChildren<Wheel>();
        foreach (Wheel wheel in wheels) {
            wheel.initPhysics(carBody);
            if(!_wheels.ContainsKey(wheel.wheelType)) {
                _wheels[wheel.wheelType] = new List<Wheel>();
            }
            _wheels[wheel.wheelType].Add(wheel);
            _wheelsByPos[wheel.wheelPosition] = wheel.GetComponentInChildren<WheelCollider>();
            _ownedWheels.Add(wheel);
        }

        // Needs a front-left wheel; its friction becomes the baseline for all four wheels in
        // updateFriction.
        swfExtOrg = _wheelsByPos[WheelPosition.FL].sidewaysFriction.extremumValue;
        swfAsyOrg = _wheelsByPos[WheelPosition.FL].sidewaysFriction.asymptoteValue;
    }

    public void registerCarBody() {
        _carBody = GetComponentInChildren<CarBody>();
        _carBody.initPhysics();
        _carBody.registerRearPoint();
        carBody = _carBody.GetComponent<Rigidbody>();
    }

    public CarBody getCarBody() {
        return _carBody;
    }

    /// <summary>
    /// Adds a new CollisionEffect on every call.
    /// </summary>
    public void registerCrashAudio()
    {
        _carBody.gameObject.AddComponent<CollisionEffect>();
    }

    public void registerCarAssets() {
		_pipe = GetComponentInChildren<Pipe>();
	}

    // stablize wheel angle
    public void limitProperties() {
        currentWheelYAngle = Mathf.Clamp(currentWheelYAngle, netCarSpecModifier.minWheelYAngles, netCarSpecModifier.maxWheelYAngles);
    }

    /// <summary>
    /// Adds the drift counter-steer to v and clamps the sum, but friction is computed from the raw
    /// v. The wheel colliders only turn later, in holdwheelRotation.
    /// </summary>
    public void steerWheels(float v) {
        if (canSteer) {
            currentWheelYAngle = Mathf.Clamp(v + _extraSteerAngle, netCarSpecModifier.minWheelYAngles, netCarSpecModifier.maxWheelYAngles);
            updateFriction(v);
        }
    }

	/// <summary>
	/// Chooses sideways friction (extremum and asymptote) for the front pair and the rear pair, and
	/// drives the skid and smoke effects from the front value.
	/// </summary>
	public void updateFriction(float v) {
        float FL_SE;
        float FL_SA;
        float RX_SE;
        float RX_SA;

        // Drift
		if(_carDriftState == CarDriftState.Drift)
        {
            // Drift uses fixed grip with the rear reduced further: 100/75 at the front and about
            // 66.7/50 at the rear.
            FL_SE = _driftSideFrictionExt;
            FL_SA = _driftSideFrictionAsy;
            RX_SE = FL_SE / 1.5f;
            RX_SA = FL_SA / 1.5f;
        }
        // Normal steer
        else
        {
            // Grip falls with rpm times steering, with at most a 70% cut. Example: rpm 600 and v
            // 15 give 0.5 × 1 = 0.5, so the coefficient is 0.5 and the extremum is half of
            // swfExtOrg.
            float _coef = 1 - Mathf.Clamp(_wheelsByPos[WheelPosition.FL].rpm / _minFrictionRPMs * (Mathf.Abs(v) / minFrictionYAngle), 0, 0.7f);
            FL_SE = (swfExtOrg * _coef);
            FL_SA = FL_SE * 0.5f;

            // Floors normal grip at the drift values, so steering never drops front grip below
            // drift level.
            if(FL_SE < _driftSideFrictionExt)
            {
                FL_SE = _driftSideFrictionExt;
            }

            if(FL_SA < _driftSideFrictionAsy)
            {
                FL_SA = _driftSideFrictionAsy;
            }

            RX_SE = FL_SE / 1.2f;
            RX_SA = FL_SA / 1.2f;

            // While braking, applyBrake and releaseBrake own the skid state instead.
            if(!isBraking)
            {
                enableSkids(FL_SE < _skidYFrictionExt);
            }
        }

		// In drift the front extremum is 100, which is below 500, so the rear wheels always smoke
		// while drifting.
		enableSkidSmoke(FL_SE < _skidSmokeFriction);

		foreach(KeyValuePair<WheelPosition, WheelCollider> _wheel in _wheelsByPos) {
            WheelFrictionCurve _sw = _wheel.Value.sidewaysFriction;
			// Compares collider instances to pick the front pair; every other registered collider
			// gets the rear values.
			if(_wheel.Value == _wheelsByPos[WheelPosition.FL] || _wheel.Value == _wheelsByPos[WheelPosition.FR]) {
                _sw.extremumValue = FL_SE;
                _sw.asymptoteValue = FL_SA;
            } else {
                _sw.extremumValue = RX_SE;
                _sw.asymptoteValue = RX_SA;
            }
            // WheelFrictionCurve is a struct, so the edited copy has to be assigned back for it to
            // take effect.
            _wheel.Value.sidewaysFriction = _sw;
        }

	}

    /// <summary>
    /// After more than _driftToTurboInterval seconds of drift time, lights the rear flames and arms
    /// the turbo, which changeDriftState fires when drift ends.
    /// </summary>
    private void checkDriftToTurbo() {
        if(_carDriftState == CarDriftState.Drift) {
            if(_carDriftTime > _driftToTurboInterval) { 
                enableWheelFlame(true);
				_canUseDriftTurbo = true;
            }
        }
    }

    /// <summary>
    /// Types that steer get currentWheelYAngle; powered-only and X-only wheels are held at 0.
    /// Nothing happens while canSteer is false.
    /// </summary>
    private void holdwheelRotation() {
        if(canSteer) {
            int _idx;
            if(_wheels.ContainsKey(WheelType.YRotatable)) {
                for(_idx = 0; _idx < _wheels[WheelType.YRotatable].Count; _idx++) {
                    _wheels[WheelType.YRotatable][_idx].steer(currentWheelYAngle);
                }
            }
            if(_wheels.ContainsKey(WheelType.YRotatablePowerProvider)) {
                for(_idx = 0; _idx < _wheels[WheelType.YRotatablePowerProvider].Count; _idx++) {
                    _wheels[WheelType.YRotatablePowerProvider][_idx].steer(currentWheelYAngle);
                }
            }
            if(_wheels.ContainsKey(WheelType.PowerProvider)) {
                for(_idx = 0; _idx < _wheels[WheelType.PowerProvider].Count; _idx++) {
                    _wheels[WheelType.PowerProvider][_idx].steer(0);
                }
            }
            if(_wheels.ContainsKey(WheelType.OnlyXRotatable)) {
                for(_idx = 0; _idx < _wheels[WheelType.OnlyXRotatable].Count; _idx++) {
                    _wheels[WheelType.OnlyXRotatable][_idx].steer(0);
                }
            }
        }
    }

	/// <summary>
	/// Relative change, clamped by setWheelTorque to the net torque limits.
	/// </summary>
	public void applyTorqueToWheels(float byAmount) {
		setWheelTorque(currentWheelTorque + byAmount);
	}

    /// <summary>
    /// Sends the torque to both powered wheel types with no clamping; the boost uses this path so
    /// it can exceed maxWheelTorque.
    /// </summary>
    private void setWheelTorqueIgnoreMaxWheelTorque(float v) {
        currentWheelTorque = v;
        if(_wheels.ContainsKey(WheelType.PowerProvider)) {
            for(int _idx = 0; _idx < _wheels[WheelType.PowerProvider].Count; _idx++) {
                _wheels[WheelType.PowerProvider][_idx].setTorque(currentWheelTorque);
            }
        }
        if(_wheels.ContainsKey(WheelType.YRotatablePowerProvider)) {
            for(int _idx = 0; _idx < _wheels[WheelType.YRotatablePowerProvider].Count; _idx++) {
                _wheels[WheelType.YRotatablePowerProvider][_idx].setTorque(currentWheelTorque);
            }
        }
    }

    public void setWheelTorque(float v) {
        // Example: limits -50..200 with a request of 230 store and send 200.
        currentWheelTorque	= Mathf.Clamp(v, netCarSpecModifier.minWheelTorque, netCarSpecModifier.maxWheelTorque);
        setWheelTorqueIgnoreMaxWheelTorque(currentWheelTorque);
    }

	/// <summary>
	/// Rolling backward (negative rpm) brakes instead of pushing against the motion. Torque then
	/// climbs by wheelTorqueAcc, and the brake is released once it crosses from negative to
	/// non-negative: from -50 with an acc of 30 it goes -20, still braking, then 10, released.
	/// </summary>
	public void moveForward() {
        // boosting, don't change any properties
        if(isUsingBoost) {
            return;
        }
        // user request reverse while still move backward
        if(_wheelsByPos[WheelPosition.FL].rpm < 0) {
            applyBrake();
        }
        // still braking while user want to accelerate, release the brake
        else if(isBraking){
            releaseBrake();
        }
        float prevCurrWheelTorque = currentWheelTorque;
        applyTorqueToWheels(netCarSpecModifier.wheelTorqueAcc);
        
        // if going to deceleration
        if(prevCurrWheelTorque < 0 && currentWheelTorque >= 0) {
            releaseBrake();
        }
	}

	/// <summary>
	/// Mirror of moveForward: rolling forward brakes, and the brake is released when the torque
	/// crosses from positive to zero or below.
	/// </summary>
	public void moveBack() {
        // user request reverse while still move forward
		if(_wheelsByPos[WheelPosition.FL].rpm > 0) {
			applyBrake();
        } 
        // still braking while user want to accelerate, release the brake
        else if(isBraking){
            releaseBrake();
        }
        float prevCurrWheelTorque = currentWheelTorque;
        applyTorqueToWheels(-netCarSpecModifier.wheelTorqueAcc);
        
        // if going to deceleration
        if(prevCurrWheelTorque > 0 && currentWheelTorque <= 0) {
            releaseBrake();
        }
	}

	/// <summary>
	/// Only positive torque decays, by half the acceleration per call; from 10 with an acc of 30 it
	/// drops to -5, then stays there.
	/// </summary>
	public void gearOff() {
		if(currentWheelTorque > 0) {
			applyTorqueToWheels(-netCarSpecModifier.wheelTorqueAcc * 0.5f);
		}
	}

	/// <summary>
	/// Applies brake torque without setting isBraking, so no brake sound or skid marks start.
	/// </summary>
	public void handBrake() {
        isHandBraking = true;
		startBrake();
	}

	/// <summary>
	/// Sound and skids start only on the first braking call above 200 rpm. Volume is (rpm -
	/// 200)/1200 clamped to 0..1, so 800 rpm gives 0.5; skids also need more than 800 rpm. Brake
	/// torque is reapplied on every call.
	/// </summary>
	public void applyBrake() {
		if(!isBraking && _wheelsByPos[WheelPosition.FL].rpm > 200) {
            if (!isCarOffGround())
            {
                AudioController.PlayOneShot(carAudioController.carAudioData.brakeSound, Mathf.Clamp((_wheelsByPos[WheelPosition.FL].rpm - 200) / 1200, 0, 1));
            }
			if(_wheelsByPos[WheelPosition.FL].rpm > 800) {
				enableSkids(true);
			}
		}
		isBraking = true;
		startBrake();
	}

	private void startBrake() {
		foreach(KeyValuePair<WheelType, List<Wheel>> _wheel in _wheels) {
			List<Wheel> _typeWheels = _wheel.Value;
			for(int _idx = 0; _idx < _typeWheels.Count; _idx++) {
				_typeWheels[_idx].applyBrake(netCarSpecModifier.brakeTorque);
			}
		}
	}

    /// <summary>
    /// stopBrake releases every wheel, including wheels braked through applyBrake; isBraking is
    /// left unchanged.
    /// </summary>
    public void releaseHandBrake() {
        isHandBraking = false;
        stopBrake();
    }

	/// <summary>
	/// Skid effects turn off only if a regular brake was active; all wheel brakes are released
	/// regardless of isHandBraking.
	/// </summary>
	public void releaseBrake() {
		if(isBraking) {
			enableSkids(false);
		}
		isBraking = false;
        stopBrake();
	}

	private void stopBrake() {
		foreach(KeyValuePair<WheelType, List<Wheel>> _wheel in _wheels) {
			List<Wheel> _typeWheels = _wheel.Value;
			for(int _idx = 0; _idx < _typeWheels.Count; _idx++) {
				_typeWheels[_idx].releaseBrake();
			}
		}
	}

	/// <summary>
	/// Entering drift widens the steering to ±70, starts skids, resets the drift timer and tweens
	/// the body yaw 50 degrees toward the current steer side over 0.5 s. Example: yaw 90 with a
	/// steer of -10 tweens 90 to 40. Leaving drift undoes this and fires the armed turbo as a 0.5 s
	/// boost at 7× maxWheelTorque.
	/// </summary>
	private void changeDriftState(CarDriftState state) {
		_carDriftState = state;
		if(state == CarDriftState.Drift) {
			_startDriftAngle = currentWheelYAngle;
			netCarSpecModifier.maxWheelYAngles = _driftMaxYAngle;
			netCarSpecModifier.minWheelYAngles = -_driftMaxYAngle;
			enableSkids(true);
			_carDriftTime = 0;
			_driftHash["from"] = carBody.transform.eulerAngles.y;
			_driftHash["to"] = carBody.transform.eulerAngles.y + (_startDriftAngle < 0 ? -50 : 50);
			iTween.Stop(gameObject);
			iTween.ValueTo(gameObject, _driftHash);
        } else if(state == CarDriftState.Normal) {
			_extraSteerAngle = 0;
			netCarSpecModifier.maxWheelYAngles = _originalWheelMaxRotate;
			netCarSpecModifier.minWheelYAngles = _originalWheelMinRotate;
			enableSkids(false);
			enableWheelFlame(false);
			iTween.Stop(gameObject);
			if(_canUseDriftTurbo) {
				float _torqueToApply = netCarSpecModifier.maxWheelTorque * 7;
				boost(_torqueToApply, 0.5f);
				_canUseDriftTurbo = false;
			}
        }
    }

    /// <summary>
    /// Called by iTween with each tweened yaw. It snaps the body to that yaw and counter-steers by
    /// 0.2 of the change: a step from 90 to 85 adds +1 to _extraSteerAngle.
    /// </summary>
    void onDriftAngleUpdate(float v) {
        float _deltaYAngle = v - carBody.transform.eulerAngles.y;
		carBody.transform.eulerAngles = new Vector3(carBody.transform.eulerAngles.x, v, carBody.transform.eulerAngles.z);
		_extraSteerAngle -= _deltaYAngle * 0.2f;
    }

    /// <summary>
    /// Only flips between Normal and Drift; any other state is left alone.
    /// </summary>
    public void toggleDriftMode() {
        if(_carDriftState == CarDriftState.Normal) {
            changeDriftState(CarDriftState.Drift);
        } else if(_carDriftState == CarDriftState.Drift) {
            changeDriftState(CarDriftState.Normal);
        }
        return;
    }

	/// <summary>
	/// If no collider on layer 27 lies anywhere below the rear point, the velocity is zeroed.
	/// Otherwise, if the layer-26 ground is within 2 units under the front-left wheel, upward
	/// velocity is halved and a downward force of 1,000,000 is added while the local roll rate z is
	/// positive.
	/// </summary>
	private void avoidRunHigh() {
		RaycastHit _hit = new RaycastHit();
		if(_carBody.pt_rear) { // current
            if(!Physics.Raycast(_carBody.pt_rear.position, Vector3.down, out _hit, Mathf.Infinity, (1 << 27))) {
                carBody.velocity = new Vector3(0, 0, 0);
            } else if(Physics.Raycast(_wheelsByPos[WheelPosition.FL].transform.position, -_wheelsByPos[WheelPosition.FL].transform.up, out _hit, 2, 1 << 26)) {
				if(carBody.velocity.y > 0) {
					carBody.velocity = new Vector3(carBody.velocity.x, carBody.velocity.y * 0.5f, carBody.velocity.z);
				}
				Vector3 _localAngularVelocity = carBody.transform.InverseTransformDirection(carBody.angularVelocity);
				if(_localAngularVelocity.z > 0) {
					carBody.AddForce(0, -1000 * 1000, 0);
				}
			}
		}
	}

	/// <summary>
	/// Anti-roll runs per axle (front pair, then rear pair) before the speed-based downforce.
	/// </summary>
	private void stabilizeCar() {
        antiRollWheelPairs(_wheelsByPos[WheelPosition.FL], _wheelsByPos[WheelPosition.FR]);
        antiRollWheelPairs(_wheelsByPos[WheelPosition.RL], _wheelsByPos[WheelPosition.RR]);
		applyDownwardForce();
	}

	/// <summary>
	/// Downforce is -3 per km/h, limited to -10 × mass. Example: mass 1000 at 100 km/h gives -300,
	/// well inside the -10000 limit, which is only reached above about 3333 km/h.
	/// </summary>
	private void applyDownwardForce() {
		float _downForceLimit = carBody.mass * -10;
		float _downForce = getSpeed() * -3;
		if(_downForce < _downForceLimit) {
			_downForce = _downForceLimit;
		}
		carBody.AddForceAtPosition(new Vector3(0, _downForce,  0), carBody.transform.position);
		applyDownWardForceForFlying(_downForce);
	}

	/// <summary>
	/// When no wheel touches ground, a fixed upward 1000 is applied at the point 3 units along the
	/// body's local z.
	/// </summary>
	private void applyDownWardForceForFlying(float _downWardForce) {
		if(isCarOffGround()) {
			carBody.AddForceAtPosition(new Vector3(0, 1000, 0), carBody.transform.TransformPoint(new Vector3(0, 0, 3)));
		}
	}

	/// <summary>
	/// The skid sound starts only when not braking and grounded, but turning skids off always stops
	/// it; the visual skid follows b on every wheel.
	/// </summary>
	public void enableSkids(bool b) {
		if(b) {
			if(!isBraking && !isCarOffGround()) {
				carAudioController.playSkidSound();
			}
		} else {
			carAudioController.stopSkidSound();
		}
		foreach(Wheel _wheel in _ownedWheels) {
			_wheel.enableSkid(b);
        }
    }

	/// <summary>
	/// Affects only the rear-left and rear-right wheels.
	/// </summary>
	public void enableSkidSmoke(bool b) {
		foreach(Wheel _wheel in _ownedWheels) {
			if(_wheel.wheelPosition == WheelPosition.RL || _wheel.wheelPosition == WheelPosition.RR) {
				_wheel.enableSkidSmoke(b);
			}
        }
	}

    public void enableWheelFlame(bool b) {
		foreach(Wheel _wheel in _ownedWheels) {
			if(_wheel.wheelPosition == WheelPosition.RL || _wheel.wheelPosition == WheelPosition.RR) {
				_wheel.enableFlame(b);
			}
        }
    }

	/// <summary>
	/// Returns false as soon as any registered collider reports a ground hit, so the car counts as
	/// off ground only when all wheels are airborne.
	/// </summary>
	public bool isCarOffGround() {
        WheelHit _hit = new WheelHit();
        foreach(KeyValuePair<WheelPosition, WheelCollider> _wc in _wheelsByPos) {
            if(_wc.Value.GetGroundHit(out _hit)) {
                return false;
            }
        }
		return true;
    }

	/// <summary>
	/// Travel is the suspension extension from 0 (compressed) to 1, with 1 for an airborne wheel.
	/// The difference times the spring pushes the compressed side up and the other side down.
	/// Example: L 0.3 and R 0.7 give -0.4, so the left is pushed up by 0.4 × spring and the right
	/// down by the same amount. Airborne wheels receive no force.
	/// </summary>
	private void antiRollWheelPairs(WheelCollider wheelL, WheelCollider wheelR) {
        WheelHit _hit = new WheelHit();
        float _travelL = 1;
        float _travelR = 1;

        bool _groundedL = wheelL.GetGroundHit(out _hit);
        if(_groundedL) {
            _travelL = (-wheelL.transform.InverseTransformPoint(_hit.point).y - wheelL.radius) / wheelL.suspensionDistance;
        }

        bool _groundedR = wheelR.GetGroundHit(out _hit);
        if(_groundedR) {
            _travelR = (-wheelR.transform.InverseTransformPoint(_hit.point).y - wheelR.radius) / wheelR.suspensionDistance;
			}
		
		float _antiRollForce = _travelL - _travelR;
		
		if(_groundedL) {
			carBody.AddForceAtPosition(wheelL.transform.up * -_antiRollForce * wheelL.suspensionSpring.spring, wheelL.transform.position);
		}
        if(_groundedR) {
			carBody.AddForceAtPosition(wheelR.transform.up * _antiRollForce * wheelR.suspensionSpring.spring, wheelR.transform.position);
        }
	}

	public void enableWheelsSimulation(bool f) {
		foreach(KeyValuePair<WheelType, List<Wheel>> _wheel in _wheels) {
			List<Wheel> _typeWheels = _wheel.Value;
			for(int _idx = 0; _idx < _typeWheels.Count; _idx++) {
				_typeWheels[_idx].enableDummyWheelsRotation(f);
			}
		}
	}

	/// <summary>
	/// Converts m/s to km/h and truncates: 10.4 m/s gives 37.
	/// </summary>
	public int getSpeed() {
		return (int) (carBody.velocity.magnitude * 3.6f);
	}

	public void applyConstraints(RigidbodyConstraints f) {
		carBody.constraints = f;
	}

	/// <summary>
	/// Skid volume follows front-left rpm/500 clamped to 0.3..1, so 250 rpm gives 0.5; it is set to
	/// 0 when airborne.
	/// </summary>
	private void playCarAudio() {
		carAudioController.updateCurrentSpeed(getSpeed ());

        // if car is offground, silence the skidding sound
        if (isCarOffGround())
        {
            carAudioController.setSkidVolume(0); 
        }
        else
        {
            carAudioController.setSkidVolume(Mathf.Clamp(_wheelsByPos[WheelPosition.FL].rpm / 500, 0.3f, 1));
        }
        
	}

    /// <summary>
    /// Positive horizontal input scales the max angle; negative input uses -axis × min, so with a
    /// min of -30 an axis value of -0.5 gives -15. No input still calls steerWheels(0), which
    /// leaves only the drift counter-steer.
    /// </summary>
    void LateUpdate () {
        playCarAudio();
		if (manualControl) {
			if (Input.GetKeyDown (KeyCode.Space)) {
				handBrake ();
			}
            
			if (Input.GetKeyUp (KeyCode.Space)) {
                releaseHandBrake ();
			}
            
			if(Input.GetAxis("Horizontal") > 0) {
				steerWheels(Input.GetAxis("Horizontal") * netCarSpecModifier.maxWheelYAngles);
			} else if(Input.GetAxis("Horizontal") < 0) {
				steerWheels(-Input.GetAxis("Horizontal") * netCarSpecModifier.minWheelYAngles);
			} else{
				steerWheels(0);
			}
		}
		// Runs after steering so the wheels take this frame's angle.
		holdwheelRotation();
		checkDriftToTurbo();
		
        // The turbo check above sees the time accumulated up to the previous frame.
        if(_carDriftState == CarDriftState.Drift) {
            if(
                currentWheelYAngle < -_driftToTurboAngle 
                || 
                currentWheelYAngle > _driftToTurboAngle
            ) {
                _carDriftTime += Time.deltaTime;
            }
        }
	}

    /// <summary>
    /// Torque changes by a fixed amount per physics step, so the acceleration rate per second
    /// follows the fixed timestep.
    /// </summary>
    void FixedUpdate () {
        if(manualControl) {
            if (Input.GetAxis("Vertical") > 0)
            {
                moveForward();
            } else if (Input.GetAxis("Vertical") < 0) {
                moveBack();
            } else {
                gearOff();
            }
        }
        
        stabilizeCar();
		avoidRunHigh();
		
        handleBoost();
        inAirTurnAround();
	}

    /// <summary>
    /// Counts the boost down per physics step while forcing the unclamped boost torque. Once the
    /// timer falls below 0, it restores the saved torque and turns off the pipe emitters.
    /// </summary>
    private void handleBoost() {
        if(isUsingBoost) {
            boostDuration -= Time.deltaTime;
            if (boostDuration < 0) {
				isUsingBoost = false;
				currentWheelTorque = _beforeBoostTorque;
                setWheelTorqueIgnoreMaxWheelTorque(currentWheelTorque);
				boostSpeed = 0;
				if(_pipe) {
					_pipe.enableEmitters (false);
				}
            } else {
                setWheelTorqueIgnoreMaxWheelTorque(boostSpeed);
            }
        }
    }

    private void inAirTurnAround() {
        if(isCarOffGround()) {
        }
    }

    /// <summary>
    /// Ignored while a boost is running, so a second boost neither extends nor replaces the first.
    /// </summary>
    public void boost(float increaseSpeed, float duration) {
        if(isUsingBoost)
            return;
        
		isUsingBoost = true;
        boostSpeed = increaseSpeed;
        boostDuration = duration;
		_beforeBoostTorque = currentWheelTorque;
		AudioController.PlayOneShot(carAudioController.carAudioData.turboSound);
		if(_pipe) {
			_pipe.enableEmitters (true);
        }
    }

	public bool isBoosting() {
		return isUsingBoost;
	}

	public bool isDrifting() {
		return _carDriftState == CarDriftState.Drift;
	}

	/// <summary>
	/// Throws for a position that was not registered.
	/// </summary>
	public WheelCollider getWheel(WheelPosition wp) {
		return _wheelsByPos[wp];
	}

	public List<Wheel> getWheelBodies() {
		return _ownedWheels;
	}

	/// <summary>
	/// Half the height of the front-left collider's bounds.
	/// </summary>
	public float getWheelRadius()
	{
		return (_wheelsByPos[WheelPosition.FL].bounds.max.y - _wheelsByPos[WheelPosition.FL].bounds.min.y) / 2;
	}
}
