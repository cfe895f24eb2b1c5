/*
 * Serializable panel entry that holds a panel type name and path, and turns the name into
 * UIPanelType after deserialization.
 */
using System;
using UnityEngine;

[Serializable]
public class UIPanelInfo : ISerializationCallbackReceiver
{
    [NonSerialized]
    public UIPanelType panelType;
    public string panelTypeString;
    public string path;

    public void OnAfterDeserialize()
    {
        // Enum.Parse is case-sensitive here and throws for a name that UIPanelType lacks.
        panelType = (UIPanelType)Enum.Parse(typeof(UIPanelType), panelTypeString);
    }

    public void OnBeforeSerialize()
    {
    }
}
