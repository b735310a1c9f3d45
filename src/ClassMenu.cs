/*
 * Clicking destroys the game object this component sits on, closing the class menu.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ClassMenu : MonoBehaviour
{
    public void OnClick(){
        Destroy(gameObject);
    }
}
