/*
 * Reveals the introduction text one character at a time while the text sound plays. A mouse click
 * or Space skips to the full text, and the button shown at the end stops the audio manager's
 * coroutines and loads EncounterScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class Introduction : MonoBehaviour
{
    public TextMeshProUGUI text;
    float timePerCaracter = 0.02f;
    public GameObject button;

    AudioManager audioManager;

    bool isOnDisplay;

    private void Start()
    {
        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
        StartCoroutine(DisplayText());
    }

    IEnumerator DisplayText()
    {
        isOnDisplay = true;
        int cpt = 0;
        string naration = text.text;
        int nbCaracter = text.text.Length;

        audioManager.Play("text");
        while (isOnDisplay && cpt < nbCaracter)
        {
            // Hidden characters stay in the string inside a fully transparent color tag, so the
            // text keeps its final layout while letters appear; at 0.02 s each, 100 characters
            // take 2 real seconds.
            text.text = naration.Substring(0, cpt) + "<color=#00000000>" + naration.Substring(cpt) + "</color>";
            cpt++;
            yield return new WaitForSecondsRealtime(timePerCaracter);
        }
        isOnDisplay = false;
        audioManager.Stop("text");
        text.text = naration;
        button.SetActive(true);
    }

    void Update()
    {
        if (isOnDisplay)
        {
            if (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.Space))
            {

                isOnDisplay = false;
            }
        }
    }
    public void OnClick()
    {
        audioManager.StopAllCoroutines();
        audioManager.Play("click");
        SceneManager.LoadScene("EncounterScene");
    }

}
