using UnityEngine;
using System.Collections;

// A car put together from parts: one slot per CarPartType 0..7, each with its item, place, colour and sticker.
// Each part is an instance of its item's prefab (SDItem.itempath) under the bones that CarFactory makes: the body
// under bones[0]; the four wheels under bones[1] at the body's FL/FR/BL/BR wheel markers; every other part under its
// bone at the placeIndex-th CarItemPlace marker of its slot type on the body.
public class CarObject : MonoBehaviour
{
	/// <summary>
	/// Objects made per part, indexed by (int)CarPartType: four for the wheels, one for every other
	/// part.
	/// </summary>
	public static int[] carPartComponentCount = new int[] { 1, 4, 1, 1, 1, 1, 1, 1 };

	public Transform[] bones = new Transform[8];
	/// <summary>
	/// -1 means no item fitted.
	/// </summary>
	public int[] itemIndexes = new int[] { -1, -1, -1, -1, -1, -1, -1, -1 };
	public int[] itemPlaceIndexes = new int[8];
	public int[] itemColorIndexes = new int[8];
	public int[] itemTextures = new int[] { -1, -1, -1, -1, -1, -1, -1, -1 };
	public ArrayList[] partObjectArray = new ArrayList[8];
	/// <summary>
	/// Has no places until a body is fitted.
	/// </summary>
	public CarTemplate carTemplate = new CarTemplate(new CarItemPlace[0]);

	public static CarObject create()
	{
		// The partObjectArray entries start null, so cars must be built through create.
		CarObject co = new GameObject().AddComponent<CarObject>();
		for (int i = 0; i < co.partObjectArray.Length; i++) {
			co.partObjectArray[i] = new ArrayList();
		}
		return co;
	}

	// Only the body is painted (colour and sticker).
	public static bool canSetColorAndTexture(CarPartType cpt)
	{
		return cpt == CarPartType.Body;
	}

	// The marker a part's index-th object sits at: the four wheels in turn, one slot type for each item part
	// (the body has none: it carries the markers).
	public static CarSlotType getCarSlotType(CarPartType cpt, int index)
	{
		if (cpt == CarPartType.Wheel) {
			// Wheel k maps to CarSlotType k, so the first four slot types are the wheel markers.
			return (CarSlotType)index;
		}
		return (CarSlotType)((int)CarSlotType.FItem + (int)cpt - (int)CarPartType.FItem);
	}

	public GameObject getPartObject(CarPartType cpt, int index)
	{
		return (GameObject)partObjectArray[(int)cpt][index];
	}

	public int getItemPlaceIndexes(CarPartType cpt)
	{
		return itemPlaceIndexes[(int)cpt];
	}

	public void setItem(CarPartType cpt, int itemIndex, int placeIndex)
	{
		int t = (int)cpt;
		// An item index of -1 removes the part.
		if (itemIndex == -1) {
			removeItem(cpt);
			return;
		}
		// The same item is only moved to placeIndex, not rebuilt.
		if (itemIndex != itemIndexes[t]) {
			clearParts(t);
			Object prefab = Resources.Load(AssignItem.sharedInstance.getSDItem(cpt, itemIndex).itempath);
			for (int k = 0; k < carPartComponentCount[t]; k++) {
				GameObject part = (GameObject)Instantiate(prefab);
				part.transform.parent = bones[t];
				partObjectArray[t].Add(part);
			}
			itemIndexes[t] = itemIndex;
			if (cpt == CarPartType.Body) {
				// a new body: its markers make the template, and the fitted parts move to them
				carTemplate = new CarTemplate(getPartObject(cpt, 0).GetComponentsInChildren<CarItemPlace>());
				// Starts at 1 to skip the body itself.
				for (int i = 1; i < itemIndexes.Length; i++) {
					if (itemIndexes[i] != -1) {
						placeItem(i, itemPlaceIndexes[i]);
					}
				}
			}
		}
		placeItem(t, placeIndex);
	}

	public void setNextPlaceIndex(CarPartType cpt)
	{
		// Cycles through places, so with 3 places index 2 wraps to 0. With 0 places the modulo
		// throws.
		placeItem((int)cpt, (itemPlaceIndexes[(int)cpt] + 1) % carTemplate.itemPlaceCounts[cpt]);
	}

	public void removeItem(CarPartType cpt)
	{
		clearParts((int)cpt);
		itemIndexes[(int)cpt] = -1;
	}

	public void setItemColor(CarPartType cpt, int colorIndex)
	{
		itemColorIndexes[(int)cpt] = colorIndex;
		if (canSetColorAndTexture(cpt)) {
			foreach (Renderer r in partRenderers(cpt)) {
				// colorIndex must be within MainClass.colors.
				r.material.color = MainClass.colors[colorIndex];
			}
		}
	}

	// -1: no sticker.
	public void setItemTexture(CarPartType cpt, int textureIndex)
	{
		int t = (int)cpt;
		itemTextures[t] = textureIndex;
		if (canSetColorAndTexture(cpt)) {
			Texture texture = null;
			if (textureIndex != -1) {
				// Reads the fitted body's sticker list.
				SDItem item = AssignItem.sharedInstance.getSDItem(cpt, itemIndexes[t]);
				texture = Resources.Load(item.textures[textureIndex].texturePath) as Texture;
			}
			foreach (Renderer r in partRenderers(cpt)) {
				r.material.mainTexture = texture;
			}
		}
	}

	private void placeItem(int t, int placeIndex)
	{
		CarPartType cpt = (CarPartType)t;
		// For example, 5 with 3 places becomes 2. With no places the index becomes -1, no marker
		// matches, and parts sit at the bone's origin.
		placeIndex = Mathf.Clamp(placeIndex, 0, carTemplate.itemPlaceCounts[cpt] - 1);
		itemPlaceIndexes[t] = placeIndex;
		for (int k = 0; k < partObjectArray[t].Count; k++) {
			Transform part = getPartObject(cpt, k).transform;
			// The body carries the markers, so it stays at its bone's origin.
			Transform place = cpt == CarPartType.Body ? null : findPlace(getCarSlotType(cpt, k), placeIndex);
			if (place) {
				part.position = place.position;
				part.rotation = place.rotation;
			} else {
				part.localPosition = Vector3.zero;
				part.localRotation = Quaternion.identity;
			}
		}
	}

	private Transform findPlace(CarSlotType slotType, int placeIndex)
	{
		foreach (CarItemPlace place in getPartObject(CarPartType.Body, 0).GetComponentsInChildren<CarItemPlace>()) {
			// Counts down over matching markers in hierarchy order, so placeIndex 1 returns the
			// second one.
			if (place.slotType == slotType && placeIndex-- == 0) {
				return place.transform;
			}
		}
		return null;
	}

	private void clearParts(int t)
	{
		foreach (GameObject part in partObjectArray[t]) {
			// Destroy takes effect at frame end, so the Clear below drops the references now.
			Destroy(part);
		}
		partObjectArray[t].Clear();
	}

	private ArrayList partRenderers(CarPartType cpt)
	{
		ArrayList renderers = new ArrayList();
		foreach (GameObject part in partObjectArray[(int)cpt]) {
			// Reading material later gives each renderer its own material copy.
			renderers.AddRange(part.GetComponentsInChildren<Renderer>());
		}
		return renderers;
	}
}
