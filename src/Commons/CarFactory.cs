/*
 * Static helpers that build CarObject instances and turn them into physics cars. createNormalCar
 * makes a car with a kinematic body bone and a wheel bone, points bones 2 to 7 at the body bone
 * and then sets the body item. makeCarDrivable replaces bone 0 with a Rigidbody copy of the body
 * part and moves the old bone's children onto it. It then copies each chosen item's spec into its
 * parts' CarSpecModifier, configures the WheelColliders from the wheel item, and finally adds and
 * initialises a CarControl. setDefaultSetting selects item 0 for eight part types.
 */
using UnityEngine;

public class CarFactory : MonoBehaviour
{
	/// <summary>
	/// Maps the four wheel slots to wheel positions, with B becoming R (BLWheel gives RL). Any
	/// other slot logs and returns the FL default.
	/// </summary>
	public static WheelPosition getWheelPosition (CarSlotType cst)
	{
		WheelPosition wp = WheelPosition.FL;

		switch (cst) {
		case CarSlotType.FLWheel:
			wp = WheelPosition.FL;
			break;
		case CarSlotType.FRWheel:
			wp = WheelPosition.FR;
			break;
		case CarSlotType.BLWheel:
			wp = WheelPosition.RL;
			break;
		case CarSlotType.BRWheel:
			wp = WheelPosition.RR;
			break;
		default:
			Debug.Log("Invalid CarSlotType2 to WheelPosition");
			break;
		}
		return wp;
	}

	public static void setDefaultSetting (CarObject co)
	{
		co.setItem(CarPartType.Body, 0, 0);
		co.setItem(CarPartType.Wheel, 0, 0);
		co.setItem(CarPartType.FItem, 0, 0);
		co.setItem(CarPartType.BItem, 0, 0);
		co.setItem(CarPartType.TItem, 0, 0);
		co.setItem(CarPartType.SItem, 0, 0);
		co.setItem(CarPartType.Asset, 0, 0);
		co.setItem(CarPartType.Pipe, 0, 0);
	}

