/*
 * Eight finer body locations, declared in order and ending with None.
 */
namespace OperateNowHospital
{
	public enum BodySubPart
	{
		Ankle,
		Forearm,
		Torso,
		Knee,
		Shoulder,
		Calf,
		Hip,
		None
	}
}
