using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Runs the tweens of the object it is on, one step per frame with Time.deltaTime
public abstract class ControlTweenAbstract : MonoBehaviour
{
	protected enum TweenType
	{
		Move,
		Scale,
		Color,
		PunchScale,
		PunchRotation,
	}

	private class Tween
	{
		public TweenType m_Type;
		public bool m_Started;
		public bool m_IsLocal;
		public float[] m_From = new float[4];
		public float[] m_To = new float[4];
		public float[] m_Punch = new float[4];
		public AnimationCurve[] m_Curves = new AnimationCurve[4];
		public float m_Time;
		public float m_Speed;
		public float m_Delay;
		public float m_Elapsed;
		public ValnorexTween.EaseType m_EaseType;
		public string m_ColorName;
		public object m_OnComplete;
		public GameObject m_OnCompleteTarget;
	}

	private List<Tween> m_Tweens = new List<Tween>();

	// Stops all the tweens of the object, without calling back
	public static void Stop(GameObject i_Target)
	{
		ControlTweenAbstract l_Runner = i_Target.GetComponent<ControlTweenAbstract>();
		if (l_Runner != null)
		{
			l_Runner.m_Tweens.Clear();
		}
	}

	// Starts a tween on the target; it replaces a running tween of the same type, without calling back
	protected static void Launch(GameObject i_Target, TweenType i_Type, Hashtable i_Hash, string i_ValueKey)
	{
		ControlTweenAbstract l_Runner = i_Target.GetComponent<ControlTweenAbstract>();
		if (l_Runner == null)
		{
			l_Runner = i_Target.AddComponent<ControlTween>();
		}
		Tween l_Tween = new Tween();
		l_Tween.m_Type = i_Type;
		SetValues(l_Tween.m_To, i_Hash[i_ValueKey]);
		l_Tween.m_Time = i_Hash.ContainsKey("time") ? Convert.ToSingle(i_Hash["time"]) : 1f;
		l_Tween.m_Speed = i_Hash.ContainsKey("speed") ? Convert.ToSingle(i_Hash["speed"]) : 0f;
		l_Tween.m_Delay = i_Hash.ContainsKey("delay") ? Convert.ToSingle(i_Hash["delay"]) : 0f;
		l_Tween.m_EaseType = i_Hash.ContainsKey("easetype") ? (ValnorexTween.EaseType)i_Hash["easetype"] : ValnorexTween.EaseType.linear;
		l_Tween.m_IsLocal = i_Hash.ContainsKey("islocal") && (bool)i_Hash["islocal"];
		l_Tween.m_ColorName = i_Hash.ContainsKey("namedcolorvalue") ? (string)i_Hash["namedcolorvalue"] : "_Color";
		l_Tween.m_OnComplete = i_Hash["oncomplete"];
		l_Tween.m_OnCompleteTarget = i_Hash["oncompletetarget"] as GameObject;
		if (i_Hash.ContainsKey("usecurves") && (bool)i_Hash["usecurves"])
		{
			for (int i = 0; i < 4; i++)
			{
				l_Tween.m_Curves[i] = i_Hash["curve" + i] as AnimationCurve;
			}
		}
		l_Runner.m_Tweens.RemoveAll(delegate(Tween i_Other) { return i_Other.m_Type == i_Type; });
		l_Runner.m_Tweens.Add(l_Tween);
	}

	private void Update()
	{
		if (m_Tweens.Count == 0)
		{
			return;
		}
		foreach (Tween l_Tween in m_Tweens.ToArray())
		{
			// a callback may have stopped or replaced it
			if (!m_Tweens.Contains(l_Tween))
			{
				continue;
			}
			l_Tween.m_Elapsed += Time.deltaTime;
			if (l_Tween.m_Elapsed < l_Tween.m_Delay)
			{
				continue;
			}
			if (!l_Tween.m_Started)
			{
				Begin(l_Tween);
			}
			float l_Percent = l_Tween.m_Time <= 0f ? 1f : Math.Min(1f, (l_Tween.m_Elapsed - l_Tween.m_Delay) / l_Tween.m_Time);
			Apply(l_Tween, l_Percent);
			if (l_Percent >= 1f)
			{
				m_Tweens.Remove(l_Tween);
				Complete(l_Tween);
			}
		}
	}

	// Takes the start values when the delay is over
	private void Begin(Tween i_Tween)
	{
		i_Tween.m_Started = true;
		switch (i_Tween.m_Type)
		{
		case TweenType.Move:
			SetValues(i_Tween.m_From, i_Tween.m_IsLocal ? transform.localPosition : transform.position);
			break;
		case TweenType.Scale:
		case TweenType.PunchScale:
			SetValues(i_Tween.m_From, transform.localScale);
			break;
		case TweenType.Color:
			SetValues(i_Tween.m_From, renderer != null ? renderer.material.GetColor(i_Tween.m_ColorName) : ToColor(i_Tween.m_To));
			break;
		}
		if (i_Tween.m_Speed > 0f && i_Tween.m_Type <= TweenType.Color)
		{
			float l_Distance = 0f;
			for (int i = 0; i < 4; i++)
			{
				l_Distance += (i_Tween.m_To[i] - i_Tween.m_From[i]) * (i_Tween.m_To[i] - i_Tween.m_From[i]);
			}
			i_Tween.m_Time = (float)Math.Sqrt(l_Distance) / i_Tween.m_Speed;
		}
	}

