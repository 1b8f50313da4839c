using UnityEngine;

public static class GameObjectExtension
{
	public static void SetLayerRecursively(this GameObject i_Object, int i_Layer)
	{
		i_Object.layer = i_Layer;
		Transform l_Transform = i_Object.transform;
		for (int i = 0; i < l_Transform.childCount; i++)
		{
			l_Transform.GetChild(i).gameObject.SetLayerRecursively(i_Layer);
		}
	}
}
