using UnityEngine;
using UnityEngine.SceneManagement;

public class CardReward : MonoBehaviour
{
    // sript des carte de reward lors d'encounter avec outcome CardOutcome
    public Card card;
    public GameObject nothing;
    public CardData cardData;


    // Load card basing on the card data
    public void SetUp()
    {
        // A null cardData hides the card and shows the nothing placeholder.
        if (cardData == null)
        {
            card.gameObject.SetActive(false);
            nothing.SetActive(true);
            return;
        }
        card.cardData = cardData;
        card.SetUp();
    }

    //met a jour le deck dans le herodata du hero au clique (perso par default)
    public void OnClick()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("click");
        Hero hero = GameObject.Find("Hero").GetComponent<Hero>();
        if(card.cardData != null){
            hero.heroData.deck.Add(card.cardData);
        }
        SaveAndLoad saveAndLoad = GameObject.Find("Save").GetComponent<SaveAndLoad>();

        // Both saves run before the scene change so the pick carries into EncounterScene.
        hero.SaveHeroData();
        saveAndLoad.SaveGame();

        SceneManager.LoadScene("EncounterScene");
    }
}
