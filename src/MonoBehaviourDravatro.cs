using UnityEngine;

public class MonoBehaviourDravatro : MonoBehaviour
{
}
