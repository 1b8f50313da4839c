// Stand-in for EZGUI's UIScrollList (UI library): a horizontal list of items, scrolled by dragging, snapping to the nearest item.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
	public delegate void ItemSnappedDelegate(IUIListObject i_Item);
	public delegate GameObject CreateItemDelegate(int i_Index);

	// World distance between two items.
	public float itemSpacing = 1f;
	// World size of the area that shows the items (and takes the drags).
	public Vector2 viewableArea = new Vector2(6f, 3f);
	private List<IUIListObject> m_Items = new List<IUIListObject>();
	private ItemSnappedDelegate m_ItemSnapped;
	private CreateItemDelegate m_CreateItem;
	private int m_WindowSize;
	private int m_LastIndex = -1;
	private float m_ScrollPos;
	private int m_SnappedIndex = -1;


	// As EZGUI: a list without a collider gets one over its viewable area, so it can be dragged.
	void Start()
	{
		if (collider == null)
		{
			gameObject.AddComponent<BoxCollider>().size = new Vector3(viewableArea.x, viewableArea.y, 0.001f);
		}
	}

	public int Count
	{
		get { return m_CreateItem != null ? m_LastIndex + 1 : m_Items.Count; }
	}

	public int SnappedIndex
	{
		get { return m_SnappedIndex; }
	}

	// The items that exist now (all of them, or the window of a dynamic list).
	public List<IUIListObject> Items
	{
		get { return m_Items; }
	}

	public IUIListObject GetItem(int i_Index)
	{
		return m_Items.Find(l_Item => l_Item.Index == i_Index);
	}

	public IUIListObject AddItem(GameObject i_Object)
	{
		IUIListObject l_Item = Wrap(i_Object, m_Items.Count);
		m_Items.Add(l_Item);
		PositionItems();
		return l_Item;
	}

	// Dynamic list of i_LastIndex + 1 items of which only i_WindowSize exist at a time, made by i_Create.
	public void SetupScroll(int i_StartIndex, int i_WindowSize, int i_LastIndex, CreateItemDelegate i_Create, float i_ScrollPos)
	{
		m_CreateItem = i_Create;
		m_WindowSize = i_WindowSize;
		m_LastIndex = i_LastIndex;
		m_ScrollPos = i_StartIndex * itemSpacing + i_ScrollPos;
		UpdateWindow(i_StartIndex);
		PositionItems();
	}

	public void SetSelectedItem(int i_Index)
	{
	}

	public void ScrollToItem(int i_Index, float i_ScrollTime)
	{
		if (Count == 0)
		{
			return;
		}
		i_Index = Mathf.Clamp(i_Index, 0, Count - 1);
		m_ScrollPos = i_Index * itemSpacing;
		if (m_CreateItem != null)
		{
			UpdateWindow(i_Index - m_WindowSize / 2);
		}
		PositionItems();
		m_SnappedIndex = i_Index;
		if (m_ItemSnapped != null)
		{
			m_ItemSnapped(GetItem(i_Index));
		}
	}

	public void AddItemSnappedDelegate(ItemSnappedDelegate i_Del)
	{
		m_ItemSnapped += i_Del;
	}

	public void RemoveItemSnappedDelegate(ItemSnappedDelegate i_Del)
	{
		m_ItemSnapped -= i_Del;
	}

	// Called by the UIManager with the events of a pointer that pressed this list (or one of its items).
	public void OnInput(POINTER_INFO i_Ptr)
	{
		if (i_Ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG && i_Ptr.camera != null)
		{
			Vector3 l_From = i_Ptr.camera.ScreenToWorldPoint(i_Ptr.devicePos - i_Ptr.inputDelta);
			Vector3 l_To = i_Ptr.camera.ScreenToWorldPoint(i_Ptr.devicePos);
			m_ScrollPos = Mathf.Clamp(m_ScrollPos - (l_To.x - l_From.x), 0f, Mathf.Max(0, Count - 1) * itemSpacing);
			PositionItems();
		}
		else if (i_Ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || i_Ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || i_Ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			ScrollToItem(Mathf.RoundToInt(m_ScrollPos / itemSpacing), 0f);
		}
	}

	private IUIListObject Wrap(GameObject i_Object, int i_Index)
	{
		IUIListObject l_Item = i_Object.GetComponent<UIListItemContainer>();
		if (l_Item == null)
		{
			l_Item = i_Object.AddComponent<UIListItemContainer>();
		}
		l_Item.Index = i_Index;
		i_Object.transform.parent = transform;
		return l_Item;
	}

	// Keeps the items of indices [i_First, i_First + m_WindowSize) of a dynamic list; the others are hidden and let go.
	private void UpdateWindow(int i_First)
	{
		i_First = Mathf.Clamp(i_First, 0, Mathf.Max(0, m_LastIndex + 1 - m_WindowSize));
		int l_End = Mathf.Min(i_First + m_WindowSize, m_LastIndex + 1);
		for (int l_i = m_Items.Count - 1; l_i >= 0; l_i--)
		{
			if (m_Items[l_i].Index < i_First || m_Items[l_i].Index >= l_End)
			{
				m_Items[l_i].gameObject.SetActive(false);
				m_Items.RemoveAt(l_i);
			}
		}
		for (int l_Index = i_First; l_Index < l_End; l_Index++)
		{
			if (GetItem(l_Index) == null)
			{
				GameObject l_Object = m_CreateItem(l_Index);
				if (l_Object != null)
				{
					m_Items.Add(Wrap(l_Object, l_Index));
				}
			}
		}
		m_Items.Sort((l_A, l_B) => l_A.Index.CompareTo(l_B.Index));
	}

	private void PositionItems()
	{
		foreach (IUIListObject l_Item in m_Items)
		{
			l_Item.gameObject.transform.localPosition = new Vector3(l_Item.Index * itemSpacing - m_ScrollPos, 0f, 0f);
		}
	}
}
