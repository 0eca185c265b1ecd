using UnityEngine;

// Shows the company's office building of the scene: createBuilding(i) puts the model of building i
// (MainClass.getBMC(i).prefabPath) in place of the one shown before, with the player's name on its signs.
public class CreatePlayerBuilding : MonoBehaviour
{
	public static CreatePlayerBuilding sharedInstance;

	private GameObject _building;

	private void Awake()
	{
		sharedInstance = this;
	}

	public void createBuilding(int buildingIndex)
	{
		Destroy(_building);
		_building = (GameObject)Instantiate(Resources.Load(MainClass.sharedInstance.getBMC(buildingIndex).prefabPath));
		// Parented, then zeroed in local space, so every model sits exactly at this object's
		// origin.
		_building.transform.parent = transform;
		_building.transform.localPosition = Vector3.zero;
		_building.transform.localRotation = Quaternion.identity;

		BuildingName buildingName = _building.GetComponentInChildren<BuildingName>();
		// Models without a BuildingName keep their prefab text.
		if (buildingName) {
			foreach (TextMesh tm in buildingName.buildingName) {
				tm.text = MainClass.sharedInstance.currentSaveData.userName;
			}
		}
	}
}
