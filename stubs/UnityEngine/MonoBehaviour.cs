// Stand-in for Unity's MonoBehaviour (UnityEngine): script base with coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator i_Routine) { return Player.StartCoroutine(this, i_Routine, null); }
		public Coroutine StartCoroutine(string i_Method) { return StartCoroutine(i_Method, null, false); }
		public Coroutine StartCoroutine(string i_Method, object i_Value) { return StartCoroutine(i_Method, i_Value, true); }
		Coroutine StartCoroutine(string i_Method, object i_Value, bool i_HasValue)
		{
			object l_Routine;
			if (!Player.Call(this, i_Method, i_Value, i_HasValue, out l_Routine) || !(l_Routine is IEnumerator))
			{
				Debug.LogError("Coroutine '" + i_Method + "' couldn't be started! (" + name + ")");
				return null;
			}
			return Player.StartCoroutine(this, (IEnumerator)l_Routine, i_Method);
		}
		public void StopCoroutine(string i_Method) { Player.StopCoroutines(this, i_Method); }
		public void StopAllCoroutines() { Player.StopCoroutines(this, null); }

		public void Invoke(string i_Method, float i_Time) { Player.AddInvoke(this, i_Method, i_Time); }
		public void CancelInvoke(string i_Method) { Player.CancelInvoke(this, i_Method); }
	}
}
