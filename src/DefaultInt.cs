/// <summary>
/// The game settings value under name, else defaultedValue.
/// </summary>
[System.Serializable]
public class DefaultInt
{
	public string name = string.Empty;
	public int defaultedValue;

	public int value
	{
		get
		{
			// Before GameSettings.Init has run, only the default can be returned.
			if (GameSettings.instance == null)
			{
				return defaultedValue;
			}
			// A missing key keeps the default, and unlike the float setting, a number written as a
			// JSON string such as "12" is read too.
			return GameSettings.instance.definition.data.GetInt(name, defaultedValue);
		}
	}

	public static implicit operator int(DefaultInt setting)
	{
		return setting.value;
	}

	/// <summary>
	/// This conversion is explicit, so a cast is needed to turn the setting into text.
	/// </summary>
	public static explicit operator string(DefaultInt setting)
	{
		return setting.value.ToString();
	}

	public override string ToString()
	{
		return value.ToString();
	}
}
