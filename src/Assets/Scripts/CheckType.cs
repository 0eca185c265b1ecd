using UnityEngine;

// Beside AssignItem on the GlobalScript prefab: once the item lists are loaded, it stamps every item
// with the part type and index it was loaded as.
public class CheckType : MonoBehaviour
{
	public static CheckType sharedInstance {
		get { return MainClass.sharedInstance.checkType; }
	}

	public void initData()
	{
		AssignItem assignItem = AssignItem.sharedInstance;
		for (int i = 0; i < assignItem.loaditem.Length; i++) {
			for (int j = 0; j < assignItem.getItemCount((CarPartType)i); j++) {
				SDItem item = assignItem.getSDItem((CarPartType)i, j);
				item.carPartType = (CarPartType)i;
				item.itemindex = j;
			}
		}
	}
}
