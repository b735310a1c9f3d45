using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "CardData", menuName = "My Game/Card Data")]
public class CardData : Data
{
	public string cardName;
	public int cost;
	public Sprite artwork;
	public CardType cardType;
	public CardSubType cardSubType;
	public Rarity rarity;
	public bool unique;
	/// <summary>
	/// effects and effectValues are parallel lists read by the same index.
	/// </summary>
	public List<CardEffect> effects;
	public List<int> effectValues;
}
