/*
 * Property attribute holding a label string, "Type" unless the constructor argument replaces it.
 */
using UnityEngine;

public class EnumFlagsAttribute : PropertyAttribute
{
    public string typeName = "Type";

    public EnumFlagsAttribute(string label)
    {
        typeName = label;
    }

    public EnumFlagsAttribute()
    { 
    
    }
}
