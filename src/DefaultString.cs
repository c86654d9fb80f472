/// <summary>
/// The game settings value under name, else defaultedValue.
/// </summary>
[System.Serializable]
public class DefaultString
{
	public string name = string.Empty;
	public string defaultedValue = string.Empty;

	public string value
	{
		get
		{
			string result = defaultedValue;
			if (GameSettings.instance != null)
			{
				// A JSON string is taken as it is, and any other non-null value as its raw text,
				// so 5 reads as "5"; null or missing keeps the default.
				GameSettings.instance.definition.data.Get(name, ref result);
			}
			return result;
		}
	}

	public static implicit operator string(DefaultString setting)
	{
		return setting.value;
	}

	public override string ToString()
	{
		return value;
	}
}
