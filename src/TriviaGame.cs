using UnityEngine;

/// <summary>The trivia game: its notice to the opponent closes when the opponent turns out to be busy.</summary>
public class TriviaGame : MonoBehaviour
{
    public static TriviaGame instance;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void CloseNotice(string text)
    {
        Debug.Log("[TriviaGame.CloseNotice] " + text);
        gameObject.SetActive(false);
    }
}
