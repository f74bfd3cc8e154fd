/*
 * Knight patient's dialogue, like the other patients' but paged: each click shows the next chunk
 * of up to 80 characters, first of the complaint and then of the response, before scene 2 loads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Percy : MonoBehaviour
{
    const int MaxChars = 80;

    private string[] FingerComplaints;
    private string[] FingerResponses;

    /// <summary>
    /// Character offset where the next page starts; it is reset to 0 between the complaint and the
    /// response.
    /// </summary>
    private int textPosition;
    private int complaintIndex;

    private bool awaitingConfirmation1;
    private bool awaitingConfirmation2;

    public GameObject SpeechBubble1;
    public GameObject SpeechBubble2;

    public Text Text1;
    public Text Text2;

    void Start()
    {
        textPosition = 0;

        FingerComplaints = new string[] {
            "That dungeon was no match for me. "+
            "I barely survived, but the huge dragon got my finger good. "+
            "Would you mind helping a brave knight?"
        };

        FingerResponses = new string[] {
            "I have no problems helping brave knights. "+
            "First, let us tend to your finger, then we'll see about helping those brave knights."
        };
    }

    public void TriggerSpeech()
    {
        complaintIndex = Random.Range(0, FingerComplaints.Length);
        Text1.text = GetNextSpeech(FingerComplaints[complaintIndex]);
        SpeechBubble1.SetActive(true);
        awaitingConfirmation1 = true;
    }

    private string GetNextSpeech(string speech)
    {
        int startpos = textPosition;
        // Advancing by the full width now and backing up below lets the next page begin with the
        // word cut off here.
        textPosition += MaxChars;

        string str = speech.Substring(startpos);

        if (str.Length > MaxChars)
        {
            str = str.Substring(0, MaxChars);
        }

        // Trims a partly cut word. If a page ends midway through "brave", those letters are
        // dropped and textPosition moves back by the same count, so "brave" opens the next page.
        while(char.IsLetterOrDigit(str.Last())) {
            str = str.Substring(0, str.Length-1);
            textPosition--;
        }

        return str;
    }

    public void Update()
    {
        if (awaitingConfirmation1 && Input.GetMouseButtonDown(0))
        {
            // After the final page, textPosition is past the end of the text: that page is shorter
            // than 80 characters and ends in punctuation, so nothing is trimmed.
            if (textPosition <= FingerComplaints[complaintIndex].Length)
            {
                Text1.text = GetNextSpeech(FingerComplaints[complaintIndex]);
            }
            else
            {
                // Resets before paging the response so it starts from its first character.
                textPosition = 0;
                awaitingConfirmation1 = false;
                Text2.text = GetNextSpeech(FingerResponses[complaintIndex]);
                SpeechBubble1.SetActive(false);
                SpeechBubble2.SetActive(true);
                awaitingConfirmation2 = true;
            }
        }
        else if (awaitingConfirmation2 && Input.GetMouseButtonDown(0))
        {
            if (textPosition <= FingerResponses[complaintIndex].Length)
            {
                Text2.text = GetNextSpeech(FingerResponses[complaintIndex]);
            }
            else
            {
                awaitingConfirmation2 = false;
                SpeechBubble2.SetActive(false);
                SceneManager.LoadScene(2);
            }
        }

    }
}
