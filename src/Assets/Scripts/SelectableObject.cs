/*
 * Raises onSelect when the event system selects this object or the pointer enters it, but only
 * while its own Selectable exists, is active and is interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class SelectableObject : MonoBehaviour, ISelectHandler, IPointerEnterHandler
{
    public class ButtonSelectedEvent : UnityEvent { }
    private ButtonSelectedEvent m_OnSelect = new ButtonSelectedEvent();
    public ButtonSelectedEvent onSelect
    {
        get { return m_OnSelect; }
        set { m_OnSelect = value; }
    }

    public void OnSelect(BaseEventData eventData)
    {
        Select();
    }

    public virtual void OnPointerEnter(PointerEventData eventData)
    {
        Select();
    }

    public void Select()
    {
        Selectable selectable = GetComponent<Selectable>();
        // Hovering over a disabled or non-interactable button returns here without firing
        // onSelect.
        if (selectable == null || !selectable.IsActive() || !selectable.IsInteractable())
        {
            return;
        }

        m_OnSelect.Invoke();
    }
}
