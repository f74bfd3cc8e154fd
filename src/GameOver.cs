/*
 * On load, hides next after a failed potion, or shows a cured message after a successful one.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {

    public GameObject next;
    public Text gameoverText;

    void Awake () {
        if (!GameStats.success) {
            next.SetActive(false);
        } else {
            gameoverText.text = "He's cured!";
        }
    }
}
