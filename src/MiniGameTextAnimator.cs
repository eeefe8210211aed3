/*
 * Drives a countdown text object: it fires the countdownStart trigger on the object's Animator and
 * sets the text of the first Text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniGameTextAnimator : MonoBehaviour
{
    public Text textContent0;
    public Text textContent3, textContent2, textContent1;

    public void StartCountdown()
    {
        // An Animator must sit on the same GameObject as this component.
        GetComponent<Animator>().SetTrigger("countdownStart");
    }

    public void SetStartText(string text)
    {
        textContent0.text = text;
    }

    public void PlayBeep()
    {
    }

    public void PlayStart()
    {
    }
}
