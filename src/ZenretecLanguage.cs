/*
 * Looks up short UI strings by a numeric node id and the current language type. init fills node 0
 * with the English and Chinese "has harvested" text. GetTranslation falls back to a message naming
 * the id when there is no entry. Farm_has_harvested_system returns the same text through a switch
 * instead of the tables.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZenretecLanguage : MonoBehaviour
{
    private Dictionary<LanguageType, string> language = new Dictionary<LanguageType, string>();
    private Dictionary<int, Dictionary<LanguageType, string>> languageDictionary = new Dictionary<int, Dictionary<LanguageType, string>>();
    public LanguageType type;

    public static ZenretecLanguage instance;

    public enum LanguageType { 
        english,
        chinese
    }
    
    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        // Clears the static reference and both tables so nothing is kept after the object is
        // destroyed.
        instance = null;
        if (language != null)
        {
            language.Clear();
        }
        if (languageDictionary != null)
        {
            languageDictionary.Clear();
        }
    }

    /// <summary>
    /// Uses Dictionary.Add, so a second call throws on the existing keys.
    /// </summary>
    public void init(LanguageType type) {
        language.Add(LanguageType.english, " has harvested ");
        language.Add(LanguageType.chinese, " 收获 ");
        languageDictionary.Add(0, language);
    }

    public string GetTranslation(int LanguageNode) {
        if (languageDictionary.ContainsKey(LanguageNode) && languageDictionary[LanguageNode].ContainsKey(type)) {
            return languageDictionary[LanguageNode][type];
        }
        // For example, GetTranslation(1) returns "The 1 was null", since only node 0 is filled.
        return "The " + LanguageNode + " was null";
    }

    private const string farm_has_harvested_system = "farm_has_harvested_system";
    private const string farm_has_planted_system = "farm_has_planted_system";

    /// <summary>
    /// Node ids for GetTranslation; after init only 0 has an entry.
    /// </summary>
    public const int FARM_HAS_HARVESTED_SYSTEM = 0;
    public const int FARM_HAS_PLANTED_SYSTEM = 1;
    public const int FACTORY_MACHINE_READY = 2;
    public const int FACTORY_PRODUCT_READY = 3;
    public const int FACTORY_MACHINE_BUSY = 4;
    /// <summary> 农场准备收获，系统提示
    /// </summary>
    public string Farm_has_harvested_system {

        get {
            switch(type){
              case LanguageType.english:
                    return " has harvested ";
              case LanguageType.chinese:
                    return " 收获 ";
                // Any other type falls back to the English text.
                default:
                    return " has harvested ";
            }
        }
    }
}
