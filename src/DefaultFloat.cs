/// <summary>
/// The game settings value under name, else defaultedValue.
/// </summary>
[System.Serializable]
public class DefaultFloat
{
	public string name = string.Empty;
	public float defaultedValue;

	public float value
	{
		get
		{
			// The value starts as the default, which is kept when GameSettings is not loaded yet,
			// the key is missing, or the value is not a JSON number (a quoted "1.5" included).
			float result = defaultedValue;
			if (GameSettings.instance != null)
			{
				GameSettings.instance.definition.data.Get(name, ref result);
			}
			return result;
		}
	}

	public static implicit operator float(DefaultFloat setting)
	{
		return setting.value;
	}

	public override string ToString()
	{
		return value.ToString();
	}
}