	public static CarObject makeCarDrivable (CarObject co)
	{
		GameObject cb = co.getPartObject(CarPartType.Body, 0);

		// The clone of the body part becomes the new root bone with a Rigidbody, and its children
		// are removed so that only the body itself is copied.
		GameObject uniqueBody = (GameObject) Object.Instantiate(cb);
		uniqueBody.name = "Drivable Body Bone";
		uniqueBody.AddComponent<Rigidbody>();

		foreach (Transform c in uniqueBody.transform) {
			Object.Destroy(c.gameObject);
		}

		//-- clean components
		Object.Destroy(cb.GetComponent<MassControl>());
		Object.Destroy(cb.GetComponent<CarAudioController>());
		Object.Destroy(cb.GetComponent<CarBody>());
		Object.Destroy(uniqueBody.GetComponent<ChangeTexture>());
		// Removed at once, unlike the deferred Destroy calls above, so the component is already
		// gone for any lookup later in this method.
		Object.DestroyImmediate(uniqueBody.GetComponent<CarSpecModifier>());

		// The new body takes the old bone's transform. The while loop tests childCount because
		// reparenting GetChild(0) shrinks the old bone's child list on each pass.
		Transform oriBone = co.bones[0];
		uniqueBody.transform.position = oriBone.position;
		uniqueBody.transform.rotation = oriBone.rotation;
		uniqueBody.transform.localScale = oriBone.localScale;

		while (oriBone.childCount > 0) {
			oriBone.GetChild(0).parent = uniqueBody.transform;
		}

		uniqueBody.transform.parent = oriBone.parent;

		// Bones 2 to 7 now point at the new body, matching how createNormalCar points them at the
		// body bone; index 1 is left as it was.
		co.bones[0] = uniqueBody.transform;
		co.bones[2] = uniqueBody.transform;
		co.bones[3] = uniqueBody.transform;
		co.bones[4] = uniqueBody.transform;
		co.bones[5] = uniqueBody.transform;
		co.bones[6] = uniqueBody.transform;
		co.bones[7] = uniqueBody.transform;

		// Destroyed only after all its children have been moved onto the new body.
		Object.Destroy(oriBone.gameObject);

		for (int i = 0; i < CarObject.carPartComponentCount[(int)CarPartType.Wheel]; i++) {
			// assign wheel position
			CarSlotType cst = CarObject.getCarSlotType(CarPartType.Wheel, i);
			Wheel wheelControl = co.getPartObject(CarPartType.Wheel, i).GetComponent<Wheel>();
			wheelControl.wheelPosition = getWheelPosition(cst);
		}

		// itemIndexes is indexed by CarPartType. A value of -1 means no item for that type, so
		// those parts keep their current modifier values.
		for (int j = 0; j < co.itemIndexes.Length; j++) {
			int itemIndex = co.itemIndexes[j];

			if (itemIndex != -1) {
				for (int k = 0; k < CarObject.carPartComponentCount[j]; k++) {
					CarSpecModifier csm = co.getPartObject((CarPartType) j, k).GetComponent<CarSpecModifier>();
					SDItem sdItem = AssignItem.sharedInstance.getSDItem((CarPartType) j, itemIndex);

					// item spec is final so use direct assignment
					csm.wheelTorqueAcc = sdItem.wheelTorqueAcceleration;
					csm.maxWheelTorque = sdItem.maxWheelTorque;
					csm.minWheelTorque = sdItem.minWheelTorque;
					csm.maxWheelYAngles = sdItem.maxWheelYAngles;
					csm.minWheelYAngles = sdItem.minWheelYAngles;
					csm.brakeTorque = sdItem.brakeTorque;
					csm.mass = sdItem.mass;
					csm.drag = sdItem.drag;
					csm.angularDrag = sdItem.angularDrag;

					csm.power = sdItem.power;
					csm.appearance = sdItem.appearance;
					csm.creativity = sdItem.creativity;
				}
			}
		}

		// The wheel index must be a valid index into loadwheel.components, because it selects the
		// wheel data applied to every wheel collider below.
		int wheelItemIndex = co.itemIndexes[(int)CarPartType.Wheel];

		SDWheel sdwheel = AssignItem.sharedInstance.loadwheel.components[wheelItemIndex];

		for (int i = 0; i < CarObject.carPartComponentCount[(int)CarPartType.Wheel]; i++) {

			Wheel wheelControl = co.getPartObject(CarPartType.Wheel, i).GetComponent<Wheel>();

			wheelControl.wc.suspensionDistance = sdwheel.suspensionDistance;
			wheelControl.wc.mass = sdwheel.mass;

			// JointSpring and WheelFrictionCurve are structs, so each one is copied, edited and
			// assigned back; editing the property's return value directly would not reach the
			// collider.
			JointSpring spring = wheelControl.wc.suspensionSpring;
			spring.spring = sdwheel.suspensionSpring;

			wheelControl.wc.suspensionSpring = spring;

			WheelFrictionCurve friction = wheelControl.wc.forwardFriction;

			friction.extremumValue = sdwheel.forwardFrictionExtremumValue;
			friction.asymptoteValue = sdwheel.forwardFrictionAsymptoteValue;
			wheelControl.wc.forwardFriction = friction;

			friction = wheelControl.wc.sidewaysFriction;
			friction.extremumValue = sdwheel.sidewaysFrictionExtremumValue;
			friction.asymptoteValue = sdwheel.sidewaysFrictionAsymptoteValue;
			wheelControl.wc.sidewaysFriction = friction;
		}

		// initPhysicsAtWake is set to false and initPhysics is then called explicitly, once
		// netCarSpecModifier has been attached.
		CarControl cc = co.gameObject.AddComponent<CarControl>();
		cc.initPhysicsAtWake = false;
		cc.manualControl = true;
		cc.netCarSpecModifier = co.gameObject.AddComponent<CarSpecModifier>();
		cc.initPhysics();

		return co;
	}

	public static CarObject createNormalCar (int itemIndex)
	{
		CarObject co = CarObject.create();
		co.name = "Car";

		GameObject bone0 = new GameObject();
		bone0.name = "Body Bone";
		bone0.transform.parent = co.transform;
		Rigidbody rb0 = bone0.AddComponent<Rigidbody>();
		rb0.isKinematic = true;

		co.bones[0] = bone0.transform;

		GameObject bone1 = new GameObject();
		bone1.name = "Wheel Bone";
		bone1.transform.parent = bone0.transform;

		co.bones[1] = bone1.transform;
		co.bones[2] = bone0.transform;
		co.bones[3] = bone0.transform;
		co.bones[4] = bone0.transform;
		co.bones[5] = bone0.transform;
		co.bones[6] = bone0.transform;
		co.bones[7] = bone0.transform;

		// Selects the given item index for the Body type, component 0.
		co.setItem(CarPartType.Body, itemIndex, 0);

		return co;
	}
}
