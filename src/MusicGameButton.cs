/*
 * Tags a touchable button with the lane index that a tap on it plays.
 */
using UnityEngine;

public class MusicGameButton : MonoBehaviour {

    public int lane;
}
