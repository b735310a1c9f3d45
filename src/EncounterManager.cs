/*
 * Runs the narrative encounter screen. On load it picks the node for the current step of a
 * ten-step biome path, advances the step counter in encounterData, and types the node's narration
 * out letter by letter. A node with no outcome shows answer buttons; clicking one makes that
 * answer the current node and replays the display. A node with an outcome shows a continue button
 * that passes this manager to the outcome. The public exits either store hero, enemy and encounter
 * state in the Save object and load another scene, or fill the reward grid with card or item
 * choices.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EncounterManager : MonoBehaviour
{
    public EncounterData encounterData;
    public EncounterNode encounter;

    public TextMeshProUGUI biomeText;

    public RectTransform pathWhite;
    public RectTransform pathGrey;

    public Image background;
    public TextMeshProUGUI encounterText;
    /// <summary>
    /// Text slots for the answer buttons. Each text's parent object is the button that gets shown
    /// or hidden, and a node's answers are mapped onto these slots by index.
    /// </summary>
    public List<TextMeshProUGUI> answers;
    public GameObject continuButton;
    /// <summary>
    /// Shared by the DisplayEncounter coroutine and Update. It is true while narration is being
    /// typed, and clearing it from Update ends the typing early.
    /// </summary>
    private bool isOnDisplay;

    /// <summary>
    /// Panel that the reward methods switch on. The grid below it is the parent under which every
    /// reward tile is placed.
    /// </summary>
    public GameObject reward;
    public Transform grid;
    /// <summary>
    /// Tile prefabs for a single choice; they must carry a CardReward or ItemReward component
    /// respectively.
    /// </summary>
    public GameObject cardReward;
    public GameObject itemReward;



    public Image midBoss;
    public Sprite brokenSkull;

    public HeroData hero;

    /// <summary>
    /// Delay between revealed characters, in real time, so it ignores Time.timeScale; a
    /// 100-character narration takes about 2 seconds.
    /// </summary>
    private float timePerCaracter = 0.02f;

    private AudioManager audioManager;

    void Start()
    {
        // Found by object name, so the scene needs an object called AudioManager carrying that
        // component.
        audioManager= GameObject.Find("AudioManager").GetComponent<AudioManager>();
        biomeText.text = encounterData.biomeName;



        // The grey bar's width is the white bar's width times encounterNumber over ten, read
        // before this method increments it. At step 4, a 500-wide white bar gives a 200-wide grey
        // bar.
        float width = pathWhite.sizeDelta.x;
        float ratio = (float)encounterData.encounterNumber/10;

        pathGrey.sizeDelta = new Vector2(width * ratio, pathGrey.sizeDelta.y);

        // Music restarts only on the first step, with the track named after the biome.
        if(encounterData.encounterNumber == 1)
        {
            audioManager.StopAllMusic();
            audioManager.Play(encounterData.biomeName);
        }
        // The counter is not yet incremented here, so the skull shows broken from step 6 on, after
        // the midboss at step 5.
        if (encounterData.encounterNumber > 5)
        {
            midBoss.sprite = brokenSkull;
        }


        // Step 10 draws a random final boss and resets the counter to 1 instead of incrementing
        // it, so the next load starts at the first step again. The Finalboss folder must hold at
        // least one node, because Random.Range on an empty list gives index 0, which then fails.
        if (encounterData.encounterNumber == 10)
        {
            List<EncounterNode> finalEncounter = new List<EncounterNode>(Resources.LoadAll<EncounterNode>("Biome/" + encounterData.biomeName + "/Encounter/Finalboss"));
            int index = Random.Range(0, finalEncounter.Count);
            encounter = finalEncounter[index];
            encounterData.alreadyEncountered.Add(encounter);
            encounterData.encounterNumber = 1;

        }
        else
        {
            // Step 5 draws a random midboss; the shared increment below then moves the counter to
            // 6.
            if (encounterData.encounterNumber == 5)
            {
                List<EncounterNode> midEncounter = new List<EncounterNode>(Resources.LoadAll<EncounterNode>("Biome/" + encounterData.biomeName + "/Encounter/Midboss"));
                int index = Random.Range(0, midEncounter.Count);
                encounter = midEncounter[index];
                encounterData.alreadyEncountered.Add(encounter);
            }
            else
            {
                // Step 1 always takes the first node loaded from FirstEncounter, with no random
                // draw.
                if (encounterData.encounterNumber == 1)
                {
                    List<EncounterNode> firstEncounter = new List<EncounterNode>(Resources.LoadAll<EncounterNode>("Biome/" + encounterData.biomeName + "/Encounter/FirstEncounter"));
                    encounter = firstEncounter[0];
                    encounterData.alreadyEncountered.Add(encounter);
                }
                else
                {
                    List<EncounterNode> sequentialEncounter = new List<EncounterNode>(Resources.LoadAll<EncounterNode>("Biome/" + encounterData.biomeName + "/Encounter/NormalEncounter"));

                    //trouver un encounter pas deja rencontré

                    bool encounterSelected = false;
                    // Misses are redrawn at random without tracking which indices were already
                    // tried. The pick is added to alreadyEncountered so that later steps of the
                    // run skip it.
                    while (!encounterSelected)
                    {
                        int index = Random.Range(0, sequentialEncounter.Count);

                        if (!encounterData.alreadyEncountered.Contains(sequentialEncounter[index]))
                        {
                            encounter = sequentialEncounter[index];
                            encounterData.alreadyEncountered.Add(encounter);
                            encounterSelected = true;
                        }
                    }
                }
            }
            // Every step except 10 advances the counter here, so the value saved by the exit
            // methods already points at the next step.
            encounterData.encounterNumber++;
        }

        StartCoroutine(DisplayEncounter());



    }

    /// <summary>
    /// Typewriter display for the current node. OnClick runs it again each time an answer replaces
    /// the node.
    /// </summary>
    public IEnumerator DisplayEncounter()
    {

        background.sprite = encounter.background;
        // Hides all answer buttons before typing, so choices from the previous node are inactive
        // during the narration.
        for (int i = 0; i < answers.Count; i++)
        {
            answers[i].transform.parent.gameObject.SetActive(false);
        }

        string naration = encounter.encounterNaration;
        int nbCaracter = encounter.encounterNaration.Length;
        isOnDisplay = true;
        int cpt = 0;

        audioManager.Play("text");

        while (isOnDisplay && cpt < nbCaracter)
        {
            // Shows the first cpt characters and wraps the rest in a fully transparent colour tag,
            // so the whole text is laid out from the start and letters appear in place without
            // reflowing. For "Hello" at cpt 2, "He" is visible and "llo" is laid out but
            // invisible.
            encounterText.text = naration.Substring(0, cpt) + "<color=#00000000>" + naration.Substring(cpt) + "</color>";
            cpt++;
            yield return new WaitForSecondsRealtime(timePerCaracter);
        }

        // Cleared here as well for the case where the loop ran out of characters, so Update stops
        // reacting to the skip input.
        isOnDisplay = false;

        audioManager.Stop("text");

        // Always ends on the plain narration, which also completes the text when the player
        // skipped.
        encounterText.text = naration;

        // A node without an outcome is a choice node. Its answers fill the slots by index, so it
        // needs no more answers than there are slots; an outcome node offers only the continue
        // button.
        if(encounter.outcome == null)
        {
            for (int i = 0; i < encounter.answers.Count; i++)
            {
                answers[i].text = encounter.answers[i].answerText;
                answers[i].transform.parent.gameObject.SetActive(true);
            }
        }
        else
        {
            continuButton.SetActive(true);
        }
    }


    void Update()
    {
        if (isOnDisplay)
        {
            // A click or space press during typing clears the flag. The coroutine sees this after
            // its current wait and jumps straight to the full text.
            if (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.Space))
            {
                //fin d'affichage instnantanée

                isOnDisplay = false;


            }
        }
    }

    /// <summary>
    /// Passes this manager to the current node's outcome through ResolveEncounter.
    /// </summary>
    public void OnClickContinu()
    {
        audioManager.Play("click");
        encounter.outcome.ResolveEncounter(this);
    }

    /// <summary>
    /// i is the answer's index in the current node. The chosen answer becomes the current node and
    /// is displayed from scratch, so the dialogue tree is walked one node per click.
    /// </summary>
    public void OnClick(int i)
    {
        audioManager.Play("click");
        encounter = encounter.answers[i];
        StartCoroutine(DisplayEncounter());
    }


    /// <summary>
    /// Writes the hero, the node's enemies and the encounter state into the Save object, saves, and
    /// reloads EncounterScene, so Start picks the next step from the already advanced counter.
    /// </summary>
    public void NothingEncounter()
    {
        SaveAndLoad save = GameObject.Find("Save").GetComponent<SaveAndLoad>();
        save.heroData = hero;
        save.enemies = encounter.enemies;
        save.encounterData = encounterData;
        save.SaveGame();

        SceneManager.LoadScene("EncounterScene");
    }

    /// <summary>
    /// Copies the node's background onto its enemy data, then saves that data together with a
    /// RewardData built from the node's reward fields before BattleScene loads.
    /// </summary>
    public void MonsterEncounter()
    {

        SaveAndLoad save = GameObject.Find("Save").GetComponent<SaveAndLoad>();
        save.heroData = hero;
        encounter.enemies.background = encounter.background;
        save.enemies = encounter.enemies;

        // A non-empty nextBiome switches the run to that biome before encounterData is saved; the
        // counter stays as Start left it.
        if (encounter.nextBiome != null && encounter.nextBiome != "")
        {
            encounterData.biomeName = encounter.nextBiome;

        }
        save.encounterData = encounterData;
        RewardData reward = new RewardData(encounter.cardReward, encounter.itemReward, encounter.nbReward, encounter.canChooseNothing);
        save.rewardData = reward;
        save.SaveGame();


        SceneManager.LoadScene("BattleScene");
    }

    /// <summary>
    /// Shows either the encounter's fixed card list or up to nbReward random cards drawn from the
    /// class pool. An extra null entry stands for taking nothing.
    /// </summary>
    public void CardReward()   
    {
       
        reward.SetActive(true);
        // A node with its own card list shows exactly those cards, without any class,
        // specialisation or rarity filtering.
        if (encounter.cardReward.Count > 0)
        {
            foreach (CardData card in encounter.cardReward)
            {
                // Tiles are created at the origin and then reparented. Assigning transform.parent
                // keeps the world scale, so the local scale is reset to 1 to fit the grid.
                GameObject tmp = Instantiate(cardReward, new Vector3(0f, 0f, 0f), Quaternion.identity);
                tmp.transform.parent = grid;
                tmp.transform.localScale = new Vector3(1f, 1f, 1f);

                tmp.GetComponent<CardReward>().cardData = card;
                tmp.GetComponent<CardReward>().SetUp();
            }

            if (encounter.canChooseNothing)
            {
                GameObject tmp = Instantiate(cardReward, new Vector3(0f, 0f, 0f), Quaternion.identity);
                tmp.transform.parent = grid;
                tmp.transform.localScale = new Vector3(1f, 1f, 1f);

                tmp.GetComponent<CardReward>().cardData = null;
                tmp.GetComponent<CardReward>().SetUp();
            }
        }
        else
        {
            //trouver des cartes valables
            List<CardData> cardPool = new List<CardData>(Resources.LoadAll<CardData>("Biome/Generic/Card/Generic"));
            

            // The pool is the generic cards plus the hero class's generic and current-biome cards.
            // Any other class gets only the generic cards, plus a log message.
            switch (hero.heroClass)
            {
                case CardClass.purifier:
                    cardPool.AddRange(Resources.LoadAll<CardData>("Biome/Generic/Card/Purifier"));
                    cardPool.AddRange(Resources.LoadAll<CardData>("Biome/" + encounterData.biomeName + "/Card/Purifier"));
                    break;
                case CardClass.psyker:
                    cardPool.AddRange(Resources.LoadAll<CardData>("Biome/Generic/Card/Psyker"));
                    cardPool.AddRange(Resources.LoadAll<CardData>("Biome/" + encounterData.biomeName + "/Card/Psyker"));
                    break;
                default:
                    Debug.Log("erreur de class sur le hero");
                    break;
            }

            // Filtering removes cards from a copy while iterating the original pool, because
            // removing from a List inside its own foreach throws.
            List<CardData> validCards = new List<CardData>(cardPool);

            foreach (CardData card in cardPool)
            {
                // Cards of either specialisation subtype stay only when the hero has that
                // specialisation; cards of other subtypes always pass.
                if (hero.heroSpe != CardSubType.spec1 && card.cardSubType == CardSubType.spec1)
                {
                     validCards.Remove(card);
                }
                if (hero.heroSpe != CardSubType.spec2 && card.cardSubType == CardSubType.spec2)
                {
                     validCards.Remove(card);
                }
            }

            //evalué la rareté souhaité

            float rng = Random.value;

            Rarity rarity;

            // One roll picks a single rarity for the whole offer: below 0.1 gives rare, below 0.3
            // uncommon, and anything else common, which is 10%, 20% and 70%. A roll of 0.25 gives
            // uncommon.
            if(rng < 0.1f)
            {
                rarity = Rarity.rare;
            }
            else if(rng < 0.3f)
            {
                rarity = Rarity.uncommon;
            }
            else
            {
                rarity = Rarity.common;
            }
            Debug.Log("rareté selectionné : " + rarity.ToString());
            // Only cards of the rolled rarity remain. If the filters leave none, no card tiles are
            // created, though the take-nothing tile can still appear.
            foreach(CardData card in cardPool)
            {
                if(card.rarity != rarity)
                {
                    validCards.Remove(card);
                } 
            }

            if (validCards.Count > 0)
            {
                // Fisher-Yates shuffle: each slot swaps with a random slot at or after it, giving
                // a uniformly random order.
                for (int i = 0; i < validCards.Count; i++)
                {
                    var temp = validCards[i];
                    int randomIndex = Random.Range(i, validCards.Count);
                    validCards[i] = validCards[randomIndex];
                    validCards[randomIndex] = temp;
                }
            }

            List<int> randomNumber = new List<int>();
            // Creates min(nbReward, valid cards) tiles; this bound keeps the distinct-index draw
            // below from running out of unused indices. With 5 valid cards and nbReward 3, three
            // different cards appear.
            for(int i = 0; i<encounter.nbReward && i < validCards.Count; i++)
            {
                int random = 0;
                // Draws distinct indices; at most one reward per valid card is shown.
                do
                {
                    random = Random.Range(0, validCards.Count);

                } while (randomNumber.Contains(random));

                randomNumber.Add(random);

                GameObject tmp = Instantiate(cardReward, new Vector3(0f, 0f, 0f), Quaternion.identity);
                tmp.transform.parent = grid;
                tmp.transform.localScale = new Vector3(1f, 1f, 1f);

                tmp.GetComponent<CardReward>().cardData = validCards[random];
                tmp.GetComponent<CardReward>().SetUp();

            }

            if (encounter.canChooseNothing)
            {
                GameObject tmp = Instantiate(cardReward, new Vector3(0f, 0f, 0f), Quaternion.identity);
                tmp.transform.parent = grid;
                tmp.transform.localScale = new Vector3(1f, 1f, 1f);

                tmp.GetComponent<CardReward>().cardData = null;
                tmp.GetComponent<CardReward>().SetUp();
            }

        }
    }
    /// <summary>
    /// Item counterpart of CardReward. It shows the node's fixed items if it has any, otherwise
    /// random items of one rolled rarity, plus an optional null take-nothing tile.
    /// </summary>
    public void ItemReward()
    {
        reward.SetActive(true);
        if (encounter.itemReward.Count > 0)
        {
            foreach(ItemData item in encounter.itemReward)
            {
                GameObject tmp = Instantiate(itemReward, new Vector3(0f, 0f, 0f), Quaternion.identity);
                tmp.transform.parent = grid;
                tmp.transform.localScale = new Vector3(1f, 1f, 1f);

                tmp.GetComponent<ItemReward>().itemData = item;
                tmp.GetComponent<ItemReward>().SetUp();
            }

            if (encounter.canChooseNothing)
            {
                GameObject tmp = Instantiate(itemReward, new Vector3(0f, 0f, 0f), Quaternion.identity);
                tmp.transform.parent = grid;
                tmp.transform.localScale = new Vector3(1f, 1f, 1f);

                tmp.GetComponent<ItemReward>().itemData = null;
                tmp.GetComponent<ItemReward>().SetUp();
            }
        }
        else
        {
            // Random items come only from the generic folders. Purifier heroes also get the
            // purifier items, and no biome items are added.
            List<ItemData> itemPool = new List<ItemData>(Resources.LoadAll<ItemData>("Biome/Generic/Item/Generic"));

            if(hero.heroClass == CardClass.purifier)
            {
                itemPool.AddRange(Resources.LoadAll<ItemData>("Biome/Generic/Item/Purifier"));
            }

            List<ItemData> validItems = new List<ItemData>(itemPool);

            foreach (ItemData item in itemPool)
            {
                if (hero.heroSpe != CardSubType.spec1 && item.spec == CardSubType.spec1)
                {
                    validItems.Remove(item);
                }
                if (hero.heroSpe != CardSubType.spec2 && item.spec == CardSubType.spec2)
                {
                    validItems.Remove(item);
                }
                // Items the hero already holds, or has equipped as weapon, are removed so that no
                // duplicate is offered.
                if (hero.items.Contains(item))
                {
                    validItems.Remove(item);
                }
                if(hero.weapon != null)
                {
                    if (hero.weapon == item)
                    {
                        validItems.Remove(item);
                    }
                }
            }

            float rng = Random.value;

            Rarity rarity;

            // Same 10%, 20% and 70% rarity split as for cards, rolled independently.
            if (rng < 0.1f)
            {
                rarity = Rarity.rare;
            }
            else if (rng < 0.3f)
            {
                rarity = Rarity.uncommon;
            }
            else
            {
                rarity = Rarity.common;
            }

            foreach (ItemData item in itemPool)
            {
                if (item.rarity != rarity)
                {
                    validItems.Remove(item);
                }
            }


            if (validItems.Count > 0)
            {
                for (int i = 0; i < validItems.Count; i++)
                {
                    var temp = validItems[i];
                    int randomIndex = Random.Range(i, validItems.Count);
                    validItems[i] = validItems[randomIndex];
                    validItems[randomIndex] = temp;
                }
            }

            List<int> randomNumber = new List<int>();
            for (int i = 0; i < encounter.nbReward && i < validItems.Count; i++)
            {
                // Same distinct-index draw as for cards, at most one reward per valid item.
                int random = 0;
                do
                {
                    random = Random.Range(0, validItems.Count);

                } while (randomNumber.Contains(random));

                randomNumber.Add(random);

                GameObject tmp = Instantiate(itemReward, new Vector3(0f, 0f, 0f), Quaternion.identity);
                tmp.transform.parent = grid;
                tmp.transform.localScale = new Vector3(1f, 1f, 1f);

                tmp.GetComponent<ItemReward>().itemData = validItems[random];
                tmp.GetComponent<ItemReward>().SetUp();

            }

            if (encounter.canChooseNothing)
            {
                GameObject tmp = Instantiate(itemReward, new Vector3(0f, 0f, 0f), Quaternion.identity);
                tmp.transform.parent = grid;
                tmp.transform.localScale = new Vector3(1f, 1f, 1f);

                tmp.GetComponent<ItemReward>().itemData = null;
                tmp.GetComponent<ItemReward>().SetUp();
            }

        }
    }


}
