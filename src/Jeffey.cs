/*
 * Headache patient's dialogue. TriggerSpeech picks one of three complaints at random for the first
 * bubble. The next mouse click swaps in the response with the same index in the second bubble, and
 * another click hides it and loads scene 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Jeffey : MonoBehaviour
{

    private string[] HeadacheComplaints;
    private string[] HeadacheResponses;

    private int complaintIndex;

    private bool awaitingConfirmation1;
    private bool awaitingConfirmation2;

    public GameObject SpeechBubble1;
    public GameObject SpeechBubble2;

    public Text Text1;
    public Text Text2;

    void Start()
    {
        HeadacheComplaints = new string[] {
            "Ugh. My head feels like it's about to explode.",            
            "This is embarrassing. I dropped my headache medicine again.",            
            "Woah, I'm really dizzy. Can you make the world stop spinning?"
        };

        // Each response sits at the same position as the complaint it answers.
        HeadacheResponses = new string[] {
            "Oh dear! Let me whip you something up that should fix that.",            
            "Ah I can help you, but the items required are rare. It's quite expensive.",            
            "Yehahaha, if I only had the power. But I have just the thing for you."
        };
    }

    public void TriggerSpeech()
    {
        // Random.Range with ints excludes the maximum, so indices 0 to 2 are possible.
        complaintIndex = Random.Range(0, HeadacheComplaints.Length);
        Text1.text = HeadacheComplaints[complaintIndex];
        SpeechBubble1.SetActive(true);
        awaitingConfirmation1 = true;
    }

    public void Update()
    {
        // Update reacts only after TriggerSpeech has set the first flag.
        if (awaitingConfirmation1 && Input.GetMouseButtonDown(0))
        {
            awaitingConfirmation1 = false;
            Text2.text = HeadacheResponses[complaintIndex];
            SpeechBubble1.SetActive(false);
            SpeechBubble2.SetActive(true);
            awaitingConfirmation2 = true;
        }
        else if (awaitingConfirmation2 && Input.GetMouseButtonDown(0))
        {
            // Because of the else if, the click that opened the second bubble cannot also close it
            // in the same frame.
            awaitingConfirmation2 = false;
            SpeechBubble2.SetActive(false);
            SceneManager.LoadScene(2); 
        }

    }
}
