/*
 * Lists the hero's items. Awake takes the Hero's items list, which Hero.Start copies from
 * heroData, and Start creates one item child per entry in list order. Close destroys the parent
 * wrapper.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ItemMenu : MonoBehaviour
{
    public List<ItemData> items;

    public GameObject item;

    void Awake(){
        items = GameObject.Find("Hero").GetComponent<Hero>().items;
    }

    void Start()
    {
        //generate the item
        foreach(ItemData data in items){
            GameObject tmp_item = Instantiate(item, new Vector2(0,0), Quaternion.identity);
            // Reparenting keeps the world scale, so the local scale is reset to 1 next.
            tmp_item.transform.parent = transform;
            tmp_item.transform.localScale = new Vector2(1,1);
            tmp_item.GetComponent<Item>().itemData = data;
            tmp_item.GetComponent<Item>().SetUp();
        }
    }

    public void Close(){
        Destroy(transform.parent.gameObject);
    }
}
