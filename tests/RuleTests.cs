/*
 * Drives game rules through real battle and encounter scenes, started from a save by the base
 * class, then checks the counters, preview texts and offered rewards they leave. Each test looks
 * up live components by object name, calls rule methods directly and asserts on exact numbers.
 * Custom builds throwaway cards for card-play checks. Lines counts the enemy formation after a
 * frame. Offered rolls one reward and then empties the reward grid, so repeated rolls in one test
 * never see earlier entries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the game rests on, where a real fault would show.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void Damage_EvadeThenShieldThenImune_PersistSpentPerHit()
    {
        Fight(CardClass.purifier, "RatDesSoutes");
        Enemy rat = Enemies[0];
        rat.GainEvade(1);
        rat.GainShield(5);
        rat.GainPersist(2);
        // Evade 1 swallows the whole 8-point hit. Health stays at 20, the 5 shield is untouched,
        // evade is spent and persist drops from 2 to 1.
        rat.TakeDamage(8, Hero);
        Assert.Equal(new[] { 20, 5, 0, 1 }, new[] { rat.currentHealth, rat.shield, rat.evade, rat.persist });
        // Shield takes 5 of the 8 and the other 3 bring health from 20 to 17. Persist drops to 0.
        rat.TakeDamage(8, Hero);
        Assert.Equal(new[] { 17, 0, 0 }, new[] { rat.currentHealth, rat.shield, rat.persist });
        rat.GainShield(4);
        // A hit no larger than the shield is fully absorbed: 4 shield against 4 damage leaves
        // health at 17.
        rat.TakeDamage(4, Hero);
        Assert.Equal(new[] { 17, 0 }, new[] { rat.currentHealth, rat.shield });
        rat.BecomeImune();
        rat.GainShield(2);
        // While immune, neither the normal nor the piercing hit lowers health, and the test
        // expects shield to end at 0.
        rat.TakeDamage(5, Hero);
        rat.TakePiercingDamage(5, Hero);
        Assert.Equal(new[] { 17, 0 }, new[] { rat.currentHealth, rat.shield });
        rat.imune = false;
        rat.GainShield(3);
        // Piercing damage bypasses the shield: 5 comes off health (17 to 12) while all 3 shield
        // stay.
        rat.TakePiercingDamage(5, Hero);
        Assert.Equal(new[] { 12, 3 }, new[] { rat.currentHealth, rat.shield });
    }

    [Fact]
    public void EnemyPreview_ScaledByForceWeakResistanceFrail_NeverBelowZero()
    {
        Fight(CardClass.purifier, "RatDesSoutes");
        Enemy rat = Enemies[0];
        rat.GainForce(2);
        // The rat's first action deals 6, as the pattern test shows, so Force 2 previews 8.
        Assert.Equal("8", rat.valueText.text);
        // Weak 11 would push the preview below zero, so the text stops at 0.
        rat.TakeWeak(11);
        Assert.Equal("0", rat.valueText.text);
        rat.nextAction = Asset<EnemyAction>("Action/ShieldAction");
        rat.baseValue = 5;
        // A shield action of 5 plus Resistance 1 previews 6. Frail 11 then clamps it to 0 the same
        // way.
        rat.GainResistance(1);
        Assert.Equal("6", rat.valueText.text);
        rat.TakeFrail(11);
        Assert.Equal("0", rat.valueText.text);
    }

    [Fact]
    public void Ticks_BurnAtTurnEndPoisonAtTurnStart_EachLosesOne()
    {
        Fight(CardClass.purifier, "RatDesSoutes");
        Hero hero = Hero;
        hero.TakeBurn(3);
        // Burn hits for its stack and then loses one: 3 then 2, five health in all, leaving 70 and
        // burn 1.
        hero.StateEndTurn();
        hero.StateEndTurn();
        Assert.Equal(new[] { 70, 1 }, new[] { hero.currentHealth, hero.burn });
        hero.GainShield(5);
        hero.TakePoison(2);
        hero.BecomeImune();
        // Poison hits for 2 at turn start despite the 5 shield and immunity, then drops to 1. The
        // turn start also clears immunity.
        hero.StateStartTurn();
        Assert.Equal(new[] { 68, 1, 5 }, new[] { hero.currentHealth, hero.poison, hero.shield });
        Assert.False(hero.imune);
    }

    /// <summary>
    /// Builds throwaway card data whose effects and values pair up by index. It puts the card on
    /// top of the draw pile and draws it, so the returned Card sits live in the hand.
    /// </summary>
    static Card Custom(CardType type, params (CardEffect effect, int value)[] effects)
    {
        CardData data = ScriptableObject.CreateInstance<CardData>();
        data.cardName = "Essai";
        data.cardType = type;
        data.effects = effects.Select(e => e.effect).ToList();
        data.effectValues = effects.Select(e => e.value).ToList();
        Deck.deckList.Insert(0, data);
        Deck.Draw();
        return Hand.Last().GetComponent<Card>();
    }

    static CardEffect New<T>() where T : CardEffect => ScriptableObject.CreateInstance<T>();

    [Fact]
    public void CardPlay_EndOfTurnEffectsWait_AmmunitionLast_RemoveLeavesTheDeck()
    {
        Fight(CardClass.purifier, "RatDesSoutes");
        Hero hero = Hero;
        Card poison = Custom(CardType.strategy, (New<EndOfTurnPoison>(), 2));
        Card burn = Custom(CardType.strategy, (New<EndOfTurnBurn>(), 3));
        // A played end-of-turn burn card does not burn the hero at once.
        Play(burn, null);
        Assert.Equal(0, hero.burn);
        // The poison card, never played, still acts when the hand is discarded: the hero gets
        // poison 2 and the card goes to the graveyard.
        Deck.DiscardHand();
        Assert.Equal(2, hero.poison);
        Assert.Contains(poison.cardData, Deck.graveyardList);

        // The ammunition value becomes the card's ammo cost. After the play the test expects
        // ammunition 2 and a burn of 1 on the rat.
        Card reload = Custom(CardType.strategy, (New<AmmunitionEffect>(), 1), (New<ReloadEffect>(), 0));
        Assert.Equal(1, reload.ammoNeeded);
        Play(reload, null);
        Assert.Equal(2, hero.weapon.ammunition);
        Assert.Equal(1, Enemies[0].burn);

        Card remove = Custom(CardType.strategy, (New<RemoveEffect>(), 0));
        // The card is first added to the hero's run deck so the removal has something to take out.
        hero.heroData.deck.Add(remove.cardData);
        Play(remove, null);
        Assert.DoesNotContain(remove.cardData, hero.heroData.deck);
    }

    [Fact]
    public void Psy_AtTenFiresBothQueuesThenTakesTenOff()
    {
        Fight(CardClass.psyker, "RatDesSoutes");
        Hero hero = Hero;
        Effect<EchoBurnEffect>(2, hero);
        hero.positifBacklashEffects.Add(New<ForceEffect>());
        hero.positifBacklashValues.Add(1);
        // At 9 nothing fires yet; the burn echo waits in its queue.
        hero.SetPsyCounter(9);
        Assert.Equal(0, hero.burn);
        // Reaching 13 fires both queues, burn 2 from the echo and force 1 from the positive queue,
        // then empties them. The overflow is kept: 13 minus 10 leaves 3.
        hero.SetPsyCounter(13);
        Assert.Equal(new[] { 2, 1, 3 }, new[] { hero.burn, hero.force, hero.psyCounter });
        Assert.Empty(hero.backlashEffects);
        Assert.Empty(hero.positifBacklashValues);
        Assert.Equal("3/10", hero.classText.text);
    }

    [Fact]
    public void Echoes_InversionMapsToThePositive_TransmissionOfADiscardConfuses()
    {
        Fight(CardClass.psyker, "RatDesSoutes");
        Hero hero = Hero;
        Effect<EchoHealEffect>(3, hero);
        Effect<EchoBurnEffect>(1, hero);
        Effect<EchoPoisonEffect>(1, hero);
        Effect<EchoBleedEffect>(1, hero);
        Effect<EchoWeakEffect>(1, hero);
        Effect<EchoFrailEffect>(1, hero);
        Effect<EchoDiscardEffect>(1, hero);
        // One inversion per queued echo, so seven inversions turn all seven echoes into positive
        // effects and leave the negative queue empty.
        for (int i = 0; i < 7; i++) Effect<InversionEffect>(0, hero);
        Assert.Empty(hero.backlashEffects);
        Assert.Empty(hero.backlashValues);
        var mapped = hero.positifBacklashEffects.Select(e => e.GetType().Name).OrderBy(n => n);
        Assert.Equal(new[] { "DrawEffect", "ForceEffect", "LoseLifeEffect", "PurgeEffect", "PurgeEffect", "PurgeEffect", "ResistanceEffect" }, mapped);
        // The heal echo of 3 becomes a LoseLifeEffect valued -3.
        Assert.Equal(-3, hero.positifBacklashValues[hero.positifBacklashEffects.FindIndex(e => e is LoseLifeEffect)]);

        Enemy rat = Enemies[0];
        Effect<EchoDiscardEffect>(2, hero);
        // Transmitting to the rat after a discard echo of 2 confuses it by 1, and the hero's queue
        // still holds one echo afterwards.
        Effect<TransmissionEffect>(0, rat);
        Assert.Equal(1, rat.confuse);
        Assert.Single(hero.backlashEffects);
        hero.backlashEffects.Clear();
        hero.backlashValues.Clear();
        Effect<EchoBurnEffect>(2, hero);
        // A burn echo of 2 passes on whole, giving the rat burn 2.
        Effect<TransmissionEffect>(0, rat);
        Assert.Equal(2, rat.burn);
    }

    [Fact]
    public void SupprEchoAndReducePsy_StopAtEmptyAndZero()
    {
        Fight(CardClass.psyker, "RatDesSoutes");
        Hero hero = Hero;
        Effect<EchoBurnEffect>(1, hero);
        Effect<EchoPoisonEffect>(1, hero);
        Effect<EchoBleedEffect>(1, hero);
        // Removing 2 of 3 echoes leaves one. Removing 5 more then empties the queue with no error.
        Effect<SupprEchoEffect>(2, hero);
        Assert.Single(hero.backlashEffects);
        Effect<SupprEchoEffect>(5, hero);
        Assert.Empty(hero.backlashValues);
        hero.SetPsyCounter(3);
        // 3 minus 2 leaves 1. Taking 5 more stops at 0, shown as 0/10.
        Effect<ReducePsyEffect>(2, hero);
        Assert.Equal(1, hero.psyCounter);
        Effect<ReducePsyEffect>(5, hero);
        Assert.Equal("0/10", hero.classText.text);
    }

    [Fact]
    public void EnemyNextAction_PatternCycles_RandomPicksItsOwn_ConfusionWaits()
    {
        Fight(CardClass.purifier, "RatDesSoutes", "Contrebandier");
        Enemy rat = Enemies[0], smuggler = Enemies[1];
        // Each entry joins the action name and its previewed value: the first preview, then the
        // next three.
        var seen = new List<string> { rat.nextAction.name + rat.valueText.text };
        for (int i = 0; i < 3; i++)
        {
            rat.NextActionPrevision();
            seen.Add(rat.nextAction.name + rat.valueText.text);
        }
        // The rat's pattern is damage 6, poison 2, damage 5, then back to damage 6.
        Assert.Equal(new[] { "DamageAction6", "PoisonAction2", "DamageAction5", "DamageAction6" }, seen);
        for (int i = 0; i < 10; i++)
        {
            smuggler.NextActionPrevision();
            int index = smuggler.actions.IndexOf(smuggler.nextAction);
            // For the smuggler's random pick, each previewed value matches the value at the chosen
            // action's index.
            Assert.Equal(smuggler.values[index], smuggler.baseValue);
        }
        rat.confuse = 1;
        // A confused enemy waits instead and shows no value.
        rat.NextActionPrevision();
        Assert.IsType<WaitAction>(rat.nextAction);
        Assert.Equal("", rat.valueText.text);
    }

    static int[] Lines()
    {
        // Advances a frame first so the lines reflect the last summon, then counts the children of
        // the front and back lines.
        Host.Frame();
        return new[] { "EnemyFrontLine", "EnemyBackLine" }.Select(l => GameObject.Find(l).transform.childCount).ToArray();
    }

    [Fact]
    public void Formation_ThreeFourFive_AndNoMoreThanFive()
    {
        Fight(CardClass.purifier, "Larve", "Larve", "Larve");
        var manager = Find<EnemyManager>("EnemyManager");
        var larve = Asset<EnemyData>("Enemy/Larve");
        // Three larvae sit as two in front and one behind.
        Assert.Equal(new[] { 2, 1 }, Lines());
        manager.Summon(larve);
        // A fourth larva brings the counts to 3 and 2. The five slots include a placeholder.
        Assert.Equal(new[] { 3, 2 }, Lines());
        Assert.True(Shown("PlaceHolder(Clone)"));
        manager.Summon(larve);
        // A fifth larva takes the placeholder's slot.
        Assert.Equal(new[] { 3, 2 }, Lines());
        Assert.False(Shown("PlaceHolder(Clone)"));
        manager.Summon(larve);
        // A sixth summon is refused, and five enemies remain.
        Assert.Equal(5, Enemies.Length);
    }

    static EncounterManager Encounter => Find<EncounterManager>("EncounterManager");

    /// <summary>
    /// Runs the reward call and reads each offered entry from the RewardGrid children, destroying
    /// each one. It then advances a frame, since Destroy only takes effect at frame end, so the
    /// next call finds an empty grid.
    /// </summary>
    static List<T> Offered<T>(System.Action reward, System.Func<GameObject, T> data)
    {
        reward();
        Transform grid = GameObject.Find("RewardGrid").transform;
        var offered = new List<T>();
        for (int i = 0; i < grid.childCount; i++)
        {
            offered.Add(data(grid.GetChild(i).gameObject));
            Object.Destroy(grid.GetChild(i).gameObject);
        }
        Host.Frame();
        return offered;
    }

    [Fact]
    public void RewardPools_ByClassSpecRarityAndWhatTheHeroOwns()
    {
        StartSave start = Choice(CardClass.psyker);
        start.heroData.heroSpe = CardSubType.spec1;
        Run(start, "EncounterScene");
        Encounter.encounter = Asset<EncounterNode>("Biome/Spatioport/Encounter/NormalEncounter/ArchivesDuPort");
        var cards = new List<CardData>();
        for (int i = 0; i < 60; i++)
        {
            List<CardData> offer = Offered(Encounter.CardReward, r => r.GetComponent<CardReward>().cardData);
            // Each offer ends in a null "nothing" entry, and its first two cards share one rarity.
            Assert.Null(offer.Last());
            Assert.Single(offer.Take(2).Select(c => c.rarity).Distinct());
            cards.AddRange(offer.Take(2));
        }
        // Across 120 offered cards, the psyker never sees ammunition attacks or starter cards, and
        // both named cards show up.
        Assert.DoesNotContain(cards, c => c.cardType == CardType.attack && c.effects.Any(e => e is AmmunitionEffect || e is AmmunitionXEffect));
        Assert.Contains(cards, c => c.cardName == "Résonance");
        Assert.Contains(cards, c => c.cardName == "Choc mental");
        Assert.DoesNotContain(cards, c => c.rarity == Rarity.starter);
        // More rewards asked than cards of the rolled rarity: each is offered once, no endless draw.
        Encounter.encounter.nbReward = 30;
        // Asking for 30 against a smaller pool must finish: the 5-second wait fails on an endless
        // draw, and every offered card is distinct.
        Assert.True(Task.Run(() => cards = Offered(Encounter.CardReward, r => r.GetComponent<CardReward>().cardData)).Wait(5000));
        Assert.InRange(cards.Count, 3, 29);
        Assert.Equal(cards.Count, cards.Distinct().Count());

        start = Choice(CardClass.purifier);
        start.heroData.items.Add(Asset<ItemData>("Biome/Generic/Item/Generic/PlaqueDeBlindage"));
        start.heroData.weapon = Asset<WeaponData>("Biome/Generic/Item/Purifier/FusilToxique");
        Run(start, "EncounterScene");
        Encounter.encounter = Asset<EncounterNode>("Biome/Spatioport/Encounter/NormalEncounter/ConsigneOubliee");
        var items = new List<ItemData>();
        for (int i = 0; i < 60; i++) items.AddRange(Offered(Encounter.ItemReward, r => r.GetComponent<ItemReward>().itemData).Take(2));
        // The owned item, the equipped weapon and the other named weapon are never offered.
        Assert.DoesNotContain(items, i => i.itemName == "Plaque de blindage" || i.itemName == "Fusil toxique" || i.itemName == "Lance-flammes");
        Assert.Contains(items, i => i.itemName == "Épines électriques");

        // A hero who owns every item left is offered only "nothing".
        start = Choice(CardClass.psyker);
        // Owning every generic item leaves only the null entry.
        start.heroData.items.AddRange(Resources.LoadAll<ItemData>("Biome/Generic/Item/Generic"));
        Run(start, "EncounterScene");
        Encounter.encounter = Asset<EncounterNode>("Biome/Spatioport/Encounter/NormalEncounter/ConsigneOubliee");
        Assert.Equal(new ItemData[] { null }, Offered(Encounter.ItemReward, r => r.GetComponent<ItemReward>().itemData));
    }

    [Fact]
    public void EncounterStage_MidBossFinalBossBackToOneAndUnseenNormal()
    {
        string[] normal = Resources.LoadAll<EncounterNode>("Biome/Spatioport/Encounter/NormalEncounter").Select(n => n.name).ToArray();
        // Each tuple is stage, expected encounter and next stage. Stage 5 gives the mid boss, 6
        // the first normal encounter past the six already seen, and 10 the final boss with a wrap
        // back to 1.
        foreach (var (stage, expected, next) in new[] { (5, "ChefDesDockers", 6), (6, normal[6], 7), (10, "AbominationDuQuai", 1) })
        {
            StartSave start = Choice(CardClass.purifier);
            start.encounterData.encounterNumber = stage;
            start.encounterData.alreadyEncountered = Resources.LoadAll<EncounterNode>("Biome/Spatioport/Encounter/NormalEncounter").Take(6).ToList();
            Run(start, "EncounterScene");
            Assert.Equal(expected, Encounter.encounter.name);
            Assert.Equal(next, Encounter.encounterData.encounterNumber);
            // The mid-boss icon shows broken only after stage 5, and the chosen encounter is
            // appended to those already seen.
            Assert.Equal(stage > 5, Encounter.midBoss.sprite == Encounter.brokenSkull);
            Assert.Equal(Encounter.encounter, Encounter.encounterData.alreadyEncountered.Last());
        }
    }

    [Fact]
    public void GiveReward_FixedCardsFixedItemsRareItemsAtStageOneElseRandomCards()
    {
        Fight(CardClass.purifier, "RatDesSoutes");
        var rewards = Find<RewardManager>("RewardManager");
        var frappe = Asset<CardData>("Biome/Generic/Card/Generic/FrappeLourde");
        var plaque = Asset<ItemData>("Biome/Generic/Item/Generic/PlaqueDeBlindage");
        RewardData Data(List<CardData> cards, List<ItemData> items) => new RewardData(cards, items, 2, false);

        // Fixed cards are offered alone even when items are fixed too. With no fixed cards, the
        // fixed items are offered instead.
        rewards.encounter = Data(new List<CardData> { frappe }, new List<ItemData> { plaque });
        Assert.Equal(new[] { frappe }, Offered(rewards.GiveReward, r => r.GetComponent<CardReward>()?.cardData));
        rewards.encounter = Data(new List<CardData>(), new List<ItemData> { plaque });
        Assert.Equal(new[] { plaque }, Offered(rewards.GiveReward, r => r.GetComponent<ItemReward>()?.itemData));
        rewards.encounterData.encounterNumber = 1;
        rewards.encounter = Data(new List<CardData>(), new List<ItemData>());
        // At stage 1 with nothing fixed, two rare items are offered and the reward count is set to
        // 0.
        List<ItemData> rare = Offered(rewards.GiveReward, r => r.GetComponent<ItemReward>()?.itemData);
        Assert.Equal(2, rare.Count);
        Assert.All(rare, i => Assert.Equal(Rarity.rare, i.rarity));
        Assert.Equal(0, rewards.encounter.nbReward);
        // Stage 1 is always rare: a hero who owns every rare item is offered none.
        Hero.items.AddRange(Resources.LoadAll<ItemData>("Biome/Generic/Item/Generic"));
        // With every generic item owned, stage 1 offers nothing rather than falling back to cards.
        rewards.encounter = Data(new List<CardData>(), new List<ItemData>());
        Assert.Empty(Offered(rewards.GiveReward, r => r.GetComponent<ItemReward>()?.itemData));
        rewards.encounterData.encounterNumber = 3;
        rewards.encounter = Data(new List<CardData>(), new List<ItemData>());
        // Stage 3 with nothing fixed gives two random cards.
        Assert.Equal(2, Offered(rewards.GiveReward, r => r.GetComponent<CardReward>()?.cardData).Count);
        // More rewards asked than cards of the rolled rarity: each is offered once, no endless draw.
        rewards.encounter = new RewardData(new List<CardData>(), new List<ItemData>(), 30, false);
        List<CardData> cards = null;
        // As with the encounter pool, an oversized request must end within 5 seconds and offer
        // each card once.
        Assert.True(Task.Run(() => cards = Offered(rewards.GiveReward, r => r.GetComponent<CardReward>()?.cardData)).Wait(5000));
        Assert.InRange(cards.Count, 3, 29);
        Assert.Equal(cards.Count, cards.Distinct().Count());
    }
}
