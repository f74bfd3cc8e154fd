/*
 * Two-step dialogue: TriggerSpeech shows a random complaint, the next click replaces it with the
 * response at the same index, and another click hides the bubbles and loads scene 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Chris : MonoBehaviour
{

    private string[] FeverComplaints;
    private string[] FeverResponses;

    /// <summary>
    /// One index is shared by both arrays, so they must stay the same length.
    /// </summary>
    private int complaintIndex;

    private bool awaitingConfirmation1;
    private bool awaitingConfirmation2;

    public GameObject SpeechBubble1;
    public GameObject SpeechBubble2;

    public Text Text1;
    public Text Text2;

    void Start()
    {
        FeverComplaints = new string[] {"I got a fever."};

        FeverResponses = new string[] { "I see. Well, no need to fear the reaper."};
    }

    public void TriggerSpeech() {
        complaintIndex = Random.Range(0, FeverComplaints.Length);
        Text1.text = FeverComplaints[complaintIndex];
        SpeechBubble1.SetActive(true);
        awaitingConfirmation1 = true;
    }

    public void Update()
    {
        // The else if stops one click from running both steps in the frame where
        // awaitingConfirmation2 is set.
        if (awaitingConfirmation1 && Input.GetMouseButtonDown(0))
        {
            awaitingConfirmation1 = false;
            Text2.text = FeverResponses[complaintIndex];
            SpeechBubble1.SetActive(false);
            SpeechBubble2.SetActive(true);
            awaitingConfirmation2 = true;
        }
        else if (awaitingConfirmation2 && Input.GetMouseButtonDown(0))
        {
            awaitingConfirmation2 = false;
            SpeechBubble2.SetActive(false);
            SceneManager.LoadScene(2); 
        }

    }
}
