// Stand-in for Exploder (Exploder.Utils.ExploderSingleton): the scene's ExploderObject, set by its Awake.
namespace Exploder.Utils
{
	public static class ExploderSingleton
	{
		public static ExploderObject ExploderInstance;
	}
}
