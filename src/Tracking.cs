using UnityEngine;

/// <summary>
/// Sends named analytics events through Ixvero. Each method logs a warning and asks
/// GameSettings.instance.definition for the IxveroItem configured under the name. On a match it
/// fills in its parameters and tracks the item. GameSettings and Ixvero must already be
/// initialized.
/// </summary>
public static class Tracking
{
	/// <summary>
	/// Nothing is sent when GetIxveroItem finds no item for the name. Every call is also logged as
	/// a warning.
	/// </summary>
	public static void TrackThis(string trackingName)
	{
		Debug.LogWarning("TrackThis   :   trackingName = " + trackingName);
		IxveroItem newRaw = new IxveroItem();
		// The lookup fills the fresh item through the ref parameter and returns whether the name
		// was found.
		if(GameSettings.instance.definition.GetIxveroItem(ref newRaw, trackingName))
		{
			Ixvero.Track(newRaw);
		}

	}

	/// <summary>
	/// The int is sent as a string in intParamOne, so 42 becomes "42"; an unknown name sends
	/// nothing.
	/// </summary>
	public static void TrackThisWithInt(string trackingName, int intToPass)
	{
		Debug.LogWarning("TrackThisWithInt   :   trackingName = " + trackingName + "     intToPass = " + intToPass);
		IxveroItem newRaw = new IxveroItem();
		if(GameSettings.instance.definition.GetIxveroItem(ref newRaw, trackingName))
		{
			// Parameters are written after the lookup, so they replace any value the definition
			// gave these fields.
			newRaw.intParamOne = intToPass.ToString();			
			Ixvero.Track(newRaw);
		}
	}

	/// <summary>
	/// The string goes into stringParamOne; an unknown name sends nothing.
	/// </summary>
	public static void TrackThisWithString(string trackingName, string stringToPass)
	{
		Debug.LogWarning("TrackThisWithString   :   trackingName = " + trackingName + "     stringToPass = " + stringToPass);
		IxveroItem newRaw = new IxveroItem();
		if(GameSettings.instance.definition.GetIxveroItem(ref newRaw, trackingName))
		{
			newRaw.stringParamOne = stringToPass;			
			Ixvero.Track(newRaw);
		}
	}

	/// <summary>
	/// Sets both stringParamOne and intParamOne on the same item before tracking.
	/// </summary>
	public static void TrackThisWithStringInt(string trackingName, string stringToPass, int intToPass)
	{
		// The log shows the int before the string, while the parameters are still set by argument
		// role.
		Debug.LogWarning("TrackThisWithStringInt   :   trackingName = " + trackingName + "     intToPass = " + intToPass  + "     stringToPass = " + stringToPass);
		IxveroItem newRaw = new IxveroItem();
		if(GameSettings.instance.definition.GetIxveroItem(ref newRaw, trackingName))
		{
			newRaw.stringParamOne = stringToPass;			
			newRaw.intParamOne = intToPass.ToString();			
			Ixvero.Track(newRaw);
		}
	}

	/// <summary>
	/// The first string is sent in stringParamOne, the second in stringParamTwo.
	/// </summary>
	public static void TrackThisWithTwoStrings(string trackingName, string stringToPass1, string stringToPass2)
	{
		Debug.LogWarning("TrackThisWithTwoStrings   :   trackingName = " + trackingName + "     stringToPass1 = " + stringToPass1 + "     stringToPass2 = " + stringToPass2);
		IxveroItem newRaw = new IxveroItem();
		if(GameSettings.instance.definition.GetIxveroItem(ref newRaw, trackingName))
		{
			newRaw.stringParamOne = stringToPass1;			
			newRaw.stringParamTwo = stringToPass2;			
			Ixvero.Track(newRaw);
		}
	}


}
