using UnityEngine;

public static class Custom
{
	/// <summary>
	/// "mm:ss.ff", hundredths cut: 62.349 shows 01:02.34.
	/// </summary>
	public static string FormatTime (float seconds)
	{
		int hundredths = (int)decimal.Floor ((decimal)seconds * 100);
		return string.Format ("{0:00}:{1:00}.{2:00}", hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
	}

	public static string GetFirstName (string name)
	{
		if (name == null)
			return string.Empty;
		return name.Trim ().Split (' ')[0];
	}

	/// <summary>
	/// True when a character is outside printable ASCII, which the label font cannot show.
	/// </summary>
	public static bool HasInvalidChar (string text)
	{
		foreach (char c in text)
		{
			if (c < ' ' || c > '~')
				return true;
		}
		return false;
	}

	/// <summary>
	/// The transform of that name in root and its descendants, or null.
	/// </summary>
	public static Transform SearchHierarchyForBone (Transform root, string name)
	{
		if (root.name == name)
			return root;
		for (int i = 0; i < root.childCount; i++)
		{
			Transform found = SearchHierarchyForBone (root.GetChild (i), name);
			if (found != null)
				return found;
		}
		return null;
	}

	public static void DebugLog (string message)
	{
		Debug.Log (message);
	}
}
