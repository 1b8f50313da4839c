using UnityEngine;

public abstract class AbstractPoolObject : MonoBehaviour
{
	// Called by the PoolManager when the object goes back into the pool (still active)
	public abstract void OnPool();

	// Called by the PoolManager when the object is taken out of the pool (already active)
	public abstract void OnUnpool();
}
