/*
 * Thirteen instrument kinds, including colored hand and stick variants, ending with None.
 */
namespace OperateNowHospital
{
	public enum InstrumentType
	{
		Forceps,
		HandBlue,
		HandYellow,
		HandWhite,
		HandGreen,
		Ice,
		Needle,
		StickBlue,
		StickRed,
		Syringe,
		Patch,
		Bondage,
		None
	}
}
