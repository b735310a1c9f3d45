// Replacement for the card-hand library's CardWrapper, written from its callers: the component
// that marks each card of the hand (the card prefab carries Card and CardWrapper).
using UnityEngine;

public class CardWrapper : MonoBehaviour
{
}
