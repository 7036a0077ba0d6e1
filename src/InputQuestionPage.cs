using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A question answered by typing: the answer is the text typed; it can be sent once it is not empty.</summary>
public class InputQuestionPage : MonoBehaviour
{
    public InputField input;
    public List<string> answers = new List<string>();

    public void init(QuestionData data, Action<bool> canSubmit)
    {
        answers.Clear();
        input.text = "";
        input.onValueChanged.RemoveAllListeners();
        input.onValueChanged.AddListener(text =>
        {
            answers.Clear();
            answers.Add(text);
            canSubmit(!string.IsNullOrEmpty(text));
        });
    }
}
