/*
 * Three body regions, numbered in order: Leg 0, Torso 1, Hand 2.
 */
namespace OperateNowHospital
{
	public enum BodyPart
	{
		Leg,
		Torso,
		Hand
	}
}
