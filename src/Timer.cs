using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown of a timed level, on the moves box. At zero the level is lost as on moves; when the
/// Win window is already shown, it stops and changes nothing.
/// </summary>
public class Timer : MonoBehaviour {

    // Set in the scene: Find no longer sees the window once LevelRequiers hides it.
    public GameObject winWindow;
    float timeLeft;

    public void setTimeLeft(float time)
    {
        timeLeft = time;
        showTimeLeft();
    }

    void Update () {
        if (winWindow.activeSelf)
        {
            enabled = false;
            return;
        }
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            timeLeft = 0;
            enabled = false;
            winWindow.SetActive(true);
            winWindow.transform.GetChild(1).gameObject.SetActive(false);
            winWindow.transform.GetChild(4).gameObject.SetActive(false);
            winWindow.transform.GetChild(3).GetComponent<Text>().text = "Game Over";
            GameObject.Find("Panel").SetActive(false);
        }
        showTimeLeft();
    }

    void showTimeLeft()
    {
        GameObject.Find("count").GetComponent<Text>().text = "" + (int)timeLeft;
    }
}
