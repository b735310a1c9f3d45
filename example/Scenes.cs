/*
 * Builds each scene the game scripts load by name. Build first creates the tagged AudioManager and
 * MainMenu and a fresh inactive Prefabs root, then the named scene's objects; an unknown name gets
 * only those three. Small helpers make a GameObject with one component. View builders such as
 * CardView, CaracterParts, Hero, Rewards and EnemyPrefab fill the inspector fields the scripts
 * read. Templates go under prefabs, so they are inactive in the hierarchy and GameObject.Find
 * misses them, while what the player sees sits at the root. Each Build replaces the static prefabs
 * and graveyardMenu fields.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes the scripts load by name, built as the editor would hold them: the objects, names and
/// tags the scripts look up, their inspector references, and the prefabs they instantiate, kept
/// under an inactive "Prefabs" object. Objects are made in the order their Start needs.
/// </summary>
public static class Scenes
{
    // The graveyard menu of the battle scene, which its button instantiates.
    public static GameObject graveyardMenu;

    /// <summary>
    /// Root of the current scene's templates. It is set in Build before any scene method runs,
    /// because those methods parent their templates to it.
    /// </summary>
    static Transform prefabs;

    /// <summary>
    /// Every scene load rebuilds the audio manager and the main menu first, then the objects of the
    /// named scene.
    /// </summary>
    public static void Build(string scene)
    {
        AudioManager();
        MainMenu();
        // Inactive, so every template parented here stays inactive in the hierarchy until it is
        // instantiated.
        prefabs = Object("Prefabs", null, false).transform;
        switch (scene)
        {
            case "TitleScreen": TitleScreen(); break;
            case "CaracterSelection": CaracterSelection(); break;
            case "IntroductionPurifier": Introduction(); break;
            case "EncounterScene": EncounterScene(); break;
            case "BattleScene": BattleScene(); break;
            // The end screens hold only their component and a title text.
            case "VictoryScreen": Object("VictoryScreen").AddComponent<VictoryScreen>(); Text("Title", null, "Victoire !"); break;
            case "DefeatScreen": Object("DefeatScreen").AddComponent<DefeatScreen>(); Text("Title", null, "Défaite..."); break;
        }
    }

    /// <summary>
    /// A null parent leaves the object at the scene root. Passing false for active hides it and,
    /// through the hierarchy, all its children.
    /// </summary>
    static GameObject Object(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Every label and button in these scenes is such a text object. Buttons have no Button
    /// component, so Program calls their handlers directly.
    /// </summary>
    static TextMeshProUGUI Text(string name, Transform parent, string text = "", bool active = true)
    {
        TextMeshProUGUI tmp = Object(name, parent, active).AddComponent<TextMeshProUGUI>();
        tmp.text = text;
        return tmp;
    }

    static Image Image(string name, Transform parent) => Object(name, parent).AddComponent<Image>();

    /// <summary>
    /// Bars get the given width and a fixed height of 20: Rect(..., 200) gives 200 by 20, and a
    /// width of 0 gives an empty bar.
    /// </summary>
    static RectTransform Rect(string name, Transform parent, float width)
    {
        var rect = (RectTransform)Object(name, parent).transform;
        rect.sizeDelta = new Vector2(width, 20);
        return rect;
    }

    /// <summary>
    /// A sprite with only its name set, one per icon or gem.
    /// </summary>
    static Sprite Sprite(string name) => new Sprite { name = name };

    /// <summary>
    /// Each sound gets a silent mono clip at 44100 samples per second, truncated to whole samples:
    /// 0.2 seconds gives 8820 samples and 30 seconds gives 1323000.
    /// </summary>
    static Sound Sound(string name, float seconds, bool loop)
    {
        return new Sound { name = name, clip = AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false), volume = 1, pitch = 1, loop = loop };
    }

    static void AudioManager()
    {
        GameObject go = Object("AudioManager");
        go.tag = "AudioManager";
        var audio = go.AddComponent<AudioManager>();
        var sounds = new List<Sound>();
        // Fourteen short effect sounds of 0.2 seconds, none looping; the looping "text" sound of
        // one second is added after them.
        foreach (string name in new[] { "click", "start_click", "hit", "shield", "heal", "splash", "fire", "evade", "draw", "discard", "shot", "reload", "chaos", "invoke" })
        {
            sounds.Add(Sound(name, 0.2f, false));
        }
        sounds.Add(Sound("text", 1, true));
        audio.sounds = sounds.ToArray();
        // The intros and the victory and defeat jingles play once; the title, purifier and biome
        // loops last 30 seconds and loop.
        audio.musics = new[] { Sound("titleIntro", 2, false), Sound("titleLoop", 30, true), Sound("purifierIntro", 2, false), Sound("purifierLoop", 30, true),
            Sound("victory", 1.5f, false), Sound("defeat", 2, false), Sound("Spatioport", 30, true), Sound("Egouts", 30, true) };
    }

    static void MainMenu()
    {
        GameObject go = Object("MainMenu");
        go.tag = "MainMenu";
        // The pause panel starts hidden, and its buttons are plain texts under it.
        GameObject panel = Object("PauseMenu", go.transform, false);
        Text("PauseTitle", panel.transform, "Pause");
        Text("CloseButton", panel.transform, "Reprendre");
        Text("TitleScreenButton", panel.transform, "Écran titre");
        Text("QuitButton", panel.transform, "Quitter");
        go.AddComponent<MainMenu>().mainMenu = panel;
    }

    static void TitleScreen()
    {
        GameObject go = Object("TitleScreen");
        var title = go.AddComponent<TitleScreen>();
        // Continuer starts inactive, while the other title buttons are shown at once.
        title.continuButton = Text("ContinueButton", go.transform, "Continuer", false).gameObject;
        Text("NewGameButton", go.transform, "Nouvelle partie");
        Text("OptionButton", go.transform, "Options");
        Text("QuitButton", go.transform, "Quitter");
        // The confirmation box is built hidden; Program looks for it by name after clicking new
        // game.
        title.confirmWarning = Object("ConfirmWarning", go.transform, false);
        Text("Warning", title.confirmWarning.transform, "Une sauvegarde existe déjà : elle sera effacée.");
        Text("ConfirmButton", title.confirmWarning.transform, "Confirmer");
        Text("CancelButton", title.confirmWarning.transform, "Annuler");
    }

    /// <summary>
    /// Assets come from Resources by their path under a Resources folder, typed as T.
    /// </summary>
    static T Load<T>(string path) where T : UnityEngine.Object => Resources.Load<T>(path);

    /// <summary>
    /// Each pair adds its asset count times, in the order given: ("Card/Purifier/Rafale", 1) adds
    /// one card, and ("Card/Purifier/Barricade", 4) adds four entries.
    /// </summary>
    static List<CardData> Cards(params (string path, int count)[] cards)
    {
        var deck = new List<CardData>();
        foreach (var (path, count) in cards)
        {
            for (int i = 0; i < count; i++) deck.Add(Load<CardData>(path));
        }
        return deck;
    }

    /// <summary>
    /// The starting data of a class, as StartSave holds it in the inspector.
    /// </summary>
    public static HeroData StartingHero(CardClass heroClass)
    {
        // The purifier starts with ten cards (3 + 1 + 2 + 4) and a weapon. The psyker's ten cards
        // are 4 + 3 + 2 + 1, and its data sets no weapon.
        if (heroClass == CardClass.purifier)
        {
            return new HeroData { heroName = "Purificatrice", heroClass = heroClass, heroSpe = CardSubType.none, currentHealth = 75, maxHealth = 75, maxPA = 3, handSize = 5,
                deck = Cards(("Card/Purifier/TirPurificateur", 3), ("Card/Purifier/Rafale", 1), ("Card/Purifier/CoupDeCrosse", 2), ("Card/Purifier/Barricade", 4)),
                items = new List<ItemData>(), weapon = Load<WeaponData>("Biome/Generic/Item/Purifier/PurificateurM1") };
        }
        return new HeroData { heroName = "Psyker", heroClass = heroClass, heroSpe = CardSubType.none, currentHealth = 75, maxHealth = 75, maxPA = 3, handSize = 5,
            deck = Cards(("Card/Psyker/LamePsychique", 4), ("Card/Psyker/BarriereMentale", 3), ("Card/Psyker/SurchargePsychique", 2), ("Card/Psyker/Meditation", 1)),
            items = new List<ItemData>() };
    }

    static void CaracterSelection()
    {
        // The class menu is a single template under prefabs, given to both choices.
        GameObject classMenu = Object("ClassMenu", prefabs);
        classMenu.AddComponent<ClassMenu>();
        Text("ClassInfo", classMenu.transform, "Purificatrice : des munitions pour son arme. Psyker : un compteur Psy et ses Echos.");
        foreach (CardClass heroClass in new[] { CardClass.purifier, CardClass.psyker })
        {
            // One StartSave per class, at the root and named as Program.Choice expects. Each gets
            // its own hero data, a first Spatioport encounter, an empty reward and a list of one
            // enemy.
            StartSave start = Object(heroClass == CardClass.purifier ? "PurifierChoice" : "PsykerChoice").AddComponent<StartSave>();
            Text("ClassName", start.transform, heroClass == CardClass.purifier ? "Purificatrice" : "Psyker");
            start.heroData = StartingHero(heroClass);
            start.encounterData = new EncounterData { biomeName = "Spatioport", encounterNumber = 1, alreadyEncountered = new List<EncounterNode>() };
            start.rewardData = new RewardData(new List<CardData>(), new List<ItemData>(), 0, false);
            start.enemies = new EnemiesList { enemies = new List<EnemyData> { Load<EnemyData>("Enemy/RatDesSoutes") } };
            start.classMenu = classMenu;
        }
    }

    static void Introduction()
    {
        GameObject go = Object("Introduction");
        var introduction = go.AddComponent<Introduction>();
        introduction.text = Text("Narration", go.transform, "Le Spatioport est tombé aux mains de la contamination. Armée de votre purificateur, vous descendez seule sur les quais.");
        // StartButton starts inactive; Program presses Space and waits for it to appear.
        introduction.button = Text("StartButton", go.transform, "Commencer", false).gameObject;
    }

    /// <summary>
    /// A card view gets three texts, three images and five named sprites, one for each card type
    /// and one for each of three rarities.
    /// </summary>
    static Card CardView(string name, Transform parent, bool active = true)
    {
        GameObject go = Object(name, parent, active);
        var card = go.AddComponent<Card>();
        card.nameText = Text("CardName", go.transform);
        card.costText = Text("CardCost", go.transform);
        card.effectText = Text("CardEffect", go.transform);
        card.artwork = Image("Artwork", go.transform);
        card.cardTypeIcone = Image("CardType", go.transform);
        card.rarityGem = Image("RarityGem", go.transform);
        card.attackCardIcone = Sprite("attack");
        card.strategyCardIcone = Sprite("strategy");
        card.commonRarityGem = Sprite("common");
        card.uncommonRarityGem = Sprite("uncommon");
        card.rareRarityGem = Sprite("rare");
        return card;
    }

    static Item ItemView(string name, Transform parent)
    {
        GameObject go = Object(name, parent);
        var item = go.AddComponent<Item>();
        item.nameText = Text("ItemName", go.transform);
        item.effectText = Text("ItemEffect", go.transform);
        item.artwork = Image("Artwork", go.transform);
        item.rarityGem = Image("RarityGem", go.transform);
        item.commonRarityGem = Sprite("common");
        item.uncommonRarityGem = Sprite("uncommon");
        item.rareRarityGem = Sprite("rare");
        return item;
    }

    // The weapon's reload card sits in its own container, shown while the pointer is on the weapon.
    static Weapon WeaponView(string name, Transform parent, bool active = true)
    {
        GameObject go = Object(name, parent, active);
        var weapon = go.AddComponent<Weapon>();
        weapon.nameText = Text("WeaponName", go.transform);
        weapon.effectText = Text("WeaponEffect", go.transform);
        weapon.ammunitionText = Text("WeaponAmmunition", go.transform);
        weapon.artwork = Image("Artwork", go.transform);
        weapon.rarityGem = Image("RarityGem", go.transform);
        weapon.commonRarityGem = Sprite("common");
        weapon.uncommonRarityGem = Sprite("uncommon");
        weapon.rareRarityGem = Sprite("rare");
        // The reload card lives inside the inactive ReloadCardView, so it stays hidden until that
        // container is shown.
        weapon.card = CardView("ReloadCard", Object("ReloadCardView", go.transform, false).transform).gameObject;
        return weapon;
    }

    /// <summary>
    /// Menus are templates under prefabs, made of a close text and a list object holding T. The
    /// card or item template is set only when T is DeckListMenu or ItemMenu.
    /// </summary>
    static GameObject Menu<T>(string name, GameObject content) where T : MonoBehaviour
    {
        GameObject root = Object(name, prefabs);
        Text("CloseButton", root.transform, "Fermer");
        GameObject list = Object(name + "List", root.transform);
        T menu = list.AddComponent<T>();
        if (menu is DeckListMenu deckList) deckList.card = content;
        if (menu is ItemMenu itemMenu) itemMenu.item = content;
        return root;
    }

    /// <summary>
    /// Each call makes a new tooltip template: the battle scene makes one for its enemies, and Hero
    /// makes another for the hero's states.
    /// </summary>
    static GameObject Tooltip()
    {
        GameObject tooltip = Object("Tooltip", prefabs);
        Text("TooltipText", tooltip.transform);
        return tooltip;
    }

    // Health, shield and state bars and the effects' particles, as every Caracter carries them.
    static void CaracterParts(Caracter caracter, GameObject tooltip)
    {
        Transform t = caracter.transform;
        // The health bar gets red and green rectangles of the same 200 width.
        HealthBar health = Object("HealthBar", t).AddComponent<HealthBar>();
        health.caracter = caracter;
        health.healthBarText = Text("Health", health.transform);
        health.healthBarRed = Rect("HealthBarRed", health.transform, 200);
        health.healthBarGreen = Rect("HealthBarGreen", health.transform, 200);
        caracter.healthBar = health;

        Shield shield = Object("ShieldBar", t).AddComponent<Shield>();
        shield.caracter = caracter;
        shield.shieldIcone = Image("ShieldIcone", shield.transform);
        shield.shieldText = Text("Bouclier", shield.transform);
        caracter.shieldbar = shield;

        StateBar states = Object("StateBar", t).AddComponent<StateBar>();
        states.caracter = caracter;
        // Each state icon is a hidden child of the state bar, with a hover that shows the bold
        // label in the given tooltip. The value text inside the icon is returned.
        TextMeshProUGUI State(string label)
        {
            GameObject icone = Object(label + "Icone", states.transform, false);
            StateHover hover = icone.AddComponent<StateHover>();
            hover.reminder = tooltip;
            hover.textToDisplay = "<b>" + label + "</b>";
            return Text(label, icone.transform);
        }
        states.force = State("Puissance");
        states.resistance = State("Résistance");
        states.weak = State("Affaiblissement");
        states.frail = State("Fragilité");
        states.persist = State("Persistance");
        states.burn = State("Brûlure");
        states.poison = State("Contamination");
        states.bleed = State("Saignement");
        states.confuse = State("Étourdissement");
        states.evade = State("Déflection");
        // Immunity and overwork are kept as their icon objects, not as texts. The parent of the
        // returned text is stored, and the text is set to the label.
        TextMeshProUGUI imune = State("Immunité");
        imune.text = "Immunité";
        states.imune = imune.transform.parent.gameObject;
        TextMeshProUGUI overwork = State("Surmenage");
        overwork.text = "Surmenage";
        states.overwork = overwork.transform.parent.gameObject;
        caracter.stateBar = states;

        // Particle systems are made as children of the character, one per hit or splash effect.
        ParticleSystem Particles(string name) => Object(name, t).AddComponent<ParticleSystem>();
        caracter.classicHit = Particles("ClassicHit");
        caracter.shieldElec = Particles("ShieldElec");
        caracter.healSpark = Particles("HealSpark");
        caracter.bleedSplash = Particles("BleedSplash");
        caracter.poisonSplash = Particles("PoisonSplash");
        caracter.fireSplash = Particles("FireSplash");
    }

    /// <summary>
    /// The hero gets its own tooltip, the shared character parts, its counters and hidden class
    /// icons. It also gets a class hover holding a hidden weapon view and an echo grid, plus menus
    /// under prefabs that use the card and item templates passed in.
    /// </summary>
    static Hero Hero(GameObject card, GameObject item)
    {
        GameObject go = Object("Hero");
        var hero = go.AddComponent<Hero>();
        GameObject tooltip = Tooltip();
        hero.heroNameText = Text("HeroName", go.transform);
        hero.heroImage = Image("HeroImage", go.transform);
        CaracterParts(hero, tooltip);
        hero.PAText = Text("PA", go.transform);
        hero.classText = Text("ClassCounter", go.transform);
        hero.deckNumberText = Text("DeckNumber", go.transform);
        hero.itemNumberText = Text("ItemNumber", go.transform);
        hero.purifierIcone = Object("PurifierIcone", go.transform, false);
        hero.psykerIcone = Object("PsykerIcone", go.transform, false);

        ClassHover hover = Object("ClassHover", go.transform).AddComponent<ClassHover>();
        hover.weapon = WeaponView("WeaponView", hover.transform, false).gameObject;
        hover.grid = Object("EchoGrid", hover.transform).transform;
        // The echo box is a template under prefabs, not a child of the hover.
        hover.backlashBox = Text("EchoBox", prefabs).gameObject;
        hero.classHover = hover;

        hero.deckListMenu = Menu<DeckListMenu>("DeckListMenu", card);
        hero.itemMenu = Menu<ItemMenu>("ItemMenu", item);
        hero.PurifierMenu = Object("PurifierMenu", prefabs);
        hero.PurifierMenu.AddComponent<ClassMenu>();
        Text("ClassInfo", hero.PurifierMenu.transform, "<b>Munition</b> : les attaques utilisent les munitions de l'arme. <b>Rechargement</b> : remplit l'arme.");
        hero.PsykerMenu = Object("PsykerMenu", prefabs);
        hero.PsykerMenu.AddComponent<ClassMenu>();
        Text("ClassInfo", hero.PsykerMenu.transform, "<b>Psy</b> : à 10, vos <b>Echo</b> se déclenchent. <b>Echo</b> : un effet négatif mis en attente.");
        return hero;
    }

    /// <summary>
    /// The out parameters let the encounter manager and the reward manager each have a reward
    /// panel, a grid and two templates built straight into their own fields.
    /// </summary>
    static void Rewards(out GameObject reward, out Transform grid, out GameObject cardReward, out GameObject itemReward)
    {
        // The panel starts hidden at the root; Program finds it by name once it is shown.
        reward = Object("RewardPanel", null, false);
        Text("RewardTitle", reward.transform, "Choisissez une récompense");
        grid = Object("RewardGrid", reward.transform).transform;

        cardReward = Object("CardReward", prefabs);
        CardReward cardChoice = cardReward.AddComponent<CardReward>();
        cardChoice.card = CardView("RewardCard", cardReward.transform);
        // Both reward templates carry a hidden "Ne rien prendre" option.
        cardChoice.nothing = Text("Nothing", cardReward.transform, "Ne rien prendre", false).gameObject;

        itemReward = Object("ItemReward", prefabs);
        ItemReward itemChoice = itemReward.AddComponent<ItemReward>();
        itemChoice.item = ItemView("RewardItem", itemReward.transform);
        itemChoice.weapon = WeaponView("RewardWeapon", itemReward.transform, false);
        itemChoice.nothing = Text("Nothing", itemReward.transform, "Ne rien prendre", false).gameObject;
    }

    static void EncounterScene()
    {
        // The save object is created before the encounter manager and the hero, then given both.
        SaveAndLoad save = Object("Save").AddComponent<SaveAndLoad>();
        GameObject go = Object("EncounterManager");
        EncounterManager encounter = go.AddComponent<EncounterManager>();
        save.encounterManager = encounter;
        encounter.biomeText = Text("Biome", go.transform);
        encounter.pathWhite = Rect("PathWhite", go.transform, 500);
        encounter.pathGrey = Rect("PathGrey", go.transform, 0);
        encounter.midBoss = Image("MidBoss", go.transform);
        encounter.brokenSkull = Sprite("brokenSkull");
        encounter.background = Image("Background", go.transform);
        encounter.encounterText = Text("Narration", go.transform);
        // Three hidden buttons named AnswerButton1 to AnswerButton3, each holding one answer text,
        // appended to encounter.answers in that order.
        for (int i = 0; i < 3; i++)
        {
            GameObject button = Object("AnswerButton" + (i + 1), go.transform, false);
            encounter.answers.Add(Text("Answer", button.transform));
        }
        encounter.continuButton = Text("ContinueButton", go.transform, "Continuer", false).gameObject;
        Rewards(out encounter.reward, out encounter.grid, out encounter.cardReward, out encounter.itemReward);

        // The card template made here is the one the hero's deck list menu uses.
        GameObject card = CardView("Card", prefabs).gameObject;
        save.hero = Hero(card, ItemView("Item", prefabs).gameObject);
    }

    static void BattleScene()
    {
        GameObject tooltip = Tooltip();
        EventManager events = Object("EventManager").AddComponent<EventManager>();
        SaveAndLoad save = Object("Save").AddComponent<SaveAndLoad>();
        // The hand holds a CardContainer; Program plays cards through its OnCardDrop.
        GameObject hand = Object("Hand");
        hand.AddComponent<CardContainer>();

        Transform playArea = Object("PlayArea").transform;
        Deck deck = Object("DeckManager").AddComponent<Deck>();
        EffectManager effects = Object("EffectManager").AddComponent<EffectManager>();
        EnemyManager enemies = Object("EnemyManager").AddComponent<EnemyManager>();
        ItemManager items = Object("ItemManager").AddComponent<ItemManager>();
        RewardManager rewards = Object("RewardManager").AddComponent<RewardManager>();
        TurnSystem turns = Object("TurnSystem").AddComponent<TurnSystem>();
        // The deck's card template carries a CardWrapper, which is how Program finds the cards in
        // the hand.
        GameObject card = CardView("Card", prefabs).gameObject;
        card.AddComponent<CardWrapper>();
        Hero hero = Hero(card, ItemView("Item", prefabs).gameObject);

        save.hero = hero;
        save.turnSystem = turns;
        save.deckManager = deck;
        save.enemyManager = enemies;
        save.rewardManager = rewards;

        deck.card = card;
        deck.hand = hand.transform;
        deck.hero = hero;
        deck.effectManager = effects;

        // One WaitAction asset is shared by the effect manager and the enemy template.
        var wait = Load<EnemyAction>("Action/WaitAction");
        effects.hero = hero;
        effects.deckManager = deck;
        effects.playArea = playArea;
        effects.wait = wait;

        enemies.hero = hero;
        enemies.playArea = playArea;
        // The front and back enemy lines are 800-wide rectangles inside the play area.
        enemies.enemyFrontLine = Rect("EnemyFrontLine", playArea, 800);
        enemies.enemyBackLine = Rect("EnemyBackLine", playArea, 800);
        // The placeholder is a template under prefabs.
        enemies.placeHolder = Object("PlaceHolder", prefabs);
        enemies.enemy = EnemyPrefab(wait, tooltip);

        items.effectManager = effects;
        items.hero = hero;

        rewards.hero = hero;
        rewards.deckManager = deck;
        Rewards(out rewards.reward, out rewards.grid, out rewards.cardReward, out rewards.itemReward);
        // Both specialization panels start hidden at the root, each with two options: weapon views
        // for the purifier, card views for the psyker.
        rewards.purifierSpeChoice = Object("PurifierSpeChoice", null, false);
        Text("SpeTitle", rewards.purifierSpeChoice.transform, "Choisissez votre nouvelle arme");
        rewards.purifierOption1 = WeaponView("PurifierOption1", rewards.purifierSpeChoice.transform).gameObject;
        rewards.purifierOption2 = WeaponView("PurifierOption2", rewards.purifierSpeChoice.transform).gameObject;
        rewards.psykerSpeChoice = Object("PsykerSpeChoice", null, false);
        Text("SpeTitle", rewards.psykerSpeChoice.transform, "Choisissez votre voie");
        rewards.psykerOption1 = CardView("PsykerOption1", rewards.psykerSpeChoice.transform).gameObject;
        rewards.psykerOption2 = CardView("PsykerOption2", rewards.psykerSpeChoice.transform).gameObject;

        turns.deckManager = deck;
        turns.enemyManager = enemies;
        turns.hero = hero;
        turns.playArea = playArea;
        turns.mainMonsterName = Text("MainMonsterName", turns.transform);
        turns.background = Image("Background", turns.transform);
        // The end-of-turn button is only a text; Program calls OnClickEndOfTurn directly.
        Text("EndOfTurnButton", turns.transform, "Fin du tour");

        // Kept in the public static field so the graveyard button can instantiate it; each battle
        // build replaces it.
        graveyardMenu = Object("GraveyardMenu", prefabs);
        Text("CloseButton", graveyardMenu.transform, "Fermer");
        Object("GraveyardList", graveyardMenu.transform).AddComponent<GraveyardMenu>();

        // Battle events are wired to the managers here. The combined listeners call the item
        // manager before the enemy manager. End of combat and player death reach only the items,
        // while attack received and enemy destroy get two listeners each.
        events.eventsconfig.OnCardPlayed.AddListener(deck.OnCardPlayed);
        events.eventsconfig.OnCardDestroy.AddListener(deck.OnCardDestroy);
        events.eventsconfig.OnStartOfCombat.AddListener(_ => { items.OnStartOfCombat(); enemies.OnStartOfCombat(); });
        events.eventsconfig.OnStartOfTurn.AddListener(_ => { items.OnStartOfTurn(); enemies.OnStartOfTurn(); });
        events.eventsconfig.OnEndOfTurn.AddListener(_ => { items.OnEndOfTurn(); enemies.OnEndOfTurn(); });
        events.eventsconfig.OnEndOfCombat.AddListener(_ => items.OnEndOfCombat());
        events.eventsconfig.OnAttackReceived.AddListener(items.OnAttackReceived);
        events.eventsconfig.OnAttackReceived.AddListener(enemies.OnAttackReceived);
        events.eventsconfig.OnPlayerDeath.AddListener(_ => items.OnPlayerDeath());
        events.eventsconfig.OnEnemyDestroy.AddListener(enemies.OnEnemyDestroy);
        events.eventsconfig.OnEnemyDestroy.AddListener(items.OnEnemyDestroy);
    }

    /// <summary>
    /// The enemy template sits under prefabs with the shared character parts and a hidden passive
    /// icon, whose hover uses the battle's tooltip.
    /// </summary>
    static GameObject EnemyPrefab(EnemyAction wait, GameObject tooltip)
    {
        GameObject go = Object("Enemy", prefabs);
        var enemy = go.AddComponent<Enemy>();
        enemy.wait = wait;
        enemy.artwork = Image("Artwork", go.transform);
        enemy.nextActionIcone = Image("NextAction", go.transform);
        enemy.valueText = Text("NextActionValue", go.transform);
        enemy.passifIcone = Object("Passif", go.transform, false);
        EnemyPassifHover passif = enemy.passifIcone.AddComponent<EnemyPassifHover>();
        passif.enemy = enemy;
        passif.reminder = tooltip;
        CaracterParts(enemy, tooltip);
        return go;
    }
}
