/*
 * Blocks UI input with an overlay made from a prefab and lets chosen objects be lifted above that
 * overlay, then returned to their former parent and sibling index. PutOnTop stores the original
 * parent and index keyed by object name, and RestoreObject reads them back. BlockInput and
 * EnableInput toggle the overlay together with the main menu's clicking.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Managers;
using UnityEngine.UI;

public class InputEnabler : MonoBehaviour {
    private GameObject _blendeInstance;
    public GameObject blendePrefab;
    private static InputEnabler _instance;

    private GameObject lastOnTop;
    private Dictionary<string, int> validSiblingIndex = new Dictionary<string, int>();
    private Dictionary<string, GameObject> validParent = new Dictionary<string, GameObject>();

    /// <summary>
    /// Built on first access, parented to the canvas with zeroed offsets and position; later calls
    /// reuse it unless it has been destroyed.
    /// </summary>
    private GameObject blendeInstance {
        get {
            if (_blendeInstance == null) {
                _blendeInstance = Instantiate(blendePrefab);
                _blendeInstance.transform.SetParent(Manager.Get<CanvasManager>().canvas.transform);
                _blendeInstance.transform.localScale = Vector3.one;
                _blendeInstance.transform.GetComponent<RectTransform>().offsetMax = Vector2.zero;
                _blendeInstance.transform.GetComponent<RectTransform>().offsetMin = Vector2.zero;
                _blendeInstance.transform.GetComponent<RectTransform>().localPosition = Vector3.zero;

            }
            return _blendeInstance;
        }
    }

    public static InputEnabler Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<InputEnabler>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// An object with no parent gets no record, so restoring it later logs an error. Records are
    /// keyed by name, so two objects with the same name overwrite each other's slot.
    /// </summary>
    public void PutOnTop(GameObject obj) {
        if (obj.transform.parent != null) {
            validSiblingIndex[obj.name] = obj.transform.GetSiblingIndex();
            validParent[obj.name] = obj.transform.parent.gameObject;
        }
        this.transform.SetAsLastSibling();
        obj.transform.SetParent(blendeInstance.transform);
        obj.transform.SetAsLastSibling();
        lastOnTop = obj;
    }

    /// <summary>
    /// Only the latest PutOnTop is tracked, and restoring does not clear it, so repeated calls
    /// restore the same object again.
    /// </summary>
    public void RestoreLastObject() {
        if (lastOnTop == null) {
            return;
        }
        RestoreObject(lastOnTop);
    }

    public void RestoreObject(GameObject obj) {
        if (!validSiblingIndex.ContainsKey(obj.name)) {
            Debug.LogError("no such item: " + obj.name);
            return;
        }
        obj.transform.SetParent(validParent[obj.name].transform);
        obj.transform.SetSiblingIndex(validSiblingIndex[obj.name]);
    }

    public void BlockInput() {
        if (MainMenu.Instance != null) {
            MainMenu.Instance.EnableClicking(false);
        }
        blendeInstance.SetActive(true);
        // Placing the overlay last makes it draw above its siblings on the canvas.
        blendeInstance.transform.SetAsLastSibling();

    }

    public void SetAtPosition(int index) {
        blendeInstance.transform.SetSiblingIndex(index);
    }

    public void EnableInput() {
        blendeInstance.SetActive(false);
        if (MainMenu.Instance != null) {
            MainMenu.Instance.EnableClicking(true);
        }
    }
}
