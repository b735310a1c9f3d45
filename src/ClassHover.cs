/*
 * Shows a class-specific hover panel for the hero. For the purifier it fills a weapon display once
 * and then shows or hides it. For the psyker it builds one text box under a grid for each queued
 * backlash effect while the pointer is over the object, and destroys those boxes when the pointer
 * leaves. Hero.Start assigns heroClass, weaponData and the four backlash lists before calling
 * SetUp. Because the lists are shared by reference, each hover shows the effects queued at that
 * moment. Every label is French text appended to whatever text the box prefab already holds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class ClassHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Selects the branch that SetUp and both pointer handlers take; classes other than purifier
    /// and psyker do nothing here.
    /// </summary>
    public CardClass heroClass;

    /// <summary>
    /// Copied into the Weapon component by SetUp, and only for the purifier.
    /// </summary>
    public WeaponData weaponData;

    /// <summary>
    /// Paired by index with backlashValues, as the positif lists are with each other: each values
    /// list needs at least as many entries as its effects list, because the loops index it with the
    /// effect index.
    /// </summary>
    public List<CardEffect> backlashEffects;
    public List<int> backlashValues;
    public List<CardEffect> positifBacklashEffects;
    public List<int> positifBacklashValues;

    [Header("UI")]
    public GameObject weapon;
    /// <summary>
    /// Prefab cloned once per effect on each hover.
    /// </summary>
    public GameObject backlashBox;
    /// <summary>
    /// Parent of the cloned boxes; it is active only while the pointer is over this object.
    /// </summary>
    public Transform grid;

    /// <summary>
    /// Only the purifier needs preparation: the weapon gets its data and builds itself here, so the
    /// hover later only toggles it.
    /// </summary>
    public void SetUp(){
        switch(heroClass){
            case CardClass.purifier:
                weapon.GetComponent<Weapon>().itemData = weaponData;
                weapon.GetComponent<Weapon>().SetUp();
            break;
        }
    }

    public void OnPointerEnter(PointerEventData evt){
        switch(heroClass){
            case CardClass.purifier:
                weapon.SetActive(true);
            break;
            case CardClass.psyker:
                // Before formatting, the paired value is written into the effect object, so the
                // text shows the value queued with that effect rather than whatever value the
                // shared effect last held.
                for(int i = 0; i<backlashEffects.Count; i++){
                    GameObject tmp = Instantiate(backlashBox, grid);
                    backlashEffects[i].value = backlashValues[i];
                    // A type-pattern switch, so the first matching case wins; types without a case
                    // get a placeholder line.
                    switch(backlashEffects[i]){
                        case LoseLifeEffect:
                            // The sign chooses the wording: a value of -3 shows "Perd 3 PV", and a
                            // value of 4 shows "Soigne 4 PV".
                            if(backlashEffects[i].value < 0){
                                tmp.GetComponentInChildren<TextMeshProUGUI>().text = tmp.GetComponentInChildren<TextMeshProUGUI>().text + "Perd "+ (-backlashEffects[i].value).ToString()+" PV";
                            }else{
                                tmp.GetComponentInChildren<TextMeshProUGUI>().text = tmp.GetComponentInChildren<TextMeshProUGUI>().text + "Soigne "+ backlashEffects[i].value.ToString()+" PV";
                            }
                        break;
                        case BurnEffect:
                            tmp.GetComponentInChildren<TextMeshProUGUI>().text = tmp.GetComponentInChildren<TextMeshProUGUI>().text + "Vous inflige <b>Brulûre</b>("+ backlashEffects[i].value.ToString()+")";
                        break;
                        case PoisonEffect:
                            tmp.GetComponentInChildren<TextMeshProUGUI>().text = tmp.GetComponentInChildren<TextMeshProUGUI>().text + "Vous inflige <b>Contamination</b>("+ backlashEffects[i].value.ToString()+")";
                        break;
                        case BleedEffect:
                            tmp.GetComponentInChildren<TextMeshProUGUI>().text = tmp.GetComponentInChildren<TextMeshProUGUI>().text + "Vous inflige <b>Saignement</b>("+ backlashEffects[i].value.ToString()+")";
                        break;
                        case TmpWeakEffect:
                            tmp.GetComponentInChildren<TextMeshProUGUI>().text = tmp.GetComponentInChildren<TextMeshProUGUI>().text + "Vous inflige <b>Affaiblissement</b>("+ backlashEffects[i].value.ToString()+")";
                        break;
                        case TmpFrailEffect:
                            tmp.GetComponentInChildren<TextMeshProUGUI>().text = tmp.GetComponentInChildren<TextMeshProUGUI>().text + "Vous inflige <b>Fragilité</b>("+ backlashEffects[i].value.ToString()+")";
                        break;
                        case DiscardEffect:
                            tmp.GetComponentInChildren<TextMeshProUGUI>().text = tmp.GetComponentInChildren<TextMeshProUGUI>().text + "Défausse "+ backlashEffects[i].value.ToString()+" carte";
                            // The plural ending applies only above 1: a value of 2 reads "Défausse
                            // 2 cartes aléatoire de votre main", while 1 or 0 stays singular.
                            if(backlashEffects[i].value > 1){
                                tmp.GetComponentInChildren<TextMeshProUGUI>().text = tmp.GetComponentInChildren<TextMeshProUGUI>().text + "s aléatoire de votre main";
                            }else{
                                tmp.GetComponentInChildren<TextMeshProUGUI>().text = tmp.GetComponentInChildren<TextMeshProUGUI>().text + " aléatoire de votre main";
                            }
                        break;
                        default:
                            tmp.GetComponentInChildren<TextMeshProUGUI>().text = tmp.GetComponentInChildren<TextMeshProUGUI>().text + "Effet à text non pris en compte";
                        break;
                    }
                    
                }
                // Positive effects follow the same build-and-format steps, after all the negative
                // boxes, so they appear later in the grid.
                for(int i = 0; i<positifBacklashEffects.Count; i++){
                    GameObject tmp = Instantiate(backlashBox, grid);
                    positifBacklashEffects[i].value = positifBacklashValues[i];
                    switch(positifBacklashEffects[i]){
                        case HealEffect:
                            if(positifBacklashEffects[i].value < 0){
                                tmp.GetComponentInChildren<TextMeshProUGUI>().text = tmp.GetComponentInChildren<TextMeshProUGUI>().text + "Perd "+ (-positifBacklashEffects[i].value).ToString()+" PV";
                            }else{
                                tmp.GetComponentInChildren<TextMeshProUGUI>().text = tmp.GetComponentInChildren<TextMeshProUGUI>().text + "Soigne "+ positifBacklashEffects[i].value.ToString()+" PV";
                            }
                        break;
                        case PurgeEffect:
                            tmp.GetComponentInChildren<TextMeshProUGUI>().text = tmp.GetComponentInChildren<TextMeshProUGUI>().text + "Retire tous vos effets négatifs";
                        break;
                        case ForceEffect:
                            tmp.GetComponentInChildren<TextMeshProUGUI>().text = tmp.GetComponentInChildren<TextMeshProUGUI>().text + "Gagne <b>Puissance</b>("+ positifBacklashEffects[i].value.ToString()+")";
                        break;
                        case ResistanceEffect:
                            tmp.GetComponentInChildren<TextMeshProUGUI>().text = tmp.GetComponentInChildren<TextMeshProUGUI>().text + "Gagne <b>Résistance</b>("+ positifBacklashEffects[i].value.ToString()+")";
                        break;
                        case DrawEffect:
                            tmp.GetComponentInChildren<TextMeshProUGUI>().text = tmp.GetComponentInChildren<TextMeshProUGUI>().text + "Pioche "+ positifBacklashEffects[i].value.ToString()+" carte";
                            // A draw of 2 reads "Pioche 2 cartes"; a draw of 1 or less stays
                            // singular.
                            if(positifBacklashEffects[i].value > 1){
                                tmp.GetComponentInChildren<TextMeshProUGUI>().text = tmp.GetComponentInChildren<TextMeshProUGUI>().text + "s";
                            }
                        break;
                        default:
                            tmp.GetComponentInChildren<TextMeshProUGUI>().text = tmp.GetComponentInChildren<TextMeshProUGUI>().text + "Effet à text non pris en compte";
                        break;
                    }
                    
                }
                // The grid is shown only after every box exists.
                grid.gameObject.SetActive(true);
            break;
        }
        
    }

    public void OnPointerExit(PointerEventData evt){
        switch(heroClass){
            case CardClass.purifier:
                weapon.SetActive(false);
            break;
            case CardClass.psyker:
                // Destroy is deferred to the end of the frame, so childCount stays the same during
                // the loop and every child gets visited.
                for(int i = 0; i<grid.childCount; i++){
                    Destroy(grid.GetChild(i).gameObject);
                }
                grid.gameObject.SetActive(false);
            break;
        }
    }
}
