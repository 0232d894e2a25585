/// <summary>
/// Global-namespace twin of OperateNowHospital.ShopItemType, with the same ten members in the same
/// order.
/// </summary>
public enum ShopItemType
{
	Forceps,
	HandBlue,
	HandYellow,
	HandWhite,
	HandGreen,
	Needle,
	Syringe,
	Patch,
	Bondage,
	Time1
}
