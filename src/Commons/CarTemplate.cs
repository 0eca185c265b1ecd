using UnityEngine;
using System.Collections.Generic;

// The places a car body offers: for every part type, how many CarItemPlace markers of its slot type the body
// has (at least 1, place 0 always exists; the factory shows at most 5). Wheels count their FL markers, one a wheel set.
public class CarTemplate
{
	public Dictionary<CarPartType, int> itemPlaceCounts = new Dictionary<CarPartType, int>();

	public CarTemplate(CarItemPlace[] places)
	{
		for (int i = 0; i < 8; i++) {
			CarPartType cpt = (CarPartType)i;
			int count = 0;
			if (cpt != CarPartType.Body) {
				CarSlotType slotType = CarObject.getCarSlotType(cpt, 0);
				foreach (CarItemPlace place in places) {
					if (place.slotType == slotType) {
						count++;
					}
				}
			}
			itemPlaceCounts[cpt] = Mathf.Max(count, 1);
		}
	}
}
