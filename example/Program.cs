/*
 * Drives a whole run without a player. Main gives Scenes.Build to Host as the scene builder, loads
 * TitleScreen, then loops until Host.quit, choosing a handler by Host.activeScene. Each handler
 * acts as the player would. Whenever Host.scenesLoaded differs from the count last printed, the
 * new scene gets one frame and its screen is printed once. The handlers share heroClass and
 * runOver: a scene the switch does not name sets runOver, so the next title visit clicks Quitter
 * instead of starting another run.
 */
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;

/// <summary>
/// Does the host's part: loads the first scene, runs the frames and plays a run as a player would,
/// printing what each screen shows. Usage: dotnet run --project example [purifier|psyker]
/// </summary>
public static class Program
{
    /// <summary>
    /// No argument, or any first argument other than "psyker", gives the purifier.
    /// </summary>
    static CardClass heroClass;
    static bool runOver;
    /// <summary>
    /// Counts the scene loads already printed. Comparing counts rather than names prints a scene
    /// again when the same name is loaded twice.
    /// </summary>
    static int shown;

    public static int Main(string[] args)
    {
        heroClass = args.Length > 0 && args[0] == "psyker" ? CardClass.psyker : CardClass.purifier;
        Host.sceneBuilder = Scenes.Build;
        Host.LoadScene("TitleScreen");
        while (!Host.quit)
        {
            // Guards the loop: a run whose Host.time passes 3600 without quitting ends with an
            // exception.
            if (Host.time > 3600) throw new TimeoutException("la partie ne s'est pas terminée");
            if (Host.scenesLoaded != shown)
            {
                shown = Host.scenesLoaded;
                Console.WriteLine();
                Console.WriteLine("=== " + Host.activeScene);
                // One frame before printing lets the newly built scene's components run before
                // their texts are read.
                Host.Frame();
                PrintScreen();
            }
            switch (Host.activeScene)
            {
                case "TitleScreen": Title(); break;
                // The printed label follows heroClass, and LaunchRun runs on the StartSave object
                // that Scenes.CaracterSelection names after the class.
                case "CaracterSelection": Click("PurifierChoice" == Choice() ? "Purificatrice" : "Psyker", () => Find<StartSave>(Choice()).LaunchRun()); break;
                case "IntroductionPurifier": Introduction(); break;
                case "EncounterScene": Encounter(); break;
                case "BattleScene": Battle(); break;
                // Any other scene, such as the victory and defeat screens Scenes.Build makes, only
                // advances a frame and marks the run over.
                default: Host.Frame(); runOver = true; break;
            }
        }
        Console.WriteLine("Fin du programme.");
        return 0;
    }

    static string Choice() => heroClass == CardClass.purifier ? "PurifierChoice" : "PsykerChoice";

    /// <summary>
    /// GameObject.Find returns null for a missing object, so GetComponent then throws instead of
    /// yielding null.
    /// </summary>
    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// True only for active objects, since GameObject.Find skips inactive ones; this is how the
    /// handlers see panels and buttons appear.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    // A text still being typed is left out.
    static void PrintScreen()
    {
        foreach (string line in Host.Screen().Where(l => !l.Contains("<color=#00000000>")))
        {
            Console.WriteLine("  " + line);
        }
    }

    /// <summary>
    /// The frame after the handler lets the click take effect before the caller checks what is
    /// shown.
    /// </summary>
    static void Click(string button, Action handler)
    {
        Console.WriteLine("> " + button);
        handler();
        Host.Frame();
    }

    static void Title()
    {
        Host.Run(0.1f);
        var title = Find<TitleScreen>("TitleScreen");
        // Once a run has ended, the title screen is used only to quit.
        if (runOver)
        {
            Click("Quitter", title.OnClickQuit);
            return;
        }
        Click("Nouvelle partie", title.OnClickNewGame);
        // ConfirmWarning is built inactive and is checked right after the new-game click, so the
        // warning is printed and confirmed only when the title screen shows it.
        if (Shown("ConfirmWarning"))
        {
            Console.WriteLine("  " + Find<TextMeshProUGUI>("Warning").text);
            Click("Confirmer", title.OnClickConfirmNewGame);
        }
    }

    static void Introduction()
    {
        // Space is pressed once, then frames pass until the inactive StartButton turns active.
        Host.Press(KeyCode.Space);
        while (!Shown("StartButton")) Host.Frame();
        Console.WriteLine("  " + Find<TextMeshProUGUI>("Narration").text);
        Click("Commencer", Find<Introduction>("Introduction").OnClick);
    }

    static void Encounter()
    {
        var encounter = Find<EncounterManager>("EncounterManager");
        // After Space, frames pass until either the continue button or the first answer button is
        // shown.
        Host.Press(KeyCode.Space);
        while (!Shown("ContinueButton") && !Shown("AnswerButton1")) Host.Frame();
        Console.WriteLine("  " + encounter.encounterText.text);
        if (Shown("AnswerButton1"))
        {
            foreach (TextMeshProUGUI answer in encounter.answers.Where(a => a.gameObject.activeInHierarchy)) Console.WriteLine("  - " + answer.text);
            // The first answer is always taken; only the active answer buttons were listed above.
            Click(encounter.answers[0].text, () => encounter.OnClick(0));
            return;
        }
        Click("Continuer", encounter.OnClickContinu);
        // A reward panel can follow the continue click, and it is handled in the same visit.
        if (Shown("RewardPanel")) Reward();
    }

