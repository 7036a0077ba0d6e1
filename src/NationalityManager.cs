/*
 * Register or UpdateNationalData replaces the whole table from the resource, and FindNationality
 * answers from it, so lookups before loading find nothing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Country code to flag icon path, read from Resources "Config/Nationality" (a JSON object).
/// </summary>
public class NationalityManager : Singleton<NationalityManager>
{
    private Dictionary<string, string> nationalities = new Dictionary<string, string>();

    public void Register()
    {
        UpdateNationalData();
    }

    public void UpdateNationalData()
    {
        TextAsset text = ResourceManager.Load<TextAsset>("Config/Nationality");
        if (text != null)
        {
            // A JSON body that reads as null leaves an empty table; a missing resource keeps the
            // previous one.
            nationalities = Json.DeserializeJson<Dictionary<string, string>>(text.text) ?? new Dictionary<string, string>();
        }
    }

    public string FindNationality(string code)
    {
        string path;
        // Unknown codes give null.
        return nationalities.TryGetValue(code, out path) ? path : null;
    }
}
