using System.Collections.Generic;
using UnityEngine;

// Camera-relative sizing: the sprite size is a percent of the camera's view, and anchored objects
// are placed on the view (orthographic camera: view height = 2 * orthographicSize)
public class StyleSheet : MonoBehaviour
{
	public enum Position
	{
		None,
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	public Camera oCamera;
	// Size in percent of the camera's view width (of its view height when only KeepRatioY)
	public float width = 10f;
	// KeepRatioX: square, sized on the view width; KeepRatioY: square, sized on the view height; neither: stretched on both
	public bool KeepRatioX = true;
	public bool KeepRatioY = false;
	// Anchor on the camera's view (None: the object is not moved)
	public Position m_DisplayPosition = Position.None;
	// Depth in front of the camera plane and margins in fractions of the view
	public int zIndex;
	public float Margin_left;
	public float Margin_top;

	private List<StyleSheet> m_Children = new List<StyleSheet>();

	public float Width
	{
		get { return width; }
		set { width = value; }
	}

	public Position DisplayPosition
	{
		get { return m_DisplayPosition; }
	}

	void Start()
	{
		SetStyleSheet();
	}

	public void SetCameraRecursivly(Camera i_Camera)
	{
		oCamera = i_Camera;
		m_Children.Clear();
		AddChildren(transform);
		foreach (StyleSheet l_Child in m_Children)
		{
			l_Child.SetCameraRecursivly(i_Camera);
		}
		SetStyleSheet();
	}

	public void SetStyleSheet()
	{
		if (oCamera == null)
		{
			return;
		}
		float l_Width = GetTileWidth(width, oCamera);
		float l_Height = GetTileHeight(width, oCamera);
		if (KeepRatioX)
		{
			l_Height = l_Width;
		}
		else if (KeepRatioY)
		{
			l_Width = l_Height;
		}
		PackedSprite l_Sprite = GetComponent<PackedSprite>();
		if (l_Sprite != null)
		{
			l_Sprite.width = l_Width;
			l_Sprite.height = l_Height;
		}
		if (m_DisplayPosition != Position.None)
		{
			transform.position = GetButtonPosWithMargin(oCamera, m_DisplayPosition, zIndex + 10f, Margin_left, 0f, 0f, Margin_top);
		}
	}

	public void ResetStyleSheet(bool i_Recursive)
	{
		SetStyleSheet();
		if (i_Recursive)
		{
			foreach (StyleSheet l_Child in m_Children)
			{
				l_Child.ResetStyleSheet(true);
			}
		}
	}

	public void RemoveChildFromList(StyleSheet i_Child)
	{
		m_Children.Remove(i_Child);
	}

	// Nearest StyleSheets below this one (each handles its own children)
	private void AddChildren(Transform i_Parent)
	{
		for (int i = 0; i < i_Parent.childCount; i++)
		{
			Transform l_Child = i_Parent.GetChild(i);
			StyleSheet l_Sheet = l_Child.GetComponent<StyleSheet>();
			if (l_Sheet != null)
			{
				m_Children.Add(l_Sheet);
			}
			else
			{
				AddChildren(l_Child);
			}
		}
	}

	public static float GetTileWidth(float i_Percent, Camera i_Camera)
	{
		return GetTileHeight(i_Percent, i_Camera) * Screen.width / Screen.height;
	}

	public static float GetTileHeight(float i_Percent, Camera i_Camera)
	{
		return i_Percent / 100f * 2f * i_Camera.orthographicSize;
	}

	// World point of an anchor of the camera's view, moved by margins (fractions of the view) and the depth from the camera
	public static Vector3 GetButtonPosWithMargin(Camera i_Camera, Position i_Position, float i_Depth, float i_Left, float i_Right, float i_Bottom, float i_Top)
	{
		int l_Anchor = i_Position == Position.None ? (int)Position.Center - 1 : (int)i_Position - 1;
		float l_ViewWidth = GetTileWidth(100f, i_Camera);
		float l_ViewHeight = GetTileHeight(100f, i_Camera);
		Vector3 l_Position = i_Camera.transform.position;
		switch (l_Anchor % 3)
		{
		case 0:
			l_Position.x += (i_Left - 0.5f) * l_ViewWidth;
			break;
		case 1:
			l_Position.x += (i_Left - i_Right) * l_ViewWidth;
			break;
		default:
			l_Position.x += (0.5f - i_Right) * l_ViewWidth;
			break;
		}
		switch (l_Anchor / 3)
		{
		case 0:
			l_Position.y += (0.5f - i_Top) * l_ViewHeight;
			break;
		case 1:
			l_Position.y += (i_Bottom - i_Top) * l_ViewHeight;
			break;
		default:
			l_Position.y += (i_Bottom - 0.5f) * l_ViewHeight;
			break;
		}
		l_Position.z += i_Depth;
		return l_Position;
	}
}
