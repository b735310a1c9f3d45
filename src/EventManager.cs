/*
 * Exposes the shared events configuration that managers fetch from this object.
 */
using UnityEngine;

public class EventManager : MonoBehaviour
{
    public config.EventsConfig eventsconfig;
}
