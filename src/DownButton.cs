/*
 * A Button that runs the onDown callback, if one is set, on pointer press in place of the base
 * press handling.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DownButton : Button {

    public Action onDown;

    public override void OnPointerDown(PointerEventData eventData) {
        if(onDown != null) {
            onDown();
        }
    }
}
