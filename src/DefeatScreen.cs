/*
 * Defeat screen: stops all music, deletes the save file, waits for the defeat sound to finish,
 * then loads the title screen.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DefeatScreen : MonoBehaviour
{
    private AudioManager audioManager;

    // Start is called before the first frame update
    void Start()
    {
        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
        audioManager.StopAllMusic();
        File.Delete(Application.persistentDataPath + "/SaveData.json");
        StartCoroutine(Defeat());
    }
    private IEnumerator Defeat()
    {
        AudioSource music;
        music = audioManager.Play("defeat");
        // WaitWhile checks each frame, so the title scene loads only once the returned AudioSource
        // stops playing.
        yield return new WaitWhile(() => music.isPlaying);
        SceneManager.LoadScene("TitleScreen");
    }
}
