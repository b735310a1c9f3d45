/*
 * Victory screen: stops all music, deletes the save file, plays the victory sound three times in a
 * row, then loads the title screen.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class VictoryScreen : MonoBehaviour
{
    private AudioManager audioManager;

    // Start is called before the first frame update
    void Start()
    {
        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
        audioManager.StopAllMusic();
        File.Delete(Application.persistentDataPath + "/SaveData.json");
        StartCoroutine(Victory());
    }
    private IEnumerator Victory()
    {
        AudioSource music;
        music = audioManager.Play("victory");
        // Each WaitWhile polls every frame until that AudioSource stops, so the plays never
        // overlap and the title loads after the third.
        yield return new WaitWhile(() => music.isPlaying);
        music = audioManager.Play("victory");
        yield return new WaitWhile(() => music.isPlaying);
        music = audioManager.Play("victory");
        yield return new WaitWhile(() => music.isPlaying);
        SceneManager.LoadScene("TitleScreen");
    }
}
