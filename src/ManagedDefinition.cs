/// <summary>
/// Base for definitions that DefinitionManager finds by their enum type field.
/// </summary>
[System.Serializable]
public class ManagedDefinition<TEnum>
{
	public TEnum type;
}
