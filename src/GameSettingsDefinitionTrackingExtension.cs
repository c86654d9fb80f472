/*
 * Looks up a tracking definition by name in the settings data's "tracking" list and writes the
 * first match into the ref argument.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GameSettingsDefinitionTrackingExtension {
    public static bool GetIxveroItem(this GameSettingsDefinition settings, ref IxveroItem definition, string name) {
        List<IxveroItemDefinition> items = new List<IxveroItemDefinition>();
        
        if (!settings.data.Get<IxveroItemDefinition>("tracking", ref items))
            return false;
        
        foreach (IxveroItemDefinition item in items) {
            if (item.name == name) {
                definition = item;
                return true;
            }
        }
        
        // Returning false leaves the ref argument unchanged, whether the list is missing or
        // nothing matched.
        return false;
    }
}
