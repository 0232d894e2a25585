/*
 * Three operation stages declared in order: Base, OnPart, then OnWound.
 */
namespace OperateNowHospital
{
	public enum OperationState
	{
		Base,
		OnPart,
		OnWound
	}
}
