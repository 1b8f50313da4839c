using System.Collections;

public static class ValnorexTween
{
	public enum EaseType
	{
		linear,
		easeOutBounce,
	}

	// Builds a Hashtable from name, value pairs
	public static Hashtable Hash(params object[] i_Args)
	{
		Hashtable l_Hash = new Hashtable(i_Args.Length / 2);
		for (int i = 0; i + 1 < i_Args.Length; i += 2)
		{
			l_Hash[i_Args[i]] = i_Args[i + 1];
		}
		return l_Hash;
	}
}
