using System;
using UnityEngine;
using Logger = junglejoelogger.Logger;

/// <summary>
/// A -1 campaignID or interactionID marks the item as unconfigured; IsValid rejects it.
/// </summary>
[Serializable]
public class IxveroItem : IJSONEntity {

    public int campaignID = -1;
    public int interactionID = -1;
    public string stringParamOne = string.Empty;
    public string stringParamTwo = string.Empty;
    public string stringParamThree = string.Empty;
    public string stringParamFour = string.Empty;
    public string stringParamFive = string.Empty;
    /// <summary>
    /// Kept as strings because they are passed through ReflectiveStrings.GetValue before being
    /// sent.
    /// </summary>
    public string intParamOne = "0";
    public string intParamTwo = "0";
    public string intParamThree = "0";
    public string intParamFour = "0";
    public string url = string.Empty;
    public bool enabled = true;
    
    public bool IsValid() {
        return campaignID != -1 && interactionID != -1 && enabled;
    }
    
    /* Definition Interface */
    public virtual void PopulateFromJSON(JSONWrapper json) {
        json.Get("campaignID", ref campaignID);
        json.Get("interactionID", ref interactionID);
        json.Get("px1", ref stringParamOne);
        json.Get("px2", ref stringParamTwo);
        json.Get("px3", ref stringParamThree);
        json.Get("px4", ref stringParamFour);
        json.Get("px5", ref stringParamFive);
        json.Get("px6", ref intParamOne);
        json.Get("px7", ref intParamTwo);
        json.Get("px8", ref intParamThree);
        json.Get("px9", ref intParamFour);

        json.Get("enabled", ref enabled);
        json.Get("url", ref url);
    }
}

// The data for definitions for tracking is extended here as we 
// don't want the ixvero data containing an extra [name] field
public class IxveroItemDefinition : IxveroItem {
    public string name = string.Empty;

    /// <summary>
    /// Adds the name used by GetIxveroItem to look up a definition.
    /// </summary>
    public override void PopulateFromJSON(JSONWrapper json) {
        base.PopulateFromJSON(json);
        json.Get("name", ref name);
    }
    
}
