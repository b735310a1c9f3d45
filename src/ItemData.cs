/*
 * Asset listing an item's details and its parallel effect, trigger and value lists, read by index
 * in Item.SetUp.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ItemData", menuName = "My Game/Item Data")]
public class ItemData : Data
{
	public string itemName;
	public CardClass itemClass;
	public CardSubType spec;
	public Rarity rarity;
	public Sprite artwork;
	public List<CardEffect> effects;
	public List<TriggerCondition> triggers;
	public List<int> values;
}