    // The first reward offered is taken.
    static void Reward()
    {
        Transform grid = GameObject.Find("RewardGrid").transform;
        for (int i = 0; i < grid.childCount; i++)
        {
            Console.WriteLine("  [" + (i + 1) + "] " + string.Join(" ; ", Texts(grid.GetChild(i).gameObject)));
        }
        // GetChild(0) expects the grid to hold at least one offered reward.
        GameObject first = grid.GetChild(0).gameObject;
        Click("Récompense 1", () =>
        {
            // Each grid child is an instance of either the CardReward or the ItemReward template
            // that Scenes.Rewards builds.
            if (first.TryGetComponent(out CardReward card)) card.OnClick();
            else first.GetComponent<ItemReward>().OnClick();
        });
    }

    /// <summary>
    /// Collects every text under the object, turning newlines into spaces and dropping empty texts:
    /// "Tir\nPurificateur" and "" give just ["Tir Purificateur"].
    /// </summary>
    static string[] Texts(GameObject go) => go.GetComponentsInChildren<TextMeshProUGUI>().Select(t => t.text.Replace("\n", " ")).Where(t => t != "").ToArray();

    /// <summary>
    /// Reads TurnSystem's non-public endOfTurn field by reflection. The field lookup is done once
    /// and reused on every battle visit.
    /// </summary>
    static readonly FieldInfo endOfTurn = typeof(TurnSystem).GetField("endOfTurn", BindingFlags.Instance | BindingFlags.NonPublic);

    static void Battle()
    {
        // Order matters: a pending reward, then a specialization choice, then an enemy turn in
        // progress each take the visit before any card is played.
        if (Shown("RewardPanel"))
        {
            Reward();
            return;
        }
        var rewards = Find<RewardManager>("RewardManager");
        if (Shown("PurifierSpeChoice") || Shown("PsykerSpeChoice"))
        {
            PrintScreen();
            Click("Spécialisation 1", rewards.OnClickSpe1Choice);
            return;
        }
        var turns = Find<TurnSystem>("TurnSystem");
        // While endOfTurn is true only a frame passes, so the loop keeps coming back here until
        // the player's turn resumes.
        if ((bool)endOfTurn.GetValue(turns))
        {
            Host.Frame();
            return;
        }
        Hero hero = Find<Hero>("Hero");
        // The health text holds current and maximum on two lines and is printed as "40/75". The
        // class counter is labelled munitions or psy according to the hero's class.
        Console.WriteLine("  " + hero.heroNameText.text + " : " + hero.healthBar.healthBarText.text.Replace("\n", "/") + " PV, PA " + hero.PAText.text + ", " + (hero.heroClass == CardClass.purifier ? "munitions " : "psy ") + hero.classText.text);
        foreach (Enemy enemy in turns.playArea.GetComponentsInChildren<Enemy>())
        {
            Console.WriteLine("  " + enemy.enemyName + " : " + enemy.healthBar.healthBarText.text.Replace("\n", "/") + " PV, prochaine action " + enemy.nextAction.name + " " + enemy.valueText.text);
        }
        // Each card of the hand that can be paid for is played, on the first enemy when it needs a target.
        var hand = Find<CardContainer>("Hand");
        // Starts true to enter the loop. Each pass plays at most one card. The loop ends on a pass
        // that plays none, or when the battle scene is left or a reward appears.
        bool played = true;
        while (played && Host.activeScene == "BattleScene" && !Shown("RewardPanel"))
        {
            played = false;
            foreach (CardWrapper wrapper in hand.GetComponentsInChildren<CardWrapper>())
            {
                Card card = wrapper.GetComponent<Card>();
                // The target is looked up again for each card, because the previous card may have
                // killed the first enemy. With no living enemy, no card is played.
                Enemy target = turns.playArea.GetComponentsInChildren<Enemy>().FirstOrDefault(e => e.currentHealth > 0);
                // OnCardDrop reports whether the card was played; a refused card is skipped.
                if (target == null || !hand.OnCardDrop(wrapper, target)) continue;
                Console.WriteLine("> joue " + card.cardData.cardName + (card.needTarget ? " sur " + target.enemyName : "") + " : " + card.effectText.text.Replace("\n\n", " "));
                Host.Run(0.1f);
                played = true;
                // Playing a card changes the hand, so the scan restarts from its first card.
                break;
            }
        }
        // A card that wins the battle leaves no turn to end.
        if (Host.activeScene != "BattleScene" || Shown("RewardPanel")) return;
        Click("Fin du tour", turns.OnClickEndOfTurn);
    }
}
