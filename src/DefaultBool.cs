/// <summary>
/// The game settings value under name, else defaultedValue.
/// </summary>
[System.Serializable]
public class DefaultBool
{
	public string name = string.Empty;
	public bool defaultedValue;

	public bool value
	{
		get
		{
			// With no GameSettings instance, the default is returned without any lookup.
			if (GameSettings.instance == null)
			{
				return defaultedValue;
			}
			return GameSettings.instance.definition.data.GetBool(name, defaultedValue);
		}
	}

	/// <summary>
	/// Each conversion reads value again, so nothing is cached in this object.
	/// </summary>
	public static implicit operator bool(DefaultBool setting)
	{
		return setting.value;
	}

	public override string ToString()
	{
		return value.ToString();
	}
}
