// The popup templates; each is the prefab Popup3DManager.TemplatePath + name (e.g. "prefab/Popup3D/LevelUpCoin").
public enum Popup3DTemplateType
{
	LANDSCAPE,
	PORTRAIT,
	SingleContentBox,
	SZRatingBox,
	welcomeScreen,
	Race,
	TapJoyOffer,
	GreatDecorate,
	LevelUpCoin,
	LevelUpCoinAndCP,
	CompInfo,
	MarketingPlanEnd,
}
