/*
 * Declares upgrade definitions with a name, a gems flag and a cost, keyed by UpgradeType.
 * UpgradeManager holds them and is reached through a shared instance.
 */
using UnityEngine;


public class UpgradeManager : DefinitionManager<UpgradeDefinition, UpgradeDefinition.UpgradeType>
{
	public static UpgradeManager instance
	{
		get
		{
			return ResourceScriptManager.GetInstance<UpgradeManager>();
		}
	}
}


[System.Serializable]
public class UpgradeDefinition : ManagedDefinition<UpgradeDefinition.UpgradeType>
{
	/// <summary>
	/// Sixteen members, as a SINGLE and an UNLIM pair for each of eight upgrade kinds; each pair
	/// sits in adjacent positions.
	/// </summary>
	public enum UpgradeType
	{
		BIRDSINGLE,
		BIRDUNLIM,
		HEARTSINGLE,
		HEARTUNLIM,
		PIGSINGLE,
		PIGUNLIM,
		VOODOOSINGLE,
		VOODOOUNLIM,
		EXTRASPEARSINGLE,
		EXTRASPEARUNLIM,
		RESURRECTIONSINGLE,
		RESURRECTIONUNLIM,
		MAGICSPEARSINGLE,
		MAGICSPEARUNLIM,
		LAVABOOTSSINGLE,
		LAVABOOTSUNLIM
	}


	public DefaultString nameOfUpgrade;

	public DefaultBool gems;

	public DefaultInt cost;

}
