namespace OperateNowHospital
{
	public enum WoundType
	{
		Maim,
		Singe,
		Scratch,
		Hypedermic,
		Bruise,
		Rash
	}
}
