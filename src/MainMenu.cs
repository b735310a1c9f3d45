/*
 * Keeps one options menu alive across scene loads and toggles its panel with Escape. From it the
 * player can close the panel, return to TitleScreen with all music stopped, or quit the
 * application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{

    public GameObject mainMenu;
    AudioManager audioManager;
    

    private void Awake()
    {
        // When a loaded scene brings a second object tagged MainMenu, the newcomer is destroyed,
        // so only the first copy keeps handling Escape.
        if(GameObject.FindGameObjectsWithTag("MainMenu").Length > 1)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
        
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)){
            if (mainMenu.activeSelf)
            {
                Close();
            }
            else
            {
                mainMenu.SetActive(true);
            }
        }
    }

    public void Close()
    {
        audioManager.Play("click");
        mainMenu.SetActive(false);
    }
    public void OnClickTitleScreen()
    {
        
        audioManager.StopAllMusic();
        audioManager.StopAllCoroutines();
        audioManager.Play("click");
        mainMenu.SetActive(false);
        SceneManager.LoadScene("TitleScreen");
    }
    public void OnClickQuit()
    {
        audioManager.Play("click");
        Application.Quit();
    }
}
