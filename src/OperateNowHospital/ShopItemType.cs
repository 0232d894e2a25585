/*
 * Same members as the global ShopItemType; Needle is 5 here but 6 in InstrumentType.
 */
namespace OperateNowHospital
{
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
}
