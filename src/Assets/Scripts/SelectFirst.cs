/*
 * Selects a Selectable on this object or its children each time it is enabled, unless
 * RunAutomatically is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectFirst : MonoBehaviour {

    public bool RunAutomatically = true;

    void OnEnable () {
        if (RunAutomatically)
            Select ();
    }

    public void Select () {
        Selectable selectable = GetComponentInChildren<Selectable> ();

        if (selectable == null) {
            // With no Selectable found, nothing is selected.
            return;
        }

        selectable.Select ();
    }
}
