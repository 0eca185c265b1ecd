/*
 * Holds the price of one pending shop purchase as a coin price and a CP price for each component,
 * indexed by ProcductComponentType. Each set method first picks the purchase type, which wipes
 * earlier prices and selections, then fills component prices from MainClass; setPrice calls
 * onUpdate each time. For car items, setCarItem must come before setItemColor and setItemTexture,
 * which read carPartType and carItemIndex. A total of -1 marks a currency the purchase cannot be
 * paid in.
 */
using UnityEngine;

public class InGameTransaction {

	public delegate void InGameTransactionOnUpdate(InGameTransaction transaction);
	/// <summary>
	/// Called after each setPrice, but not after the direct price writes in setPurchaseType.
	/// </summary>
	public InGameTransactionOnUpdate onUpdate;

	private MainClass mainClass;

	public PurchaseType purchaseType;
	public CarPartType carPartType;
	public int carItemIndex;
	public int colorIndex;
	public int textureIndex;

	public int marketingTargetCarSlot;
	public int marketingChoiceType;

	public int buildingModelType;
	
	/// <summary>
	/// Three slots, one per component, addressed by casting ProcductComponentType to int.
	/// </summary>
	private int[] coinPrices = new int[3];
	private int[] cpPrices = new int[3];

	public InGameTransaction() {
		mainClass = MainClass.sharedInstance;
		clearPurchase();
	}

	public override string ToString() {
		string s = string.Empty;
		// Only CarItem purchases give text; every other type returns an empty string.
		switch(purchaseType) {
		case PurchaseType.CarItem:
			s += "caritem:" + carItemIndex + " color:" + colorIndex + " tex:" + textureIndex;
			break;
		}
		return s;
	}

	public string priceString() {
		string s = string.Empty;
		// A coin total of 150 with CP 20 gives "150 Coins / 20 CPs". Coins only give "150 Coins".
		// A -1 total is left out, since it is not above zero.
		if(totalCoinPrice() > 0) {
			s += totalCoinPrice() + " Coins";
			if(totalCPPrice() > 0) {
				s += " / ";
			}
		}
		if(totalCPPrice() > 0) {
			s += totalCPPrice() + " CPs";
		}
		return s;
	}

	public int getCoinPrice(ProcductComponentType pct) {
		return coinPrices[(int)pct];
	}

	public int getCPPrice(ProcductComponentType pct) {
		return cpPrices[(int)pct];
	}

	// -1: special value that denotes "can not be coin purchased"
	public int totalCoinPrice() {
		int total = 0;

		// With item 100, color 20 and texture 30 coins, the total is 130 because color is skipped;
		// an owned item (price 0) gives 0 + 20 + 30 = 50.
		for(int i=0; i<coinPrices.Length; i++) {
			// The negative check runs before the skip, so a -1 color price still blocks coins even
			// when the item price is set.
			if(coinPrices[i] < 0) {
				return -1;
			}


			if(i == (int)ProcductComponentType.ItemColor && coinPrices[(int)ProcductComponentType.Item] != 0) {
				// if the first price is set, skip the second charge
			}
			else {
				total += coinPrices[i];
			}
		}
		return total;
	}

	// -1: special value that denotes "can not be cp purchased"
	public int totalCPPrice() {
		
		int total = 0;

		// Same rules as totalCoinPrice, applied to CP prices.
		for(int i=0; i<cpPrices.Length; i++) {
			if(cpPrices[i] < 0) {
				return -1;
			}
			
			
			if(i == (int)ProcductComponentType.ItemColor && cpPrices[(int)ProcductComponentType.Item] != 0) {
				// if the first price is set, skip the second charge
			}
			else {
				total += cpPrices[i];
			}
		}
		return total;
	}

	private void setPrice(ProcductComponentType pt, int coinPrice, int cpPrice) {
		coinPrices[(int)pt] = coinPrice;
		cpPrices[(int)pt] = cpPrice;

		if(onUpdate != null) {
			onUpdate(this);
		}
	}

	public void setPurchaseType(PurchaseType pt) {
		purchaseType = pt;
		// Clearing first means any purchase type starts from zero prices and reset selections.
		clearPurchase();

		int coinPrice = 0;
		int cpPrice = 0;

		// Only Oil and RepairDamage get a coin price here; every other type starts with a zero
		// item price.
		switch(pt) {
		case PurchaseType.Oil:
			coinPrice = mainClass.oilCoinPrice();
			break;
		case PurchaseType.RepairDamage:
			coinPrice = mainClass.repairDamageCoinPrice();
			break;
		}

		coinPrices[(int)ProcductComponentType.Item] = coinPrice;
		cpPrices[(int)ProcductComponentType.Item] = cpPrice;
	}

