/*
 * Six wound kinds, numbered from Break at 0 to Gangrene at 5.
 */
namespace OperateNowHospital
{
	public enum WoundType
	{
		Break,
		Burns,
		Scratch,
		PainfulInjection,
		Cut,
		Gangrene
	}
}
