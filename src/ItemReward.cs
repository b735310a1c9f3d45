/*
 * Reward slot for an item outcome. SetUp shows an item, a weapon or a placeholder depending on
 * itemData. OnClick stores the choice in the hero's data, saves the hero and the game, then
 * reloads the encounter scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ItemReward : MonoBehaviour
{
    // sript des reward d'items au encounter Item outcome
    public Item item;
    public Weapon weapon;
    public GameObject nothing;
    public ItemData itemData;
    private bool isWeapon;

    // Load the item or weapon basing on the item data
    public void SetUp()
    {
        if (itemData == null)
        {
            item.gameObject.SetActive(false);
            nothing.SetActive(true);
            return;
        }
        if(itemData is WeaponData){
            item.gameObject.SetActive(false);
            weapon.gameObject.SetActive(true);
            // OnClick reads this flag to choose between replacing the weapon and appending an
            // item, so SetUp must run first.
            isWeapon = true;
            weapon.itemData = (WeaponData)itemData;
            weapon.SetUp();
        }
        else{
            item.itemData = itemData;
            item.SetUp();
        }
    }

    //modifie la donnée hero item list avec l'item choisi
    public void OnClick()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("click");
        Hero hero = GameObject.Find("Hero").GetComponent<Hero>();
        if(itemData != null){
            if(isWeapon){
                // A chosen weapon replaces the hero's current one, while items are appended to the
                // list.
                hero.heroData.weapon = weapon.itemData;
            }
            else{
                hero.heroData.items.Add(item.itemData);
            }
            
        }
        SaveAndLoad saveAndLoad = GameObject.Find("Save").GetComponent<SaveAndLoad>();

        hero.SaveHeroData();
        saveAndLoad.SaveGame();

        SceneManager.LoadScene("EncounterScene");
    }
}
