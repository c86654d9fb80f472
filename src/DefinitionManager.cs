/*
 * Maps an enum value to its definition, loading the list lazily from a JSON text asset named after
 * the concrete manager subclass.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// Definitions come from Resources/[manager class name], loaded on first look-up when none are set.
/// </summary>
public class DefinitionManager<TDef, TEnum> : MonoBehaviour where TDef : ManagedDefinition<TEnum>
{
	public List<TDef> definitions;

	public TDef GetDefinitionByType(TEnum type)
	{
		if (definitions == null || definitions.Count == 0)
		{
			LoadDefinitions();
		}

		// This is a linear search: the first definition whose type matches wins, and an unmatched
		// type returns null.
		foreach (TDef definition in definitions)
		{
			if (definition.type.Equals(type))
			{
				return definition;
			}
		}
		return null;
	}

	void LoadDefinitions()
	{
		TextAsset asset = Resources.Load(GetType().Name) as TextAsset;
		JsonSerializerOptions options = new JsonSerializerOptions();
		// Definitions keep their data in public fields, which System.Text.Json skips unless
		// IncludeFields is set.
		options.IncludeFields = true;
		// Enum values may be written in the asset as names as well as numbers.
		options.Converters.Add(new JsonStringEnumConverter());
		definitions = JsonSerializer.Deserialize<List<TDef>>(asset.text, options);
	}
}
