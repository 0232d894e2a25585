/*
 * Wound progress stages, numbered 0 to 3 from Fresh to Completed.
 */
namespace OperateNowHospital
{
	public enum WoundState
	{
		Fresh,
		Healing,
		Finalized,
		Completed
	}
}
