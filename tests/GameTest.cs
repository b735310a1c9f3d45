using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine's state is global: each test starts as a fresh program, with its own save folder,
/// and builds its scenes with the example's own builder.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Host.sceneBuilder = Scenes.Build;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "deckbuilder-tests");
        File.Delete(SaveFile);
    }

    protected static string SaveFile => Application.persistentDataPath + "/SaveData.json";
    protected static SaveData ReadSave() => JsonUtility.FromJson<SaveData>(File.ReadAllText(SaveFile));
    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static bool Shown(string name) => GameObject.Find(name) != null;
    protected static T Asset<T>(string path) where T : UnityEngine.Object => Resources.Load<T>(path);
    protected static AudioManager Audio => Find<AudioManager>("AudioManager");
    protected static AudioSource Sound(string name) => Audio.sounds.Concat(Audio.musics).First(s => s.name == name).source;

    // The scene loaded and started.
    protected static void Load(string scene)
    {
        Host.LoadScene(scene);
        Host.Frame();
    }

    protected static StartSave Choice(CardClass heroClass)
    {
        Load("CaracterSelection");
        return Find<StartSave>(heroClass == CardClass.purifier ? "PurifierChoice" : "PsykerChoice");
    }

    // A new run whose save holds this seed, then the scene loaded from that save.
    protected static void Run(StartSave start, string scene, int seed = 1)
    {
        start.LaunchRun();
        SaveData save = ReadSave();
        UnityEngine.Random.InitState(seed);
        save.state = UnityEngine.Random.state;
        File.WriteAllText(SaveFile, JsonUtility.ToJson(save));
        Load(scene);
    }

    // A fight against these enemies, as the battle scene starts it from the save.
    protected static StartSave Fight(CardClass heroClass, params string[] enemies) => Fight(heroClass, s => { }, enemies);

    protected static StartSave Fight(CardClass heroClass, Action<StartSave> setUp, params string[] enemies)
    {
        StartSave start = Choice(heroClass);
        start.enemies.enemies = enemies.Select(e => Asset<EnemyData>("Enemy/" + e)).ToList();
        start.rewardData = new RewardData(new System.Collections.Generic.List<CardData>(), new System.Collections.Generic.List<ItemData>(), 2, true);
        setUp(start);
        Run(start, "BattleScene");
        return start;
    }

    protected static Hero Hero => Find<Hero>("Hero");
    protected static Deck Deck => Find<Deck>("DeckManager");
    protected static EffectManager Effects => Find<EffectManager>("EffectManager");
    protected static Enemy[] Enemies => GameObject.Find("PlayArea").GetComponentsInChildren<Enemy>();
    protected static CardWrapper[] Hand => GameObject.Find("Hand").GetComponentsInChildren<CardWrapper>();

    // The card put on top of the draw pile and drawn.
    protected static Card Draw(string card)
    {
        Deck.deckList.Insert(0, Asset<CardData>(card));
        Deck.Draw();
        return Hand.Last().GetComponent<Card>();
    }

    protected static bool Play(Card card, Caracter target)
    {
        bool played = Find<CardContainer>("Hand").OnCardDrop(card.GetComponent<CardWrapper>(), target);
        Host.Frame();
        return played;
    }

    protected static void EndTurn()
    {
        Find<TurnSystem>("TurnSystem").OnClickEndOfTurn();
        Host.Run(5);
    }

    // A fresh effect of this type run through the scene's EffectManager.
    protected static void Effect<T>(int value, Caracter target) where T : CardEffect
    {
        T effect = ScriptableObject.CreateInstance<T>();
        effect.value = value;
        effect.ExecuteEffect(Effects, target);
    }

    protected static string Texts(GameObject go) => string.Join(" | ", go.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text));
}
