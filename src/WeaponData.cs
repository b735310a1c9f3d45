/*
 * Asset created from the My Game/Weapon Data menu. Weapon.SetUp reads maxAmmunition, reloadCard,
 * effectToAddTarget and effectToAddValue from it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "WeaponData", menuName = "My Game/Weapon Data")]
public class WeaponData : ItemData
{
    public int maxAmmunition;
    public int ammunition;
    public CardData reloadCard;
    public CardEffect effectToAddTarget;
    public CardEffect effectToAddAll;
    public int effectToAddValue;
}
