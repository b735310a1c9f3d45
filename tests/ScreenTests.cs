/*
 * Each test drives a scene through the shared Host, then checks the active scene, which objects
 * are shown, which sounds play and what the save file holds. Scene changes asked for by a click or
 * a timer only show up after Host.Frame or Host.Run, so the tests advance the host before checking
 * Host.activeScene. Choice builds a starting save for a class, LaunchRun writes it, and Run uses
 * it to reach a named scene. The save file, the single pause menu and audio manager, and the
 * UnityEngine.Random state carry over between scene loads within a test, and several tests depend
 * on that.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// What happens outside the fights: title, pause menu, class selection, introduction, encounters,
/// rewards picked there, the end screens, sound, save and the samples.
/// </summary>
public class ScreenTests : GameTest
{
    [Fact]
    public void TitleWithoutSave_PlaysItsMusicAndStartsANewGame()
    {
        Load("TitleScreen");
        // With no save file, the continue button stays hidden.
        Assert.False(Shown("ContinueButton"));
        Assert.True(Sound("titleIntro").isPlaying);
        // After 2.1 seconds the test expects the title to have moved from titleIntro to titleLoop.
        Host.Run(2.1f);
        Assert.False(Sound("titleIntro").isPlaying);
        Assert.True(Sound("titleLoop").isPlaying);

        Find<TitleScreen>("TitleScreen").OnClickNewGame();
        Host.Frame();
        // The new-game click only changes the scene once a frame has passed.
        Assert.Equal("CaracterSelection", Host.activeScene);
    }

    [Fact]
    public void TitleWithSave_WarnsBeforeDeletingIt()
    {
        // The mere presence of a file counts as a save here; "{}" is enough to show the continue
        // button.
        File.WriteAllText(SaveFile, "{}");
        Load("TitleScreen");
        Assert.True(Shown("ContinueButton"));
        var title = Find<TitleScreen>("TitleScreen");

        // With a save present, new game stays on the title and asks for confirmation instead of
        // loading class selection.
        title.OnClickNewGame();
        Host.Frame();
        Assert.Equal("TitleScreen", Host.activeScene);
        Assert.True(Shown("ConfirmWarning"));
        title.OnClickCancelNewGame();
        Assert.False(Shown("ConfirmWarning"));
        // The options button opens the same pause menu that Escape toggles.
        title.OnClickOption();
        Assert.True(Shown("PauseMenu"));
        title.OnClickQuit();
        Assert.True(Host.quit);

        // Only the confirm step deletes the save file; cancel above left it in place.
        title.OnClickNewGame();
        title.OnClickConfirmNewGame();
        Host.Frame();
        Assert.False(File.Exists(SaveFile));
        Assert.Equal("CaracterSelection", Host.activeScene);
    }

    [Fact]
    public void Continue_ResumesOnTheEncounterOrTheFight()
    {
        // encounterNumber 3 with no pending rewards should resume in the encounter scene, with the
        // biome music replacing the title loop.
        StartSave start = Choice(CardClass.purifier);
        start.encounterData.encounterNumber = 3;
        start.LaunchRun();
        Load("TitleScreen");
        Find<TitleScreen>("TitleScreen").OnClickContinu();
        // Three seconds covers both the scene change and the music change.
        Host.Run(3);
        Assert.Equal("EncounterScene", Host.activeScene);
        Assert.True(Sound("Spatioport").isPlaying);
        Assert.False(Sound("titleLoop").isPlaying);

        start = Choice(CardClass.purifier);
        // A pending reward count of 2 makes continue resume in the battle instead.
        start.rewardData.nbReward = 2;
        start.LaunchRun();
        Load("TitleScreen");
        Find<TitleScreen>("TitleScreen").OnClickContinu();
        Host.Frame();
        Assert.Equal("BattleScene", Host.activeScene);
    }

    [Fact]
    public void PauseMenu_OneAcrossScenes_EscapeBackToTitleAndQuit()
    {
        Load("TitleScreen");
        var menu = Find<MainMenu>("MainMenu");
        // Escape toggles the pause menu: the first press opens it and the second closes it.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(Shown("PauseMenu"));
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.False(Shown("PauseMenu"));

        Load("CaracterSelection");
        Host.Frame();
        // The menu object survives the scene load and only one object tagged MainMenu exists, so
        // the new scene's copy is not kept.
        Assert.Same(menu, Find<MainMenu>("MainMenu"));
        Assert.Single(GameObject.FindGameObjectsWithTag("MainMenu"));

        Audio.Play("Spatioport");
        Host.Press(KeyCode.Escape);
        Host.Frame();
        // Going back to the title stops the biome music at once, while the scene change needs a
        // further frame and leaves the menu closed.
        menu.OnClickTitleScreen();
        Assert.False(Sound("Spatioport").isPlaying);
        Host.Frame();
        Assert.Equal("TitleScreen", Host.activeScene);
        Assert.False(Shown("PauseMenu"));
        menu.OnClickQuit();
        Assert.True(Host.quit);
    }

    [Fact]
    public void ClassSelection_SavesTheStartingDataWithTheSeededState()
    {
        StartSave start = Choice(CardClass.psyker);
        // DisplayInfo opens a ClassMenu clone, and clicking it hides that panel again.
        start.DisplayInfo();
        Host.Frame();
        Find<ClassMenu>("ClassMenu(Clone)").OnClick();
        Host.Frame();
        Assert.False(Shown("ClassMenu(Clone)"));

        start.LaunchRun();
        SaveData save = ReadSave();
        Assert.Equal(CardClass.psyker, save.heroData.heroClass);
        Assert.Equal(start.heroData.deck, save.heroData.deck);
        Assert.Equal("Spatioport", save.encounterData.biomeName);
        Assert.Equal(1, save.encounterData.encounterNumber);
        // Drawing one value, restoring save.state and drawing again gives the same number. This
        // shows the saved state is the generator state at save time, taken before that draw.
        float next = UnityEngine.Random.value;
        UnityEngine.Random.state = save.state;
        Assert.Equal(next, UnityEngine.Random.value);
        Host.Frame();
        Assert.Equal("IntroductionPurifier", Host.activeScene);

        // TestBattle goes straight to the battle after two frames, with a fixed first monster.
        Choice(CardClass.purifier).TestBattle();
        Host.Frame();
        Host.Frame();
        Assert.Equal("BattleScene", Host.activeScene);
        Assert.Equal("Rat des soutes", Find<TextMeshProUGUI>("MainMonsterName").text);
    }

    [Fact]
    public void Introduction_TypesTheNarrationThenShowsTheButton()
    {
        Choice(CardClass.purifier).LaunchRun();
        Host.Frame();
        Host.Frame();
        var text = Find<TextMeshProUGUI>("Narration");
        Host.Run(0.1f);
        // Untyped characters sit behind a transparent color tag, so the tag's index equals the
        // number of characters shown; after 0.1 s it must lie between 2 and 8.
        int typed = text.text.IndexOf("<color=#00000000>");
        Assert.InRange(typed, 2, 8);
        Assert.False(Shown("StartButton"));

        // Space skips the typing. After 0.05 s the whole text is plain and the start button
        // appears.
        Host.Press(KeyCode.Space);
        Host.Run(0.05f);
        Assert.DoesNotContain("<color", text.text);
        Assert.True(Shown("StartButton"));
        Find<Introduction>("Introduction").OnClick();
        Host.Frame();
        Assert.Equal("EncounterScene", Host.activeScene);
    }

    /// <summary>
    /// A property, so each read finds the manager in the scene that is loaded at that moment.
    /// </summary>
    static EncounterManager Encounter => Find<EncounterManager>("EncounterManager");

    /// <summary>
    /// A mouse click skips the typing of the encounter text, and 0.05 s lets that skip take effect.
    /// </summary>
    static void SkipText()
    {
        Host.Press(KeyCode.Mouse0);
        Host.Run(0.05f);
    }

    [Fact]
    public void FirstStage_ShowsTheFirstEncounterAndItsAnswers()
    {
        Run(Choice(CardClass.purifier), "EncounterScene");
        Assert.Equal("ArriveeAuSpatioport", Encounter.encounter.name);
        // The save was written with encounter 1, and the encounter scene already shows 2 for the
        // first stage.
        Assert.Equal(2, Encounter.encounterData.encounterNumber);
        Assert.True(Sound("Spatioport").isPlaying);
        // At this stage the grey path bar is 50 units wide and no mid-boss sprite is set.
        Assert.Equal(50, Encounter.pathGrey.sizeDelta.x);
        Assert.Equal("Spatioport", Encounter.biomeText.text);
        Assert.Null(Encounter.midBoss.sprite);
        Assert.Contains("<color=#00000000>", Encounter.encounterText.text);
        Assert.False(Shown("AnswerButton1"));

        SkipText();
        Assert.Equal(Encounter.encounter.encounterNaration, Encounter.encounterText.text);
        Assert.Equal("Avancer vers le bruit", Encounter.answers[0].text);
        Assert.True(Shown("AnswerButton2"));
        Assert.False(Shown("AnswerButton3"));
        Assert.False(Shown("ContinueButton"));
    }

    [Fact]
    public void Answer_ShowsTheChosenNode()
    {
        Run(Choice(CardClass.purifier), "EncounterScene");
        SkipText();
        // Index 1 picks the second answer. The answers stay hidden until the new node's text has
        // finished typing.
        Encounter.OnClick(1);
        Assert.Equal("ContournerLesCaisses", Encounter.encounter.name);
        Assert.False(Shown("AnswerButton1"));
        SkipText();
        Assert.Equal(Encounter.encounter.encounterNaration, Encounter.encounterText.text);
        Assert.True(Shown("ContinueButton"));
    }

    /// <summary>
    /// Puts a stored node asset in place as if it had been reached, continues from it, and lets one
    /// frame pass for any save or scene change.
    /// </summary>
    static void Resolve(string node)
    {
        Encounter.encounter = Asset<EncounterNode>("Biome/Spatioport/Encounter/" + node);
        Encounter.OnClickContinu();
        Host.Frame();
    }

    [Fact]
    public void NothingSavesTheNextStage_MonsterSavesTheFight()
    {
        Run(Choice(CardClass.purifier), "EncounterScene");
        Resolve("NormalEncounter/HallAbandonne");
        // An outcome without a fight saves the stage number unchanged (2); the manager's counter
        // reaches 3 only after the next frame.
        Assert.Equal(2, ReadSave().encounterData.encounterNumber);
        Host.Frame();
        Assert.Equal(3, Encounter.encounterData.encounterNumber);

        Resolve("NormalEncounter/NidDeLaReine");
        // A monster outcome saves its enemy, its summon, a reward count of 2 and the current biome
        // before the battle loads.
        SaveData save = ReadSave();
        Assert.Equal("BattleScene", Host.activeScene);
        Assert.Equal("Reine des nuées", save.enemies.enemies.Single().enemyName);
        Assert.Equal("Larve", save.enemies.summonableEnemy.enemyName);
        Assert.Equal(2, save.rewardData.nbReward);
        Assert.Equal("Spatioport", save.encounterData.biomeName);

        Run(Choice(CardClass.purifier), "EncounterScene");
        // The final boss of the Spatioport saves the next biome, Egouts.
        Resolve("Finalboss/AbominationDuQuai");
        Assert.Equal("Egouts", ReadSave().encounterData.biomeName);
    }

    /// <summary>
    /// Keeps only direct children of RewardGrid, because GetComponentsInChildren also returns the
    /// grid's own transform and deeper descendants.
    /// </summary>
    static GameObject[] Rewards => GameObject.Find("RewardGrid").GetComponentsInChildren<Transform>().Where(t => t.parent?.name == "RewardGrid").Select(t => t.gameObject).ToArray();

    [Fact]
    public void CardAndItemOutcomes_OfferRandomRewardsAndNothing()
    {
        Run(Choice(CardClass.psyker), "EncounterScene");
        Resolve("NormalEncounter/ArchivesDuPort");
        Assert.True(Shown("RewardPanel"));
        CardData[] cards = Rewards.Select(r => r.GetComponent<CardReward>().cardData).ToArray();
        // Three slots: two different cards of the same rarity, then a "nothing" slot whose card
        // data is null and whose nothing marker is active.
        Assert.Equal(3, cards.Length);
        Assert.Null(cards[2]);
        Assert.NotEqual(cards[0], cards[1]);
        Assert.Equal(cards[0].rarity, cards[1].rarity);
        Assert.True(Rewards[2].GetComponent<CardReward>().nothing.activeSelf);

        Run(Choice(CardClass.psyker), "EncounterScene");
        Resolve("NormalEncounter/ConsigneOubliee");
        ItemData[] items = Rewards.Select(r => r.GetComponent<ItemReward>().itemData).ToArray();
        Assert.Equal(3, items.Length);
        Assert.Null(items[2]);
        // The two items offered by this node are never weapons.
        Assert.All(items.Take(2), i => Assert.False(i is WeaponData));
    }

    /// <summary>
    /// Builds a temporary node that allows choosing nothing, so an extra empty slot follows the
    /// offered ones. When cards are given, only they are offered, even if items are also given.
    /// </summary>
    static void Offer(List<CardData> cards, List<ItemData> items)
    {
        EncounterNode node = ScriptableObject.CreateInstance<EncounterNode>();
        node.cardReward = cards;
        node.itemReward = items;
        node.canChooseNothing = true;
        Encounter.encounter = node;
        if (cards.Count > 0) Encounter.CardReward();
        else Encounter.ItemReward();
    }

    [Fact]
    public void RewardPick_AddsTheCardTheItemOrTheWeapon()
    {
        var fusil = Asset<WeaponData>("Biome/Generic/Item/Purifier/FusilToxique");
        var plaque = Asset<ItemData>("Biome/Generic/Item/Generic/PlaqueDeBlindage");
        var frappe = Asset<CardData>("Biome/Generic/Card/Generic/FrappeLourde");
        Run(Choice(CardClass.purifier), "EncounterScene");
        Offer(new List<CardData> { frappe }, new List<ItemData>());
        Rewards[0].GetComponent<CardReward>().OnClick();
        Host.Frame();
        // Picking the card appends it to the end of the deck, taking it from 10 to 11 cards, and
        // the run stays in the encounter scene.
        Assert.Equal(11, ReadSave().heroData.deck.Count);
        Assert.Equal(frappe, ReadSave().heroData.deck.Last());
        Assert.Equal("EncounterScene", Host.activeScene);

        Host.Frame();
        Offer(new List<CardData>(), new List<ItemData> { fusil, plaque });
        // Picking a weapon replaces the hero's weapon and leaves the item list empty.
        Rewards[0].GetComponent<ItemReward>().OnClick();
        Host.Frame();
        Assert.Equal(fusil, ReadSave().heroData.weapon);
        Assert.Empty(ReadSave().heroData.items);

        Host.Frame();
        Offer(new List<CardData>(), new List<ItemData> { fusil, plaque });
        // Index 1 is the armor plate, which goes into the item list.
        Rewards[1].GetComponent<ItemReward>().OnClick();
        Host.Frame();
        Assert.Equal(plaque, ReadSave().heroData.items.Single());

        Host.Frame();
        Offer(new List<CardData>(), new List<ItemData> { plaque });
        // With one offered item, index 1 is the nothing slot. Picking it leaves the item list and
        // the deck as they were.
        Rewards[1].GetComponent<ItemReward>().OnClick();
        Host.Frame();
        Assert.Single(ReadSave().heroData.items);
        Assert.Equal(11, ReadSave().heroData.deck.Count);
    }

    [Fact]
    public void VictoryAndDefeat_DeleteTheSaveThenGoBackToTheTitle()
    {
        File.WriteAllText(SaveFile, "{}");
        // Loading an end screen deletes the save at once.
        Load("VictoryScreen");
        Assert.False(File.Exists(SaveFile));
        Assert.True(Sound("victory").isPlaying);
        // The victory screen is still showing at 4 s and back on the title by 4.6 s, so the switch
        // happens between those times.
        Host.Run(4);
        Assert.Equal("VictoryScreen", Host.activeScene);
        Assert.True(Sound("victory").isPlaying);
        Host.Run(0.6f);
        Assert.Equal("TitleScreen", Host.activeScene);

        Audio.Play("Spatioport");
        File.WriteAllText(SaveFile, "{}");
        Load("DefeatScreen");
        Assert.False(File.Exists(SaveFile));
        Assert.False(Sound("Spatioport").isPlaying);
        // The defeat screen stops the biome music and returns to the title between 1.9 and 2.1 s.
        Host.Run(1.9f);
        Assert.Equal("DefeatScreen", Host.activeScene);
        Host.Run(0.2f);
        Assert.Equal("TitleScreen", Host.activeScene);
    }

    [Fact]
    public void Sound_OneManagerPlaysByNameSoundsFirst()
    {
        Load("TitleScreen");
        AudioManager audio = Audio;
        Load("CaracterSelection");
        Host.Frame();
        Assert.Same(audio, Audio);
        Assert.Single(GameObject.FindGameObjectsWithTag("AudioManager"));

        // A second sound named click is added to the music list. Play still returns the source
        // that Sound("click") finds, and an unknown name returns null.
        var twin = new Sound { name = "click", source = audio.gameObject.AddComponent<AudioSource>() };
        audio.musics = audio.musics.Append(twin).ToArray();
        Assert.Same(Sound("click"), audio.Play("click"));
        Assert.Null(audio.Play("inconnu"));
        audio.Play("Spatioport");
        // StopAllMusic stops Spatioport but leaves click playing, because the click that Play
        // started is not in the music list.
        audio.StopAllMusic();
        Assert.False(Sound("Spatioport").isPlaying);
        Assert.True(Sound("click").isPlaying);
        audio.Stop("click");
        Assert.False(Sound("click").isPlaying);

        // PurifierIntro starts the intro and hands over to purifierLoop within 2.1 s.
        audio.PurifierIntro();
        Assert.True(Sound("purifierIntro").isPlaying);
        Host.Run(2.1f);
        Assert.True(Sound("purifierLoop").isPlaying);
    }

    [Fact]
    public void SaveAndLoad_ContinuesTheRandomSequenceAndLoadsInTheNextRun()
    {
        Run(Choice(CardClass.purifier), "EncounterScene");
        var save = Find<SaveAndLoad>("Save");
        save.heroData.deck.Add(Asset<CardData>("Biome/Generic/Card/Generic/Garde"));
        save.SaveGame();
        // These two draws come after SaveGame, so they continue from the saved generator state.
        float[] sequence = { UnityEngine.Random.value, UnityEngine.Random.value };

        // Reset clears the host, so the scene builder has to be set again before reloading.
        // Loading restores the saved state, and the same two values come out again.
        Host.Reset();
        Host.sceneBuilder = Scenes.Build;
        Host.LoadScene("EncounterScene");
        Assert.Equal(sequence, new[] { UnityEngine.Random.value, UnityEngine.Random.value });
        HeroData hero = Find<SaveAndLoad>("Save").heroData;
        Assert.Equal("Garde", hero.deck.Last().cardName);
        Assert.Equal("Purificateur M1", hero.weapon.itemName);
        // The loaded hero is the same object that the encounter manager uses, not a copy.
        Assert.Same(hero, Encounter.hero);
    }

    [Fact]
    public void StageLabel_OnlyTheBossAtFourAndEight()
    {
        // For stage 2 the label is shown with the options and no boss. For stages 4 and 8 the boss
        // is shown and the options are hidden. Loading raises encounterNumber by one, for example
        // 2 to 3.
        foreach (int stage in new[] { 2, 4, 8 })
        {
            Host.sceneBuilder = scene =>
            {
                var biome = new GameObject("Biome").AddComponent<BiomeManager>();
                biome.biome = "Spatioport";
                biome.encounterNumber = stage;
                biome.biomeName = new GameObject("Label").AddComponent<TextMeshProUGUI>();
                biome.options = new List<GameObject> { new GameObject("Option1"), new GameObject("Option2") };
                biome.BossEncounter = new GameObject("Boss");
                biome.BossEncounter.SetActive(false);
            };
            Load("Biome");
            Assert.Equal("Spatioport : Rencontre " + stage, Find<TextMeshProUGUI>("Label").text);
            Assert.Equal(stage != 2, Shown("Boss"));
            Assert.Equal(stage == 2, Shown("Option1"));
            Assert.Equal(stage + 1, Find<BiomeManager>("Biome").encounterNumber);
        }
    }

    [Fact]
    public void DropdownSample_ShowsBothValuesOrTheError()
    {
        var sample = new GameObject("Sample").AddComponent<DropdownSample>();
        var text = sample.gameObject.AddComponent<TextMeshProUGUI>();
        var without = new GameObject("Without").AddComponent<TMP_Dropdown>();
        var with = new GameObject("With").AddComponent<TMP_Dropdown>();
        foreach (var (field, value) in new (string, object)[] { ("text", text), ("dropdownWithoutPlaceholder", without), ("dropdownWithPlaceholder", with) })
        {
            // The sample's references are non-public instance fields, so they are set by
            // reflection using these exact names.
            typeof(DropdownSample).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sample, value);
        }
        // A value of -1 on the dropdown with a placeholder means no selection, which produces the
        // error text.
        with.value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
        // The two selected values are printed in the order without-placeholder, with-placeholder:
        // "1 - 2".
        without.value = 1;
        with.value = 2;
        sample.OnButtonClick();
        Assert.Equal("Selected values:\n1 - 2", text.text);
    }
}
