/*
 * Drives whole fights through the GameTest helpers. Fight sets up a battle for a hero class and a
 * list of enemies, optionally changing the save data first; Draw gives a card in hand for an asset
 * path; Play plays it on a target; Effect and Act run one card effect or enemy action with a
 * value. Most checks read a value before and after a step with Delta, and effects that only
 * sometimes land are repeated with Until. Host.Run and Host.Frame advance time so queued
 * destruction and scene changes happen before asserting. Several assertions rely on a destroyed
 * object comparing equal to null.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// What happens in a fight: its start, playing cards, the effects, the turns, the enemies, the rewards,
/// death, items, the two classes, the hero panel, hovers and bars.
/// </summary>
public class BattleTests : GameTest
{
    const string Tir = "Card/Purifier/TirPurificateur";

    /// <summary>
    /// Gives the card names a menu shows, as a list that the menu tests compare in order.
    /// </summary>
    static string[] Names(GameObject menu) => menu.GetComponentsInChildren<Card>().Select(c => c.nameText.text).ToArray();

    [Fact]
    public void FightStart_SummonsRunsTheStartEventsAndDrawsTheHand()
    {
        // The shield battery is added to the save before the fight, and the hero shield of 2 below
        // checks it.
        Fight(CardClass.purifier, s => s.heroData.items.Add(Asset<ItemData>("Biome/Generic/Item/Generic/BatterieDeBouclier")), "ChefDesDockers", "RatDesSoutes");
        Assert.Equal("Chef des dockers", Find<TextMeshProUGUI>("MainMonsterName").text);
        Assert.Equal(new[] { "Chef des dockers", "Rat des soutes" }, Enemies.Select(e => e.enemyName));
        Assert.All(Enemies, e => Assert.Equal("EnemyFrontLine", e.transform.parent.name));
        // Persistence 2 comes from the dock chief's passive, whose tooltip the hover test reads.
        Assert.Equal(2, Enemies[0].persist);
        Assert.Equal(2, Hero.shield);
        // 5 in hand plus 7 in the deck makes 12: the ten starting cards from the deck menu test
        // plus two Rechargement, counted across both piles two lines below.
        Assert.Equal(5, Hand.Length);
        Assert.Equal(7, Deck.deckList.Count);
        Assert.Equal(2, Deck.deckList.Concat(Hand.Select(w => w.GetComponent<Card>().cardData)).Count(c => c.cardName == "Rechargement"));
        // The hand differs from the deck's first five cards, so the deck must be shuffled before
        // drawing.
        Assert.NotEqual(Hero.heroData.deck.Take(5), Hand.Select(w => w.GetComponent<Card>().cardData));
    }

    [Fact]
    public void PlayACard_RefusedWithoutPAAmmunitionOrEnemy_ElsePaidRunAndDiscarded()
    {
        Fight(CardClass.purifier, "RatDesSoutes");
        Enemy rat = Enemies[0];
        Card tir = Draw(Tir);
        // Three refusals in turn: the hero as target, no PA, then no ammunition. Each condition is
        // restored before the next, so only one is missing at a time.
        Assert.False(Play(tir, Hero));
        Hero.currentPA = 0;
        Assert.False(Play(tir, rat));
        Hero.currentPA = 3;
        Hero.SetAmmunition(0);
        Assert.False(Play(tir, rat));
        Hero.SetAmmunition(3);
        // Refused plays must leave the card in hand.
        Assert.Contains(tir.GetComponent<CardWrapper>(), Hand);

        Assert.True(Play(tir, rat));
        Assert.Equal(14, rat.currentHealth);
        Assert.Equal(1, rat.burn);
        // PA goes from 3 to 2, and the purifier's class counter, which shows ammunition, also
        // drops from 3 to 2.
        Assert.Equal(2, Hero.currentPA);
        Assert.Equal("2", Hero.classText.text);
        // The played card's object compares equal to null once destroyed, yet its cardData is
        // still readable through the same reference on the next line.
        Assert.True(tir == null);
        Assert.Equal(tir.cardData, Deck.graveyardList.Single());

        // Second souffle is Unique: when played, it does not reach the graveyard, which still
        // holds only the Tir; a copy discarded from the hand does.
        Card souffle = Draw("Biome/Generic/Card/Generic/SecondSouffle");
        Assert.True(Play(souffle, rat));
        Assert.Equal(1, Hero.evade);
        Assert.Single(Deck.graveyardList);
        Draw("Biome/Generic/Card/Generic/SecondSouffle");
        Deck.DiscardHand();
        Assert.Contains(souffle.cardData, Deck.graveyardList);
    }

    [Fact]
    public void CardTexts_ScaleWithTheHeroAndNeverGoBelowZero()
    {
        Fight(CardClass.purifier, "RatDesSoutes");
        Card frappe = Draw("Biome/Generic/Card/Generic/FrappeLourde");
        Assert.Equal("Frappe lourde", frappe.nameText.text);
        Assert.Equal("2", frappe.costText.text);
        Assert.Equal("attack", frappe.cardTypeIcone.sprite.name);
        Assert.Equal("common", frappe.rarityGem.sprite.name);
        Assert.Equal("Inflige 12 dégâts.", frappe.effectText.text);
        // The text is read again on the same drawn card after each stat change, so it must refresh
        // without redrawing.
        Hero.GainForce(2);
        Assert.Equal("Inflige 15 dégâts.", frappe.effectText.text);
        Hero.TakeWeak(1);
        Assert.Equal("Inflige 14 dégâts.", frappe.effectText.text);
        // The scaled 14 is also stored as the effect's own value, not only shown in its text.
        Assert.Equal(14, frappe.effects[0].value);
        // Enough weak pushes the damage below zero; it shows as 0, with the singular noun.
        Hero.TakeWeak(10);
        Assert.Equal("Inflige 0 dégât.", frappe.effectText.text);

        Card barricade = Draw("Card/Purifier/Barricade");
        Hero.GainResistance(1);
        Assert.Equal("Donne 6 boucliers.", barricade.effectText.text);
        // Frail 11 does the same to the shield, even after the resistance gained above.
        Hero.TakeFrail(11);
        Assert.Equal("Donne 0 bouclier.", barricade.effectText.text);
        Assert.Equal("Soigne 10 PV.\n\nGagne <b>Déflection</b>(1).\n\n<b>Unique</b>", Draw("Biome/Generic/Card/Generic/SecondSouffle").effectText.text);
        Assert.Equal("<b>Psy</b>(2).\n\nPioche 1 carte.", Draw("Card/Psyker/Meditation").effectText.text);
    }

    /// <summary>
    /// Runs an action between two readings of a measure and returns the change; a health going from
    /// 20 to 17 gives -3.
    /// </summary>
    static int Delta(System.Func<int> measure, System.Action run)
    {
        int before = measure();
        run();
        return measure() - before;
    }

    /// <summary>
    /// Repeats run until happened is true, for at most 50 runs, and returns the count. True at the
    /// start gives 0, and true after the first run gives 1. Never true ends with tries at 51,
    /// because the failing check still increments it. Callers accept 1 to 49.
    /// </summary>
    static int Until(System.Func<bool> happened, System.Action run)
    {
        int tries = 0;
        while (!happened() && tries++ < 50) run();
        return tries;
    }

    [Fact]
    public void EachCardEffect_RunsItsEffectManagerMethod()
    {
        Fight(CardClass.purifier, "AbominationDuQuai", "AbominationDuQuai");
        // Both enemies are the same kind, so the area effects below are measured as sums over the
        // two.
        Enemy a = Enemies[0], b = Enemies[1];
        Hero hero = Hero;
        Assert.Equal(-3, Delta(() => a.currentHealth, () => Effect<DamageTargetEffect>(3, a)));
        b.shield = 10;
        // b gets 10 shield first, so the piercing hit is shown to bypass it.
        Assert.Equal(-3, Delta(() => b.currentHealth, () => Effect<PiercingDamageTargetEffect>(3, b)));
        // Area damage of 1 is measured as a's health plus b's shield: b's shield takes its point,
        // so the sum falls by 2.
        Assert.Equal(-2, Delta(() => a.currentHealth + b.shield, () => Effect<DamageAllEffect>(1, null)));
        Assert.Equal(-2, Delta(() => a.currentHealth + b.currentHealth, () => Effect<PiercingDamageAllEffect>(1, null)));
        Assert.Equal(2, Delta(() => a.poison, () => Effect<PoisonEffect>(2, a)));
        Assert.Equal(2, Delta(() => a.burn, () => Effect<BurnEffect>(2, a)));
        Assert.Equal(2, Delta(() => a.bleed, () => Effect<BleedEffect>(2, a)));
        Assert.Equal(2, Delta(() => a.poison + b.poison, () => Effect<PoisonAllEffect>(1, null)));
        Assert.Equal(2, Delta(() => a.burn + b.burn, () => Effect<BurnAllEffect>(1, null)));
        Assert.Equal(2, Delta(() => a.bleed + b.bleed, () => Effect<BleedAllEffect>(1, null)));
        // Confusion replaces the enemy's planned action with a wait.
        Effect<ConfuseEffect>(1, a);
        Assert.IsType<WaitAction>(a.nextAction);
        Assert.Equal(1, a.confuse);
        Assert.Equal(2, Delta(() => a.confuse + b.confuse, () => Effect<ConfuseAllEffect>(1, null)));
        // Confusion is cleared so Until starts from false; left at 1, it would return 0 and fail
        // the range.
        a.confuse = b.confuse = 0;
        // The IT0_P_010 effects are repeated until confusion appears, within the 49 runs the test
        // allows.
        Assert.InRange(Until(() => a.confuse > 0, () => Effect<IT0_P_010TargetEffect>(1, a)), 1, 49);
        Assert.InRange(Until(() => b.confuse > 0, () => Effect<IT0_P_010AllEffect>(1, null)), 1, 49);

        Assert.Equal(2, Delta(() => Hand.Length, () => Effect<DrawEffect>(2, hero)));
        Assert.Equal(1, Delta(() => Deck.graveyardList.Count, () => Effect<DiscardEffect>(1, hero)));
        // Health is put below the maximum of 75, so the heal of 5 is not capped.
        hero.currentHealth = 50;
        Assert.Equal(5, Delta(() => hero.currentHealth, () => Effect<HealEffect>(5, hero)));
        Assert.Equal(-4, Delta(() => hero.currentHealth, () => Effect<LoseLifeEffect>(-4, hero)));
        Assert.Equal(2, Delta(() => hero.currentPA, () => Effect<GainPAEffect>(2, hero)));
        Effect<ImuneEffect>(0, hero);
        Assert.True(hero.imune);
        Assert.Equal(2, Delta(() => hero.persist, () => Effect<PersistEffect>(2, hero)));
        Assert.Equal(2, Delta(() => hero.force, () => Effect<ForceEffect>(2, hero)));
        Assert.Equal(1, Delta(() => hero.evade, () => Effect<EvadeEffect>(1, hero)));
        Assert.Equal(2, Delta(() => hero.poison, () => Effect<EndOfTurnPoison>(2, hero)));
        Assert.Equal(2, Delta(() => hero.burn, () => Effect<EndOfTurnBurn>(2, hero)));
        Assert.Equal(2, Delta(() => hero.bleed, () => Effect<EndOfTurnBleed>(2, hero)));
        Assert.Equal(2, Delta(() => hero.tmpweak, () => Effect<EndOfTurnWeak>(2, hero)));
        Assert.Equal(2, Delta(() => hero.tmpfrail, () => Effect<EndOfTurnFrail>(2, hero)));
        // Purge is checked against the five states stacked just above, which must all drop to 0.
        Effect<PurgeEffect>(0, hero);
        Assert.Equal(0, hero.poison + hero.burn + hero.bleed + hero.tmpweak + hero.tmpfrail);
        Assert.Equal(2, Delta(() => Deck.deckList.Count, () => Effect<AddReloadToDeckEffect>(2, hero)));
        Assert.Equal(1, Delta(() => Deck.deckList.Count, () => Effect<AddLightReloadToDeckEffect>(1, hero)));
        // At 5 health, IT_G_040 is expected to draw one card and bring health to 10.
        hero.currentHealth = 5;
        Assert.Equal(1, Delta(() => Hand.Length, () => Effect<IT_G_040Effect>(0, hero)));
        Assert.Equal(10, hero.currentHealth);
        Assert.InRange(Until(() => hero.poison > 0, () => Effect<IT_G_022Effect>(0, hero)), 1, 49);
        // Cleared again, because the earlier random check left a or b confused.
        a.confuse = b.confuse = 0;
        Assert.InRange(Until(() => a.confuse > 0, () => Effect<IT_G_021Effect>(1, hero)), 1, 49);
        Effect<OverworkEffect>(0, hero);
        Assert.True(hero.overwork);

        // Ammunition starts at 3 and is 2 after this spend, so the X effect of 3 is expected to
        // deal 2 × 3 = 6 and empty the weapon.
        Assert.Equal(-1, Delta(() => hero.weapon.ammunition, () => Effect<AmmunitionEffect>(1, a)));
        Assert.Equal(-6, Delta(() => a.currentHealth, () => Effect<AmmunitionXDamageTargetEffect>(3, a)));
        Assert.Equal(0, hero.weapon.ammunition);
        // Each X check refills ammunition first, so the expected changes are 3 × 2 damage, 2 × 2
        // on every enemy (measured on a though b is the target), 3 × 2 shield, 3 × 1 resistance
        // and 2 × 1 cards.
        hero.SetAmmunition(3);
        Assert.Equal(-6, Delta(() => a.currentHealth, () => Effect<AmmunitionXDamageXTimeEffect>(2, a)));
        hero.SetAmmunition(2);
        Assert.Equal(-4, Delta(() => a.currentHealth, () => Effect<AmmunitionXDamageAllEffect>(2, b)));
        hero.SetAmmunition(3);
        Assert.Equal(6, Delta(() => hero.shield, () => Effect<AmmunitionXShieldEffect>(2, hero)));
        hero.SetAmmunition(3);
        Assert.Equal(3, Delta(() => hero.resistance, () => Effect<AmmunitionXResistanceEffect>(1, hero)));
        hero.SetAmmunition(2);
        Assert.Equal(2, Delta(() => Hand.Length, () => Effect<AmmunitionXDrawEffect>(1, hero)));
        // Overwork, turned on above, is switched off so the PA check runs without it.
        hero.overwork = false;
        hero.SetAmmunition(2);
        Assert.Equal(2, Delta(() => hero.currentPA, () => Effect<AmmunitionXA_P_062Effect>(1, hero)));
        hero.SetAmmunition(2);
        // Here this spends all the ammunition, 2 rounds.
        Effect<AmmunitionXWithoutEffect>(0, a);
        Assert.Equal(0, hero.weapon.ammunition);

        // Each Echo effect queues a backlash effect in order: the heal echo as life loss, and weak
        // and frail as their temporary forms.
        Assert.Equal(2, Delta(() => hero.psyCounter, () => Effect<PsyEffect>(2, hero)));
        Effect<EchoHealEffect>(3, hero);
        Effect<EchoPoisonEffect>(1, hero);
        Effect<EchoBurnEffect>(1, hero);
        Effect<EchoBleedEffect>(1, hero);
        Effect<EchoWeakEffect>(1, hero);
        Effect<EchoFrailEffect>(1, hero);
        Effect<EchoDiscardEffect>(1, hero);
        Assert.Equal(new[] { typeof(LoseLifeEffect), typeof(PoisonEffect), typeof(BurnEffect), typeof(BleedEffect), typeof(TmpWeakEffect), typeof(TmpFrailEffect), typeof(DiscardEffect) },
            hero.backlashEffects.Select(e => e.GetType()));
        // Inversion moves one backlash to the positive list, so the seven queued become six.
        Assert.Equal(1, Delta(() => hero.positifBacklashEffects.Count, () => Effect<InversionEffect>(0, hero)));
        Assert.Equal(6, hero.backlashEffects.Count);
    }

    [Fact]
    public void EndOfTurn_EnemiesActThenANewTurnBegins()
    {
        Fight(CardClass.purifier, "RatDesSoutes");
        Enemy rat = Enemies[0];
        Assert.Equal("DamageAction", rat.nextAction.name);
        Assert.Equal("6", rat.valueText.text);
        Hero.GainShield(5);
        rat.GainShield(4);
        rat.TakePoison(2);
        Hero.currentPA = 1;
        CardWrapper[] hand = Hand;
        var turns = Find<TurnSystem>("TurnSystem");
        // The second click comes during the enemy turn. The hero's 74 below, 75 − (6 − 5 shield),
        // shows that the rat attacked only once.
        turns.OnClickEndOfTurn();
        turns.OnClickEndOfTurn();
        // Time is advanced so the enemy turn and the next player turn finish before the checks.
        Host.Run(5);

        Assert.Equal(74, Hero.currentHealth);
        Assert.Equal(0, Hero.shield);
        // Shields do not carry into the new turn: both are 0.
        Assert.Equal(0, rat.shield);
        Assert.Equal(18, rat.currentHealth);
        // The rat moves on to its next planned action.
        Assert.Equal("PoisonAction", rat.nextAction.name);
        Assert.Equal(3, Hero.currentPA);
        // The old hand's objects are all destroyed and replaced by five new draws; the five
        // discarded cards are now in the graveyard.
        Assert.All(hand, w => Assert.True(w == null));
        Assert.Equal(5, Deck.graveyardList.Count);
        Assert.Equal(5, Hand.Length);
    }

    /// <summary>
    /// Builds a fresh enemy action of type T with the given value and runs it for self through the
    /// scene's EnemyManager, outside any turn.
    /// </summary>
    static void Act<T>(int value, Enemy self) where T : EnemyAction
    {
        T action = ScriptableObject.CreateInstance<T>();
        action.value = value;
        action.ExecuteAction(Find<EnemyManager>("EnemyManager"), self);
    }

    [Fact]
    public void EnemyActions_OnTheHeroOrTheEnemy()
    {
        Fight(CardClass.purifier, "AbominationDuQuai", "SangsueGeante");
        Enemy self = Enemies[0], sangsue = Enemies[1];
        Hero hero = Hero;
        Assert.Equal(-5, Delta(() => hero.currentHealth, () => Act<DamageAction>(5, self)));
        hero.GainShield(10);
        // Piercing damage gets past the 10 shield just given.
        Assert.Equal(-5, Delta(() => hero.currentHealth, () => Act<PiercingDamageAction>(5, self)));
        Assert.Equal(4, Delta(() => self.shield, () => Act<ShieldAction>(4, self)));
        self.currentHealth = 50;
        sangsue.currentHealth = 10;
        // Healths are set below their maximums so the heals show in full; 2 to each of the two
        // enemies sums to 4.
        Assert.Equal(3, Delta(() => self.currentHealth, () => Act<HealAction>(3, self)));
        Assert.Equal(4, Delta(() => self.currentHealth + sangsue.currentHealth, () => Act<HealAllAction>(2, self)));
        Act<BurnAction>(1, self);
        Act<PoisonAction>(2, self);
        Act<BleedAction>(3, self);
        Act<WeakAction>(4, self);
        Act<FrailAction>(5, self);
        // Status actions land on the hero, each with its own value, so a mix-up would show.
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, new[] { hero.burn, hero.poison, hero.bleed, hero.tmpweak, hero.tmpfrail });
        Act<ForceAction>(1, self);
        Act<EvadeAction>(2, self);
        Act<PersistAction>(3, self);
        Act<BurnImuneAction>(0, self);
        Act<PoisonImuneAction>(0, self);
        Act<BleedImuneAction>(0, self);
        // Buff and immunity actions land on the acting enemy.
        Assert.Equal(new[] { 1, 2, 3 }, new[] { self.force, self.evade, self.persist });
        Assert.True(self.cannotHaveBurn && self.cannotHavePoison && self.cannotHaveBleed);
        // Waiting changes nothing, and the enemy count is checked before a summon adds one.
        Act<WaitAction>(9, self);
        Assert.Equal(2, Enemies.Length);
        // The summon takes its enemy from the manager's summonData, set here to the larva.
        Find<EnemyManager>("EnemyManager").summonData = Asset<EnemyData>("Enemy/Larve");
        Act<SummonAction>(0, self);
        Assert.Equal("Larve", Enemies.Last().enemyName);

        // An enemy with bleed 3 loses 3 health when it acts, and its bleed falls to 2.
        self.bleed = 3;
        Assert.Equal(-3, Delta(() => self.currentHealth, () => Act<DamageAction>(1, self)));
        Assert.Equal(2, self.bleed);
        // The giant leech regains the 7 the hero takes, though the damage comes from the other
        // enemy.
        Assert.Equal(7, Delta(() => sangsue.currentHealth, () => hero.TakeDamage(7, self)));
    }

    [Fact]
    public void EnemyDeath_RemovesItAndTheLastEndsTheFight()
    {
        Fight(CardClass.purifier, "Larve", "Larve", "Larve");
        Enemy first = Enemies[0];
        // After a short run, the killed larva reads as null, the other two stay on the front line,
        // and no reward shows yet.
        first.TakeDamage(100, Hero);
        Host.Run(0.1f);
        Assert.True(first == null);
        Assert.Equal(2, Enemies.Length);
        Assert.All(Enemies, e => Assert.Equal("EnemyFrontLine", e.transform.parent.name));
        Assert.False(Shown("RewardPanel"));

        // Killing the rest ends the fight, and the reward grid holds three entries.
        foreach (Enemy enemy in Enemies) enemy.TakeDamage(100, Hero);
        Host.Run(0.1f);
        Assert.Empty(Enemies);
        Assert.True(Shown("RewardPanel"));
        Assert.Equal(3, GameObject.Find("RewardGrid").transform.childCount);
    }

    /// <summary>
    /// Kills every enemy with 100 damage and runs briefly so the deaths are handled.
    /// </summary>
    static void Win()
    {
        foreach (Enemy enemy in Enemies) enemy.TakeDamage(100, Hero);
        Host.Run(0.1f);
    }

    [Fact]
    public void FightReward_SpecialisationAtStageSixVictoryAtTheEgouts()
    {
        // At encounter 6 a specialisation is offered instead of the reward panel.
        Fight(CardClass.purifier, s => s.encounterData.encounterNumber = 6, "Larve");
        // A card is played before winning; the win must still leave the graveyard empty.
        Play(Draw(Tir), Enemies[0]);
        Win();
        Assert.Equal(13, Deck.deckList.Count);
        Assert.Empty(Deck.graveyardList);
        Assert.False(Shown("RewardPanel"));
        var rewards = Find<RewardManager>("RewardManager");
        Assert.Equal("Lance-flammes", rewards.purifierOption1.GetComponent<Weapon>().nameText.text);
        Assert.Equal("Fusil toxique", rewards.purifierOption2.GetComponent<Weapon>().nameText.text);
        // Choosing the first purifier option saves its weapon and spec1, and one frame later the
        // game is back at EncounterScene.
        rewards.OnClickSpe1Choice();
        Host.Frame();
        Assert.Equal("LanceFlammes", ReadSave().heroData.weapon.name);
        Assert.Equal(CardSubType.spec1, ReadSave().heroData.heroSpe);
        Assert.Equal("EncounterScene", Host.activeScene);

        // For the psyker, option 1 is Résonance and option 2 a rare card outside spec1; choosing
        // option 2 appends that card to the saved deck and sets spec2.
        Fight(CardClass.psyker, s => s.encounterData.encounterNumber = 6, "Larve");
        Win();
        rewards = Find<RewardManager>("RewardManager");
        Assert.True(Shown("PsykerSpeChoice"));
        Assert.Equal("Résonance", rewards.psykerOption1.GetComponent<Card>().nameText.text);
        CardData second = rewards.psykerOption2.GetComponent<Card>().cardData;
        Assert.Equal(Rarity.rare, second.rarity);
        Assert.NotEqual(CardSubType.spec1, second.cardSubType);
        rewards.OnClickSpe2Choice();
        Assert.Equal(second.cardName, ReadSave().heroData.deck.Last().cardName);
        Assert.Equal(CardSubType.spec2, ReadSave().heroData.heroSpe);

        // A win in the Egouts biome ends the run on the victory screen after one frame.
        Fight(CardClass.purifier, s => s.encounterData.biomeName = "Egouts", "Larve");
        Win();
        Host.Frame();
        Assert.Equal("VictoryScreen", Host.activeScene);
    }

    [Fact]
    public void HeroDeath_SpendsTheFirstSavingItemElseDefeat()
    {
        var pierre = Asset<ItemData>("Biome/Generic/Item/Generic/PierreDeResurrection");
        // With two resurrection stones, the first fatal hit spends one and leaves the hero at 25,
        // and the fight goes on.
        Fight(CardClass.purifier, s => { s.heroData.items.Add(pierre); s.heroData.items.Add(pierre); }, "RatDesSoutes");
        Hero.TakeDamage(80, Enemies[0]);
        Assert.Equal(25, Hero.currentHealth);
        Assert.Single(Hero.items);
        Assert.Equal("1", Hero.itemNumberText.text);
        Host.Frame();
        Assert.Equal("BattleScene", Host.activeScene);
        // Each item saves the hero once: the third death in the same fight is a defeat.
        Hero.TakeDamage(80, Enemies[0]);
        Assert.Empty(Hero.items);
        // With no stone left, this fatal hit leads to the defeat screen after a frame.
        Hero.TakeDamage(80, Enemies[0]);
        Host.Frame();
        Assert.Equal("DefeatScreen", Host.activeScene);

        // Without any item, one fatal hit is a defeat.
        Fight(CardClass.purifier, "RatDesSoutes");
        Hero.TakeDamage(80, Enemies[0]);
        Host.Frame();
        Assert.Equal("DefeatScreen", Host.activeScene);
    }

    [Fact]
    public void ItemsAndWeapon_TextsAndTriggers()
    {
        string[] items = { "PlaqueDeBlindage", "BatterieDeBouclier", "ReacteurInstable", "TalismanDuChasseur", "EpinesElectriques", "GanteletAllumeur", "CarnetDeTactique" };
        // Seven items are added to the save before the fight, and the checks below read their
        // combined effects.
        Fight(CardClass.purifier, s => s.heroData.items.AddRange(items.Select(i => Asset<ItemData>("Biome/Generic/Item/Generic/" + i))), "AbominationDuQuai", "Larve");
        Weapon weapon = Hero.classHover.weapon.GetComponent<Weapon>();
        Assert.Equal("Ajoute 2 Rechargement dans votre deck au début du combat.\n\n Vos attaques avec <b>Munition</b> infligent <b>Brûlure</b>(1)", weapon.effectText.text);
        Assert.Equal("3", weapon.ammunitionText.text);
        Hero.OnClickItem();
        Host.Frame();
        // The item menu lists the armour plate first, which gives 6 shield at fight start.
        Assert.Equal("Donne 6 boucliers au début du combat.", GameObject.Find("ItemMenuList").GetComponentsInChildren<Item>()[0].effectText.text);

        Enemy abomination = Enemies[0];
        // 8 is the plate's 6 plus the battery's 2, as in the fight-start test.
        Assert.Equal(8, Hero.shield);
        Assert.Equal(6, Delta(() => Hero.shield, () => Play(Draw("Card/Purifier/Barricade"), null)));
        Play(Draw("Card/Purifier/CoupDeCrosse"), abomination);
        Assert.Equal(1, abomination.burn);
        // The abomination loses 2 for hitting the hero for 1.
        Assert.Equal(-2, Delta(() => abomination.currentHealth, () => Hero.TakeDamage(1, abomination)));
        Hero.currentHealth = 50;
        // Killing the larva raises the hero from 50 to 53.
        Enemies[1].TakeDamage(100, Hero);
        Host.Run(0.1f);
        Assert.Equal(53, Hero.currentHealth);
        // Invoking the end-of-turn event directly deals 3 to the abomination.
        Assert.Equal(-3, Delta(() => abomination.currentHealth, () => Find<EventManager>("EventManager").eventsconfig.OnEndOfTurn.Invoke(new events.EndOfTurn())));
    }

    [Fact]
    public void Purifier_AmmunitionFromTheWeaponSpentAndReloaded()
    {
        Fight(CardClass.purifier, "AbominationDuQuai");
        Enemy abomination = Enemies[0];
        Assert.True(Hero.purifierIcone.activeSelf);
        Assert.Equal("3", Hero.classText.text);
        // Rafale spends all three rounds, leaving the counter at 0, and Rechargement refills it to
        // 3.
        Play(Draw("Card/Purifier/Rafale"), abomination);
        Assert.Equal(51, abomination.currentHealth);
        Assert.Equal("0", Hero.classText.text);
        Play(Draw("Card/Purifier/Rechargement"), abomination);
        Assert.Equal("3", Hero.classText.text);
    }

    [Fact]
    public void Psyker_CounterToTenFiresTheEchoes()
    {
        Fight(CardClass.psyker, "AbominationDuQuai");
        Enemy abomination = Enemies[0];
        Assert.True(Hero.psykerIcone.activeSelf);
        Assert.Equal("0/10", Hero.classText.text);
        // SurchargePsychique adds 3 psy and queues a burn echo.
        Play(Draw("Card/Psyker/SurchargePsychique"), abomination);
        Assert.Equal("3/10", Hero.classText.text);
        Assert.IsType<BurnEffect>(Hero.backlashEffects.Single());
        // From 8, another 3 reaches 11, past 10. The echoes fire, so the hero takes burn 1, the
        // counter shows the 1 left over, and the list again holds a single effect.
        Hero.SetPsyCounter(8);
        Play(Draw("Card/Psyker/SurchargePsychique"), abomination);
        Assert.Equal(1, Hero.burn);
        Assert.Equal("1/10", Hero.classText.text);
        Assert.Single(Hero.backlashEffects);
    }

    [Fact]
    public void HeroPanelAndMenus()
    {
        // Panel texts in the encounter scene: name, health over maximum, PA, ammunition, deck size
        // and item count.
        Run(Choice(CardClass.purifier), "EncounterScene");
        Assert.Equal(new[] { "Purificatrice", "75\n75", "3/3", "3", "10", "0" }, new[] { "HeroName", "Health", "PA", "ClassCounter", "DeckNumber", "ItemNumber" }.Select(n => Find<TextMeshProUGUI>(n).text));
        Hero.OnClickDeckList();
        Host.Frame();
        // The deck menu lists the ten starting cards sorted by name.
        Assert.Equal(new[] { "Barricade", "Barricade", "Barricade", "Barricade", "Coup de crosse", "Coup de crosse", "Rafale", "Tir purificateur", "Tir purificateur", "Tir purificateur" }, Names(GameObject.Find("DeckListMenu(Clone)")));
        // Destroy only queues an object until the end of the frame, so a frame is run before
        // checking that the menu is gone.
        Find<DeckListMenu>("DeckListMenuList").Close();
        Host.Frame();
        Assert.False(Shown("DeckListMenu(Clone)"));

        Fight(CardClass.purifier, s => s.heroData.items.Add(Asset<ItemData>("Biome/Generic/Item/Generic/Stimulant")), "RatDesSoutes");
        Hero.OnClickDeckList();
        Host.Frame();
        // In a fight, the deck menu shows the draw pile's names in ordinal order.
        Assert.Equal(Deck.deckList.Select(c => c.cardName).OrderBy(n => n, System.StringComparer.Ordinal), Names(GameObject.Find("DeckListMenu(Clone)")));
        Hero.OnClickItem();
        Host.Frame();
        Assert.Equal("Stimulant", Find<TextMeshProUGUI>("ItemName").text);
        Find<ItemMenu>("ItemMenuList").Close();
        Hero.OnClickClass();
        Host.Frame();
        Find<ClassMenu>("PurifierMenu(Clone)").OnClick();
        // The hand is discarded so the graveyard menu, opened here by instantiating its prefab,
        // has cards to list.
        Deck.DiscardHand();
        Object.Instantiate(Scenes.graveyardMenu);
        Host.Frame();
        Assert.Equal(Deck.graveyardList.Select(c => c.cardName).OrderBy(n => n, System.StringComparer.Ordinal), Names(GameObject.Find("GraveyardMenu(Clone)")));
        Find<GraveyardMenu>("GraveyardList").Close();
        Host.Frame();
        Assert.False(Shown("GraveyardMenu(Clone)") || Shown("ItemMenu(Clone)") || Shown("PurifierMenu(Clone)"));
    }

    [Fact]
    public void Hovers_WeaponEchoesPassiveAndStates()
    {
        Fight(CardClass.purifier, "ChefDesDockers");
        ClassHover hover = Hero.classHover;
        Weapon weapon = hover.weapon.GetComponent<Weapon>();
        // Entering and leaving twice checks that the weapon view and the reload card open again
        // after being closed.
        for (int time = 0; time < 2; time++)
        {
            hover.OnPointerEnter(null);
            weapon.OnPointerEnter(null);
            Assert.Equal("Rechargement", Find<Card>("ReloadCard").nameText.text);
            weapon.OnPointerExit(null);
            Assert.False(Shown("ReloadCard"));
            hover.OnPointerExit(null);
            Assert.False(Shown("WeaponView"));
        }

        EnemyPassifHover passif = Enemies[0].passifIcone.GetComponent<EnemyPassifHover>();
        passif.OnPointerEnter(null);
        Assert.Equal("<b>Passif</b> : Commence le combat avec <b>Persistance</b>(2).", Find<TextMeshProUGUI>("TooltipText").text);
        passif.OnPointerExit(null);
        Hero.GainForce(1);
        // A frame is run after entering the power icon, before the tooltip is read.
        GameObject.Find("PuissanceIcone").GetComponent<StateHover>().OnPointerEnter(null);
        Host.Frame();
        Assert.Equal("<b>Puissance</b>", Find<TextMeshProUGUI>("TooltipText").text);

        Fight(CardClass.psyker, "ChefDesDockers");
        Effect<EchoBurnEffect>(2, Hero);
        Effect<EchoDiscardEffect>(2, Hero);
        // Twice again: the echo grid lists both queued echoes, and leaving plus one frame empties
        // it, so repeated hovers do not stack entries.
        for (int time = 0; time < 2; time++)
        {
            Hero.classHover.OnPointerEnter(null);
            Assert.Equal(new[] { "Vous inflige <b>Brulûre</b>(2)", "Défausse 2 cartes aléatoire de votre main" },
                GameObject.Find("EchoGrid").GetComponentsInChildren<TextMeshProUGUI>().Select(t => t.text));
            Hero.classHover.OnPointerExit(null);
            Host.Frame();
            Assert.Equal(0, Hero.classHover.grid.childCount);
        }
    }

    [Fact]
    public void Bars_HealthShieldAndStates()
    {
        Fight(CardClass.purifier, "RatDesSoutes");
        // 15 damage takes the hero from 75 to 60, shown over the maximum.
        Hero.TakeDamage(15, null);
        Assert.Equal("60\n75", Hero.healthBar.healthBarText.text);
        Assert.Equal(160, Hero.healthBar.healthBarGreen.sizeDelta.x, 3);
        // The shield text is hidden at 0 shield, and the shield shows once some is gained.
        Assert.False(Hero.shieldbar.shieldText.gameObject.activeSelf);
        Hero.GainShield(3);
        Assert.Equal("3", Hero.shieldbar.shieldText.text);
        Assert.True(Hero.shieldbar.shieldIcone.gameObject.activeSelf);
        // Weak is set to 1 and 2 more is taken, so the bar shows 3.
        Hero.weak = 1;
        Hero.TakeWeak(2);
        Assert.Equal("3", Hero.stateBar.weak.text);
        // A state's icon stays hidden while the state is 0 and appears once it is taken.
        Assert.False(Hero.stateBar.burn.transform.parent.gameObject.activeSelf);
        Hero.TakeBurn(2);
        Assert.True(Hero.stateBar.burn.transform.parent.gameObject.activeSelf);
        // Weak 5 lowers the rat's shown attack from 6 to 3.
        Enemies[0].TakeWeak(5);
        Assert.Equal("3", Enemies[0].valueText.text);
    }
}
