using System.Collections.Generic;
using UnityEngine;

// Keeps inactive copies of prefabs (children of the persistent application object) to reuse them
public class PoolManager : MonoBehaviour
{
	private static PoolManager s_Instance;
	public static PoolManager Instance
	{
		get { return s_Instance; }
	}

	private Dictionary<string, Object> m_Prefabs = new Dictionary<string, Object>();
	private Dictionary<string, List<GameObject>> m_Pooled = new Dictionary<string, List<GameObject>>();
	private Dictionary<GameObject, string> m_Types = new Dictionary<GameObject, string>();

	void Awake()
	{
		s_Instance = this;
	}

	void OnDestroy()
	{
		if (s_Instance == this)
		{
			s_Instance = null;
		}
	}

	// Loads Resources "category/name", keeps qty inactive copies, then calls back with the name
	public void AddPrefabToPool(string i_Category, string i_Name, Callback<string> i_Callback, int i_Qty)
	{
		Data.Load(i_Category, i_Name, typeof(GameObject), delegate(string i_Id, Object i_Prefab)
		{
			if (i_Prefab != null)
			{
				m_Prefabs[i_Id] = i_Prefab;
				List<GameObject> l_List = GetList(i_Id);
				while (l_List.Count < i_Qty)
				{
					l_List.Add(Store(Create(i_Id)));
				}
			}
			if (i_Callback != null)
			{
				i_Callback(i_Id);
			}
		});
	}

	public GameObject GetObjectForType(string i_Name, bool i_OnlyPooled)
	{
		List<GameObject> l_List = GetList(i_Name);
		GameObject l_Object;
		if (l_List.Count > 0)
		{
			l_Object = l_List[l_List.Count - 1];
			l_List.RemoveAt(l_List.Count - 1);
		}
		else if (!i_OnlyPooled && m_Prefabs.ContainsKey(i_Name))
		{
			l_Object = Create(i_Name);
		}
		else
		{
			return null;
		}
		l_Object.transform.parent = null;
		l_Object.SetActive(true);
		AbstractPoolObject l_PoolObject = l_Object.GetComponent<AbstractPoolObject>();
		if (l_PoolObject != null)
		{
			l_PoolObject.OnUnpool();
		}
		return l_Object;
	}

	public GameObject GetObjectForType(string i_Name, Vector3 i_Position, Quaternion i_Rotation, bool i_OnlyPooled)
	{
		GameObject l_Object = GetObjectForType(i_Name, i_OnlyPooled);
		if (l_Object != null)
		{
			l_Object.transform.position = i_Position;
			l_Object.transform.rotation = i_Rotation;
		}
		return l_Object;
	}

	// Gives an object back to the pool: OnPool, then deactivated and kept for reuse
	public void PoolObject(GameObject i_Object)
	{
		string l_Name;
		if (!m_Types.TryGetValue(i_Object, out l_Name))
		{
			l_Name = i_Object.name;
			m_Types[i_Object] = l_Name;
		}
		List<GameObject> l_List = GetList(l_Name);
		if (l_List.Contains(i_Object))
		{
			return;
		}
		AbstractPoolObject l_PoolObject = i_Object.GetComponent<AbstractPoolObject>();
		if (l_PoolObject != null)
		{
			l_PoolObject.OnPool();
		}
		l_List.Add(Store(i_Object));
	}

	// Destroys every pooled object and forgets the prefabs
	public void ClearPool()
	{
		foreach (List<GameObject> l_List in m_Pooled.Values)
		{
			foreach (GameObject l_Object in l_List)
			{
				Destroy(l_Object);
			}
		}
		m_Pooled.Clear();
		m_Prefabs.Clear();
		m_Types.Clear();
	}

	private List<GameObject> GetList(string i_Name)
	{
		List<GameObject> l_List;
		if (!m_Pooled.TryGetValue(i_Name, out l_List))
		{
			l_List = new List<GameObject>();
			m_Pooled.Add(i_Name, l_List);
		}
		return l_List;
	}

	private GameObject Create(string i_Name)
	{
		GameObject l_Object = Instantiate(m_Prefabs[i_Name]) as GameObject;
		m_Types[l_Object] = i_Name;
		return l_Object;
	}

	private GameObject Store(GameObject i_Object)
	{
		i_Object.SetActive(false);
		i_Object.transform.parent = transform;
		return i_Object;
	}
}
