/*
 * Lists the stores a build can target; AppStore is the only value.
 */
namespace LordaRel.Store
{
	public enum TargetStore
	{
		AppStore
	}
}