	public void clearPurchase() {
		// Zeroes the prices, then resets the car item, marketing and building selections.
		completePurchase();

		completeCarItemPurchase();
		completeMarketingPurchase();
		completeBuildingPurchase();
	}

	/// <summary>
	/// Resets prices only; selection fields keep their values.
	/// </summary>
	public void completePurchase() {
		for(int i=0; i<coinPrices.Length; i++) {
			coinPrices[i] = 0;
		}

		for(int i=0; i<cpPrices.Length; i++) {
			cpPrices[i] = 0;
		}
	}

	public bool canBePurchasedWithCoin() {
		return totalCoinPrice() !=-1;
	}

	public bool canBePurchasedWithCP() {
		return totalCPPrice() != -1;
	}

	public void setCarItem(CarPartType cpt, int itemIndex) {
		setPurchaseType(PurchaseType.CarItem);
		carPartType = cpt;
		carItemIndex = itemIndex;

		// An index of -1 means no item chosen and costs nothing, with no lookup.
		if(itemIndex == -1) {
			setPrice(ProcductComponentType.Item, 0, 0);
		}
		else {
			SDItem sdItem = mainClass.getSDItem(cpt, itemIndex);

			// An item the player already owns costs nothing.
			if(mainClass.isItemPurchased(cpt, itemIndex)) {

				setPrice(ProcductComponentType.Item, 0, 0);
			}
			else {
				setPrice(ProcductComponentType.Item, sdItem.coins, sdItem.carPoint);
			}
		}
	}

	public void setItemColor(int colorIndex) {
		this.colorIndex = colorIndex;

		int coinPrice = 0;
		int cpPrice = 0;

		// Color cost is charged only if this part and item do not already own the color.
		if(!mainClass.isColorPurchased(carPartType, carItemIndex, colorIndex)) {
			coinPrice = mainClass.colorCoinPrice(colorIndex);
			cpPrice = mainClass.colorCPPrice(colorIndex);
		}

		setPrice(ProcductComponentType.ItemColor, coinPrice, cpPrice);
	}

	public void setItemTexture(int textureIndex) {
		this.textureIndex = textureIndex;

		int coinPrice = 0;
		int cpPrice = 0;

		// A texture index of -1 means no texture and costs nothing.
		if(textureIndex != -1 && !mainClass.isTexturePurchased(carPartType, carItemIndex, textureIndex)) {
			coinPrice = mainClass.textureCoinPrice(carPartType, carItemIndex, textureIndex);
			cpPrice = mainClass.textureCPPrice(carPartType, carItemIndex, textureIndex);
		}
		
		setPrice(ProcductComponentType.ItemTexture, coinPrice, cpPrice);
	}

	public void completeCarItemPurchase() {
		// The -1 values mark no item and no texture; color falls back to index 0.
		carItemIndex = -1;
		colorIndex = 0;
		textureIndex = -1;
	}

	public void setMarketing(int slotIndex, int mct) {
		setPurchaseType(PurchaseType.Marketing);
		marketingTargetCarSlot = slotIndex;
		marketingChoiceType = mct;

		setPrice(ProcductComponentType.Item, mainClass.getMarketingCoinPrice(mct), mainClass.getMarketingCPPrice(mct));
	}


	public void setMarketingSpeedUp(int mct) {
		setPurchaseType(PurchaseType.MarketingSpeedUp);
		marketingChoiceType = mct;
		// A coin price of -1 makes canBePurchasedWithCoin false, so a speed-up can only be paid in
		// CP.
		setPrice(ProcductComponentType.Item, -1, mainClass.getMarketingSpeedUpCPPrice(mct));
	}

	public void completeMarketingPurchase() {
		// -1 means no target slot.
		marketingTargetCarSlot = -1;
	}


	public void setBuilding(int bmt) {
		setPurchaseType(PurchaseType.Building);
		buildingModelType = bmt;

		int coinPrice = 0;
		int cpPrice = 0;
		
		// A building the player already owns is priced at zero in both currencies.
		if(!mainClass.isBuildingPurchased(bmt)) {
			coinPrice = mainClass.getBuildingCoinPrice(bmt);
			cpPrice = mainClass.getBuildingCPPrice(bmt);
		}
		setPrice(ProcductComponentType.Item, coinPrice, cpPrice);
	}

	public void completeBuildingPurchase() {
		// -1 means no building chosen.
		buildingModelType = -1;
	}

}
