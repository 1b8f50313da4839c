// Stand-in for Unity's LightmapSettings (UnityEngine): the light probes in use.
namespace UnityEngine
{
	public static class LightmapSettings
	{
		public static LightProbes lightProbes { get; set; }
	}
}