	// Sets the values at the given percentage of the tween (the exact end values at 1)
	private void Apply(Tween i_Tween, float i_Percent)
	{
		float l_Eased = Ease(i_Tween.m_EaseType, i_Percent);
		float l_Punch = Punch(i_Percent);
		float[] l_Values = new float[4];
		for (int i = 0; i < 4; i++)
		{
			float l_Factor = i_Percent >= 1f ? 1f : (i_Tween.m_Curves[i] != null ? i_Tween.m_Curves[i].Evaluate(l_Eased) : l_Eased);
			l_Values[i] = i_Tween.m_From[i] + (i_Tween.m_To[i] - i_Tween.m_From[i]) * l_Factor;
		}
		Vector3 l_Vector = new Vector3(l_Values[0], l_Values[1], l_Values[2]);
		Vector3 l_Offset = new Vector3(i_Tween.m_To[0] * l_Punch, i_Tween.m_To[1] * l_Punch, i_Tween.m_To[2] * l_Punch);
		switch (i_Tween.m_Type)
		{
		case TweenType.Move:
			if (i_Tween.m_IsLocal)
			{
				transform.localPosition = l_Vector;
			}
			else
			{
				transform.position = l_Vector;
			}
			break;
		case TweenType.Scale:
			transform.localScale = l_Vector;
			break;
		case TweenType.Color:
			if (renderer != null)
			{
				renderer.material.SetColor(i_Tween.m_ColorName, ToColor(l_Values));
			}
			break;
		case TweenType.PunchScale:
			transform.localScale = new Vector3(i_Tween.m_From[0] + l_Offset.x, i_Tween.m_From[1] + l_Offset.y, i_Tween.m_From[2] + l_Offset.z);
			break;
		case TweenType.PunchRotation:
			transform.Rotate(new Vector3(l_Offset.x - i_Tween.m_Punch[0], l_Offset.y - i_Tween.m_Punch[1], l_Offset.z - i_Tween.m_Punch[2]));
			SetValues(i_Tween.m_Punch, l_Offset);
			break;
		}
	}

	private void Complete(Tween i_Tween)
	{
		if (i_Tween.m_OnComplete is Callback)
		{
			((Callback)i_Tween.m_OnComplete)();
		}
		else if (i_Tween.m_OnComplete is Action)
		{
			((Action)i_Tween.m_OnComplete)();
		}
		else if (i_Tween.m_OnComplete is string)
		{
			(i_Tween.m_OnCompleteTarget != null ? i_Tween.m_OnCompleteTarget : gameObject).SendMessage((string)i_Tween.m_OnComplete);
		}
	}

	private static float Ease(ValnorexTween.EaseType i_EaseType, float i_Value)
	{
		if (i_EaseType != ValnorexTween.EaseType.easeOutBounce)
		{
			return i_Value;
		}
		if (i_Value < 1f / 2.75f)
		{
			return 7.5625f * i_Value * i_Value;
		}
		if (i_Value < 2f / 2.75f)
		{
			i_Value -= 1.5f / 2.75f;
			return 7.5625f * i_Value * i_Value + 0.75f;
		}
		if (i_Value < 2.5f / 2.75f)
		{
			i_Value -= 2.25f / 2.75f;
			return 7.5625f * i_Value * i_Value + 0.9375f;
		}
		i_Value -= 2.625f / 2.75f;
		return 7.5625f * i_Value * i_Value + 0.984375f;
	}

	// Decaying shake of amplitude 1, back to 0 at the end
	private static float Punch(float i_Value)
	{
		if (i_Value <= 0f || i_Value >= 1f)
		{
			return 0f;
		}
		return (float)(Math.Pow(2, -10 * i_Value) * Math.Sin(i_Value * 2 * Math.PI / 0.3f));
	}

	private static void SetValues(float[] o_Values, object i_Value)
	{
		if (i_Value is Vector3)
		{
			Vector3 l_Vector = (Vector3)i_Value;
			o_Values[0] = l_Vector.x;
			o_Values[1] = l_Vector.y;
			o_Values[2] = l_Vector.z;
		}
		else if (i_Value is Color)
		{
			Color l_Color = (Color)i_Value;
			o_Values[0] = l_Color.r;
			o_Values[1] = l_Color.g;
			o_Values[2] = l_Color.b;
			o_Values[3] = l_Color.a;
		}
	}

	private static Color ToColor(float[] i_Values)
	{
		return new Color(i_Values[0], i_Values[1], i_Values[2], i_Values[3]);
	}
}
