using System.Collections.Generic;

/// <summary>
/// Each registered key in a text is replaced with its getter's value at the time of GetValue.
/// </summary>
public static class ReflectiveStrings
{
	public delegate string StringGetter();

	private static Dictionary<string, StringGetter> getters = new Dictionary<string, StringGetter>();

	public static void Add(string key, StringGetter getter)
	{
		getters[key] = getter;
	}

	public static string GetValue(string text)
	{
		if (text == null)
		{
			return string.Empty;
		}

		foreach (KeyValuePair<string, StringGetter> pair in getters)
		{
			if (text.Contains(pair.Key))
			{
				text = text.Replace(pair.Key, pair.Value());
			}
		}
		return text;
	}
}
