// Stand-in for Unity's LightProbes (UnityEngine): baked light probe data (nothing is lit here).
namespace UnityEngine
{
	public class LightProbes : Object
	{
	}
}
