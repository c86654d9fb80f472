/*
 * Declares per-character definition data: name, male flag, cost, max spears, lives, power and
 * power grade. UnitManager looks these definitions up by UnitType and is reached through a shared
 * instance.
 */
using UnityEngine;

public class UnitManager : DefinitionManager<UnitDefinition, UnitDefinition.UnitType>
{
	public static UnitManager instance
	{
		get
		{
			return ResourceScriptManager.GetInstance<UnitManager>();
		}
	}
}


[System.Serializable]
public class UnitDefinition : ManagedDefinition<UnitDefinition.UnitType>
{
	/// <summary>
	/// Order matters: other code casts indexes to UnitType, such as the face prefab index and the
	/// selected character, so 0 is CHAR1.
	/// </summary>
	public enum UnitType
	{
		CHAR1, CHAR2, CHAR3, CHAR4, CHAR5, CHAR6, CHAR7, CHAR8, CHAR9, CHAR10, CHAR11, CHAR12, CHAR13, CHAR14, CHAR15, CHAR16, CHAR17, CHAR18, CHAR19, CHAR20, CHAR21, CHAR22, CHAR23, CHAR24
	}


	public DefaultString nameOfChar;

	public DefaultBool male;

	public DefaultInt cost;

	public DefaultInt maxSpears;

	public DefaultInt lives;	

	public DefaultInt power;
	public DefaultInt powerGrade;



}
