/*
 * Builds one shared settings object from the GameSettings text asset, filling the game and build
 * settings from the same JSON, then raises gameSettingsUpdated.
 */
using UnityEngine;

public class GameSettings
{
	public delegate void GameSettingsDelegate();
	public static event GameSettingsDelegate gameSettingsUpdated;

	public static GameSettings instance;

	public GameSettingsDefinition definition = new GameSettingsDefinition();
	public BuildSettings buildSettings = new BuildSettings();

	/// <summary>
	/// Loads Resources/GameSettings once; later calls do nothing.
	/// </summary>
	public static void Init()
	{
		if (instance != null)
		{
			return;
		}

		instance = new GameSettings();

		TextAsset asset = Resources.Load("GameSettings") as TextAsset;
		// A missing asset gives an empty wrapper, so every setting keeps its default.
		JSONWrapper json = new JSONWrapper(asset != null ? asset.text : string.Empty);
		instance.definition.PopulateFromJSON(json);
		instance.buildSettings.PopulateFromJSON(json);

		// The event fires only on the first Init; handlers added after that never receive it.
		if (gameSettingsUpdated != null)
		{
			gameSettingsUpdated();
		}
	}
}
