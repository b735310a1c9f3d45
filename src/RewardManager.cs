/*
 * Runs the end of an encounter: GiveReward returns the hand and graveyard to the deck, then opens
 * a specialization choice, loads the victory screen, or fills the reward grid with cards or items.
 * Rewards come from fixed lists in the RewardData, or from random pools loaded with
 * Resources.LoadAll. Those pools are filtered by class, specialization, ownership and a rolled
 * rarity, then shuffled and drawn without repeats. The specialization buttons record the choice on
 * the hero's data, save through the Save object and load EncounterScene. encounterData and
 * encounter are set by SaveAndLoad's Awake when it references this manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class RewardManager : MonoBehaviour
{
    public Hero hero;
    public Deck deckManager;
    /// <summary>
    /// The reward panel is activated by CardReward and ItemReward; grid is the parent each reward
    /// entry is placed under.
    /// </summary>
    public GameObject reward;
    public Transform grid;

    //spe card choice
    public GameObject purifierSpeChoice;
    public GameObject purifierOption1;
    public GameObject purifierOption2;
    public GameObject psykerSpeChoice;
    public GameObject psykerOption1;
    public GameObject psykerOption2;

    /// <summary>
    /// Prefabs instantiated once per reward entry; they must carry a CardReward or ItemReward
    /// component, since each entry's setup goes through GetComponent on them.
    /// </summary>
    public GameObject cardReward;
    public GameObject itemReward;
    /// <summary>
    /// biomeName and encounterNumber choose the branch in GiveReward, and encounterNumber also
    /// forces the rarity in ItemReward.
    /// </summary>
    public EncounterData encounterData;
    /// <summary>
    /// Holds the fixed cardReward and itemReward lists, nbReward and canChooseNothing; ItemReward
    /// sets nbReward to 0 after a random item draw.
    /// </summary>
    public RewardData encounter;


    /// <summary>
    /// Decides what follows a won encounter; the first matching rule wins. Example: in Marais at
    /// encounter 6 a purifier hero gets the weapon choice and no reward grid; in Egouts at
    /// encounter 1 VictoryScreen loads; anywhere else with fixed cards, those cards are shown.
    /// </summary>
    public void GiveReward()
    {
        deckManager.DiscardHand();
        // The graveyard is appended before it is cleared, and the count text is refreshed after
        // the append, so it shows the full deck; clearing first would lose those cards.
        deckManager.deckList.AddRange(deckManager.graveyardList);
        deckManager.deckNumberText.text = deckManager.deckList.Count.ToString();
        deckManager.graveyardList.Clear();

        if (encounterData.biomeName == "Spatioport" || encounterData.biomeName == "Marais")
        {
            // Encounter 6 in these two biomes is the specialization point; each class case
            // returns, so no card or item reward follows it.
            if(encounterData.encounterNumber == 6)
            {
                switch (hero.heroClass)
                {
                    case CardClass.purifier:
                        PurifierSpeChoice();
                        return;
                    case CardClass.psyker:
                        PsykerSpeChoice();
                        return;
                    default:
                        Debug.Log("Hero sans classe valide");
                        return;
                }
            }
        }
        
        // These checks run only when the specialization branch did not return, so encounter 1 of
        // Egouts or Lac Pollué ends the run before any reward is built.
        if(encounterData.biomeName == "Egouts" || encounterData.biomeName == "Lac Pollué")
        {
            // end of the demo so the game is won
            if(encounterData.encounterNumber == 1)
            {
                SceneManager.LoadScene("VictoryScreen");
                return;
            }
        }

        // give cardReward
        if (encounter.cardReward.Count > 0)
        {
            // Fixed cards win over everything below. Encounter 6 outside the specialization biomes
            // gets items, and so does encounter 1, where ItemReward forces rare; e.g. encounter 3
            // with both fixed lists empty falls through to random cards.
            CardReward();
        }
        // give itemReward
        else if (encounter.itemReward.Count > 0 || encounterData.encounterNumber == 6)
        {
            ItemReward();
        }else if (encounterData.encounterNumber == 1)
        {
            ItemReward();
        }
        // by default give cardReward
        else
        {
            CardReward();
        }
    }

    /// <summary>
    /// Fills the two purifier slots with random uncommon weapons from the Purifier item folder, one
    /// tagged spec1 and one with any other spec, then shows the choice panel. Each pool needs at
    /// least one weapon, or the index below throws.
    /// </summary>
    public void PurifierSpeChoice()
    {
        // get all possible choice for spe
        List<WeaponData> weapons = new List<WeaponData>(Resources.LoadAll<WeaponData>("Biome/Generic/Item/Purifier"));
        List<WeaponData> weaponSpe1 = new List<WeaponData>();
        List<WeaponData> weaponSpe2 = new List<WeaponData>();
        foreach (WeaponData weapon in weapons)
        {
            if (weapon.rarity == Rarity.uncommon)
            {
                if(weapon.spec == CardSubType.spec1)
                {
                    weaponSpe1.Add(weapon);
                }
                else
                {
                    weaponSpe2.Add(weapon);
                }
            }
        }


        // The int overload of Random.Range excludes its maximum, so with 3 weapons rng is 0, 1 or
        // 2.
        int rng = Random.Range(0, weaponSpe1.Count);
        // The chosen weapon is kept in the option's Weapon component, where OnClickSpe1Choice
        // reads it back.
        purifierOption1.GetComponent<Weapon>().itemData = weaponSpe1[rng];
        purifierOption1.GetComponent<Weapon>().SetUp();

        rng = Random.Range(0, weaponSpe2.Count);
        purifierOption2.GetComponent<Weapon>().itemData = weaponSpe2[rng];
        purifierOption2.GetComponent<Weapon>().SetUp();

        purifierSpeChoice.SetActive(true);
    }

    /// <summary>
    /// Picks one rare spec1 card from the Psyker folder for psykerOption1, and one rare card of any
    /// other subtype for psykerOption2.
    /// </summary>
    public void PsykerSpeChoice()
    {
        // get all possible choice for spe
        List<CardData> cards = new List<CardData>(Resources.LoadAll<CardData>("Biome/Generic/Card/Psyker"));
        List<CardData> cardSpe1 = new List<CardData>();
        List<CardData> cardSpe2 = new List<CardData>();
        foreach (CardData card in cards)
        {
            if (card.rarity == Rarity.rare)
            {
                if (card.cardSubType == CardSubType.spec1)
                {
                    cardSpe1.Add(card);
                }
                else
                {
                    cardSpe2.Add(card);
                }
            }
        }


        // Both pools must not be empty: Random.Range(0, 0) returns 0, and indexing an empty list
        // throws.
        int rng = Random.Range(0, cardSpe1.Count);
        // OnClickSpe1Choice reads this cardData back when the first option is taken.
        psykerOption1.GetComponent<Card>().cardData = cardSpe1[rng];
        psykerOption1.GetComponent<Card>().SetUp();

        rng = Random.Range(0, cardSpe2.Count);
        psykerOption2.GetComponent<Card>().cardData = cardSpe2[rng];
        psykerOption2.GetComponent<Card>().SetUp();

        psykerSpeChoice.SetActive(true);
    }

    /// <summary>
    /// Applies the first option: a purifier's weapon is replaced, while a psyker gains the card.
    /// Then it records spec1, calls hero.SaveHeroData before SaveGame writes the file, and loads
    /// EncounterScene.
    /// </summary>
    public void OnClickSpe1Choice()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("click");
        // class choice
        switch (hero.heroClass)
        {
            case CardClass.purifier:
                hero.heroData.weapon = purifierOption1.GetComponent<Weapon>().itemData;
                break;
            case CardClass.psyker:
                // The card goes into the deck list stored in heroData, not into the Deck manager's
                // current deckList, which SaveAndLoad builds as a separate copy.
                hero.heroData.deck.Add(psykerOption1.GetComponent<Card>().cardData);
                break;
            default:
                Debug.Log("hero sans classe valide");
                break;
        }
        hero.heroData.heroSpe = CardSubType.spec1;
        // The SaveAndLoad component is found by the object name Save on each click, so the scene
        // must contain an object with that name.
        SaveAndLoad save = GameObject.Find("Save").GetComponent<SaveAndLoad>();
        hero.SaveHeroData();
        save.SaveGame();
        SceneManager.LoadScene("EncounterScene");
    }

    /// <summary>
    /// Same as OnClickSpe1Choice, but records spec2 and takes the second weapon or card.
    /// </summary>
    public void OnClickSpe2Choice()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("click");
        // class choice
        switch (hero.heroClass)
        {
            case CardClass.purifier:
                hero.heroData.weapon = purifierOption2.GetComponent<Weapon>().itemData;
                break;
            case CardClass.psyker:
                hero.heroData.deck.Add(psykerOption2.GetComponent<Card>().cardData);
                break;
            default:
                Debug.Log("hero sans classe valide");
                break;
        }
        hero.heroData.heroSpe = CardSubType.spec2;
        SaveAndLoad save = GameObject.Find("Save").GetComponent<SaveAndLoad>();
        hero.SaveHeroData();
        save.SaveGame();
        SceneManager.LoadScene("EncounterScene");
    }

    /// <summary>
    /// Shows the card reward grid. It holds either the fixed cards from RewardData, or up to nbReward
    /// random cards drawn from the generic, class and biome folders.
    /// </summary>
    public void CardReward()
    {
        reward.SetActive(true);
        // card reward establish
        if (encounter.cardReward.Count > 0)
        {
            foreach (CardData cardData in encounter.cardReward)
            {
                // Each entry is created at the origin and then parented to grid; setting
                // transform.parent keeps world scale, so localScale is reset to 1 to match the
                // grid.
                GameObject cardReward_ = Instantiate(cardReward, new Vector3(0, 0, 0), Quaternion.identity);
                cardReward_.transform.parent = grid;
                cardReward_.transform.localScale = new Vector3(1, 1, 1);
                cardReward_.GetComponent<CardReward>().cardData = cardData;
                cardReward_.GetComponent<CardReward>().SetUp();
            }
            // With canChooseNothing, one extra entry with null cardData is appended after the
            // fixed cards.
            if (encounter.canChooseNothing)
            {
                GameObject cardReward_ = Instantiate(cardReward, new Vector3(0, 0, 0), Quaternion.identity);
                cardReward_.transform.parent = grid;
                cardReward_.transform.localScale = new Vector3(1, 1, 1);
                cardReward_.GetComponent<CardReward>().cardData = null;
                cardReward_.GetComponent<CardReward>().SetUp();
            }
        }
        else
        {
            // The random pool is the generic cards. For a known class it adds that class's generic
            // cards and its cards from the current biome's folder; a hero with any other class
            // gets generic cards only.
            List<CardData> cards = new List<CardData>(Resources.LoadAll<CardData>("Biome/Generic/Card/Generic"));
            switch (hero.heroClass)
            {
                case CardClass.purifier:
                    cards.AddRange(Resources.LoadAll<CardData>("Biome/Generic/Card/Purifier"));
                    cards.AddRange(Resources.LoadAll<CardData>("Biome/" + encounterData.biomeName + "/Card/Purifier"));
                    break;
                case CardClass.psyker:
                    cards.AddRange(Resources.LoadAll<CardData>("Biome/Generic/Card/Psyker"));
                    cards.AddRange(Resources.LoadAll<CardData>("Biome/" + encounterData.biomeName + "/Card/Psyker"));
                    break;
                default:
                    Debug.Log("erreur de class sur le hero");
                    break;
            }

            // Removals go to a copy, because removing from cards while the foreach enumerates it
            // would throw.
            List<CardData> listCards = new List<CardData>(cards);
            foreach (CardData card in cards)
            {
                // Spec cards stay only for the matching specialization: a spec2 hero loses spec1
                // cards, and a hero with neither spec loses both kinds. Cards of other subtypes
                // stay.
                if (hero.heroSpe != CardSubType.spec1 && card.cardSubType == CardSubType.spec1)
                {
                    listCards.Remove(card);
                }
                if (hero.heroSpe != CardSubType.spec2 && card.cardSubType == CardSubType.spec2)
                {
                    listCards.Remove(card);
                }
            }



            // rarity choice
            float value = Random.value;
            Rarity rarity;
            // Random.value lies in [0, 1]: below 0.1 gives rare (10%), below 0.3 uncommon (20%),
            // otherwise common (70%); e.g. 0.25 gives uncommon.
            if (value < 0.1f)
            {
                rarity = Rarity.rare;
            }
            else if (value < 0.3f)
            {
                rarity = Rarity.uncommon;
            }
            else
            {
                rarity = Rarity.common;
            }

            // on suppprime les carte de la mauvaise rarity
            foreach (CardData card in cards)
            {
                // Only the rolled rarity survives; if no card of it is left, listCards ends empty
                // and only the null entry, when allowed, is shown.
                if (card.rarity != rarity)
                {
                    listCards.Remove(card);
                }
            }

            // melange des Cards
            if (listCards.Count > 0)
            {
                // Fisher-Yates shuffle: position i swaps with a random position from i to the end,
                // as the int maximum of Random.Range is exclusive.
                for (int i = 0; i < listCards.Count; i++)
                {
                    CardData temp_card = listCards[i];
                    int rng = Random.Range(i, listCards.Count);
                    listCards[i] = listCards[rng];
                    listCards[rng] = temp_card;
                }
            }

            // Holds the indexes already shown; the do-while redraws on a hit and always ends,
            // because fewer than listCards.Count indexes are taken when it starts.
            List<int> cardIndex = new List<int>();
            // Each reward takes an index not used yet, so no card is shown twice, and no more
            // rewards than listCards.Count are shown.
            for (int i = 0; i < encounter.nbReward && i < listCards.Count; i++)
            {
                int rng;
                do
                {
                    // Indexes are drawn at random again after the shuffle; with 5 cards and
                    // nbReward 3, three distinct indexes from 0 to 4 are picked.
                    rng = Random.Range(0, listCards.Count);
                } while (cardIndex.Contains(rng));

                cardIndex.Add(rng);


                GameObject cardReward_ = Instantiate(cardReward, new Vector3(0, 0, 0), Quaternion.identity);
                cardReward_.transform.parent = grid;
                cardReward_.transform.localScale = new Vector3(1, 1, 1);
                cardReward_.GetComponent<CardReward>().cardData = listCards[rng];
                cardReward_.GetComponent<CardReward>().SetUp();

            }
            // The null entry comes after the random cards, as in the fixed branch.
            if (encounter.canChooseNothing)
            {
                GameObject cardReward_ = Instantiate(cardReward, new Vector3(0, 0, 0), Quaternion.identity);
                cardReward_.transform.parent = grid;
                cardReward_.transform.localScale = new Vector3(1, 1, 1);
                cardReward_.GetComponent<CardReward>().cardData = null;
                cardReward_.GetComponent<CardReward>().SetUp();
            }

        }
    }

    /// <summary>
    /// Shows the item reward grid, mirroring CardReward. It holds either the fixed items, or
    /// up to nbReward random items the hero does not own yet.
    /// </summary>
    public void ItemReward()
    {
        reward.SetActive(true);
        // item reward establish
        if (encounter.itemReward.Count > 0)
        {
            foreach (ItemData itemData in encounter.itemReward)
            {
                // Fixed items are placed the same way as fixed cards: origin, parent to grid,
                // scale reset to 1.
                GameObject itemReward_ = Instantiate(itemReward,new Vector3(0, 0, 0), Quaternion.identity);
                itemReward_.transform.parent = grid;
                itemReward_.transform.localScale = new Vector3(1, 1, 1);
                itemReward_.GetComponent<ItemReward>().itemData = itemData;
                itemReward_.GetComponent<ItemReward>().SetUp();

            }
            if (encounter.canChooseNothing)
            {
                GameObject itemReward_ = Instantiate(itemReward, new Vector3(0, 0, 0), Quaternion.identity);
                itemReward_.transform.parent = grid;
                itemReward_.transform.localScale = new Vector3(1, 1, 1);
                itemReward_.GetComponent<ItemReward>().itemData = null;
                itemReward_.GetComponent<ItemReward>().SetUp();
            }
        }
        else
        {

            // The random pool is the generic items, plus purifier items for a purifier hero; no
            // other class adds items, so a psyker draws from generic items only.
            List<ItemData> items = new List<ItemData>(Resources.LoadAll<ItemData>("Biome/Generic/Item/Generic"));
            if (hero.heroClass == CardClass.purifier)
            {
                items.AddRange(Resources.LoadAll<ItemData>("Biome/Generic/Item/Purifier"));
            }


            // Filters run on a copy for the same enumeration reason as in CardReward. Besides the
            // spec rules, items the hero already holds and the equipped weapon are dropped.
            List<ItemData> listItems = new List<ItemData>(items);
            foreach (ItemData itemData in items)
            {
                if (hero.heroSpe != CardSubType.spec1 && itemData.spec == CardSubType.spec1)
                {
                    listItems.Remove(itemData);
                }
                if (hero.heroSpe != CardSubType.spec2 && itemData.spec == CardSubType.spec2)
                {
                    listItems.Remove(itemData);
                }
                if (hero.items.Contains(itemData))
                {
                    listItems.Remove(itemData);
                }
                if (hero.weapon != null && hero.weapon == itemData)
                {
                    listItems.Remove(itemData);
                }


            }



            // rarity choice
            Rarity rarity;
            // Encounter 1 skips the roll, so the item reward GiveReward gives there always comes
            // from rare items.
            if (encounterData.encounterNumber != 1)
            {
                float value = Random.value;
                if (value < 0.1f)
                {
                    rarity = Rarity.rare;
                }
                else if (value < 0.3f)
                {
                    rarity = Rarity.uncommon;
                }
                else
                {
                    rarity = Rarity.common;
                }

            }
            else
            {
                // first encounter always rare
                rarity = Rarity.rare;
            }

            // on suppprime les carte de la mauvaise rarity
            foreach (ItemData itemData in items)
            {
                // If the filters leave no item of the chosen rarity, the grid gets no random
                // items.
                if (itemData.rarity != rarity)
                {
                    listItems.Remove(itemData);
                }
            }

            // melange des items
            if (listItems.Count > 0)
            {
                for (int i = 0; i < listItems.Count; i++)
                {
                    ItemData temp_item = listItems[i];
                    int rng = Random.Range(i, listItems.Count);
                    listItems[i] = listItems[rng];
                    listItems[rng] = temp_item;
                }
            }

            // This draw follows the same distinct-index rule as CardReward; e.g. nbReward 2 with 1
            // item left shows 1 item.
            List<int> itemIndex = new List<int>();
            // The same rule as for cards applies: no more rewards than listItems.Count.
            for (int i = 0; i < encounter.nbReward && i < listItems.Count; i++)
            {

                int rng;
                do
                {
                    rng = Random.Range(0, listItems.Count);
                } while (itemIndex.Contains(rng));

                itemIndex.Add(rng);


                GameObject itemReward_ = Instantiate(itemReward, new Vector3(0, 0, 0), Quaternion.identity);
                itemReward_.transform.parent = grid;
                itemReward_.transform.localScale = new Vector3(1, 1, 1);
                itemReward_.GetComponent<ItemReward>().itemData = listItems[rng];
                itemReward_.GetComponent<ItemReward>().SetUp();

            }
            // Only this random item path zeroes nbReward; TitleScreen's continue button takes a
            // saved nbReward of 0 as the cue to load EncounterScene instead of BattleScene.
            encounter.nbReward = 0;
            if (encounter.canChooseNothing)
            {
                GameObject itemReward_ = Instantiate(itemReward, new Vector3(0, 0, 0), Quaternion.identity);
                itemReward_.transform.parent = grid;
                itemReward_.transform.localScale = new Vector3(1, 1, 1);
                itemReward_.GetComponent<ItemReward>().itemData = null;
                itemReward_.GetComponent<ItemReward>().SetUp();
            }
        }
    }

}
