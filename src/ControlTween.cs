using System.Collections;
using UnityEngine;

public class ControlTween : ControlTweenAbstract
{
	public void MoveTo(GameObject i_Target, Hashtable i_Hash)
	{
		Launch(i_Target, TweenType.Move, i_Hash, "position");
	}

	public void ScaleTo(GameObject i_Target, Hashtable i_Hash)
	{
		Launch(i_Target, TweenType.Scale, i_Hash, "scale");
	}

	public void ColorTo(GameObject i_Target, Hashtable i_Hash)
	{
		Launch(i_Target, TweenType.Color, i_Hash, "color");
	}

	public void PunchScale(GameObject i_Target, Hashtable i_Hash)
	{
		Launch(i_Target, TweenType.PunchScale, i_Hash, "amount");
	}

	public void PunchRotation(GameObject i_Target, Vector3 i_Amount, float i_Time)
	{
		PunchRotation(i_Target, ValnorexTween.Hash("amount", i_Amount, "time", i_Time));
	}

	public void PunchRotation(GameObject i_Target, Hashtable i_Hash)
	{
		Launch(i_Target, TweenType.PunchRotation, i_Hash, "amount");
	}
}
