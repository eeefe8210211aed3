/*
 * A DownButton that carries the consumable type that KitchenMenu uses when it is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FoodButton : DownButton {

    public ConsumableType foodType;
}
