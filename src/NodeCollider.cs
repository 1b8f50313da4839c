/*
 * Colours a map node's parent material by progress: black beyond the next playable level, yellow
 * exactly on it, and green for every earlier level.
 */
using UnityEngine;

public class NodeCollider : MonoBehaviourDravatro
{	
	public void OnPlayerClick()
	{
	}

    public void SetNodeColor(int i_Level)
    {
        if (i_Level > (CurrentUserManager.Instance.HighestSuccessedLevel + 2))
        {
            transform.parent.renderer.material.color = Color.black;
        }
        else if (i_Level == (CurrentUserManager.Instance.HighestSuccessedLevel + 2))
        {
            transform.parent.renderer.material.color = Color.yellow;
        }
        else
        {
            transform.parent.renderer.material.color = Color.green;
        }
    }
}
