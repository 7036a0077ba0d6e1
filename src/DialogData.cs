/*
 * Loads a table of dialog entries keyed by int, and splits each entry's turn-in or fail text on
 * '#' into pages that each carry a content string and a button label.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogData
{

    public static Dictionary<int, DialogUnit> dialogDic = null;
    ~DialogData()
    {
        if (dialogDic != null)
        {
            dialogDic.Clear();
        }
    }
    public static void LoadTable()
    {
        // Replaces the whole static dictionary, which stays null until this runs.
        dialogDic = ReadTable.Read<Dictionary<int, DialogUnit>>("DialogTable");
    }
}
public class DialogUnit
{

    public int puzzle_ID;
    public string turnIn_text;
    public string fail_text;
    public string OpenWindowName;
    public DialogStrcut[] GetTurnInText()
    {
        return GetDialogContent(turnIn_text);
    }
    public DialogStrcut[] GetFailText()
    {
        return GetDialogContent(fail_text);
    }

    private DialogStrcut[] GetDialogContent(string text)
    {
        // A "/#" pair is an escaped literal '#'. It is swapped for a placeholder before the split
        // and restored after, so "a/#b#c" becomes the pages "a#b" and "c".
        text = text.Replace("/#", ";;;;;");
        string[] content = text.Split('#');
        DialogStrcut[] contents = new DialogStrcut[content.Length];
        for (int i = 0; i < contents.Length; i++)
        {
            contents[i] = new DialogStrcut(content[i].Replace(";;;;;", "#"));
        }
        return contents;
    }
}

public class DialogStrcut
{
    public string content;
    public string btnText;
    public DialogStrcut(string Text)
    {
        string[] strArray = ZenretecTools.GetStrFromRichText(Text);
        content = strArray[0];
        btnText = strArray[1];
        if (btnText.Trim() == "")
        {
            btnText = "Continue";
        }
    }
}
