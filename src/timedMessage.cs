/*
 * Shows or hides its own object, and Show can start a countdown that hides it after displayTime
 * seconds. With playOnce, Start shows it only the first time and uses the ShowLevels preference as
 * the seen flag.
 */
using UnityEngine;
using System.Collections;

public class timedMessage : MonoBehaviour {

    public bool playOnce;
    public float displayTime;
    public bool tapToDismiss;

    public void Start()
    {
        if (playOnce)
        {
            if (PlayerPrefs.GetInt("ShowLevels") == 0)
            {
                PlayerPrefs.SetInt("ShowLevels", 1);
                Show();
            }
            else Hide();
        }
    }

    public IEnumerator CountDown()
    {
        yield return new WaitForSeconds(displayTime);
        Hide();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // A displayTime of 0 keeps the object shown until Hide is called.
        if (displayTime != 0) StartCoroutine(CountDown());

    }



}
