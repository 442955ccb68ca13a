using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types a message into the Text on this object one letter at a time; a new message replaces the one
/// being typed.
/// </summary>
public class Typing : MonoBehaviour
{
    IEnumerator typing;

    public void Typer(string message, float delay)
    {
        if (typing != null)
        {
            StopCoroutine(typing);
        }
        typing = TypeLetters(message, delay);
        StartCoroutine(typing);
    }

    IEnumerator TypeLetters(string message, float delay)
    {
        Text label = GetComponent<Text>();
        label.text = "";
        foreach (char letter in message)
        {
            label.text += letter;
            yield return new WaitForSeconds(delay);
        }
    }
}
