/*
 * Plays the "downButton" clip through the Sound singleton at the moment a pointer presses this UI
 * element.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class ButtonEvent : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        Sound.Instance.playSound("downButton");
    }
}
