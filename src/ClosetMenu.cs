/*
 * Drives the clothes menu. The first Initialize creates one element per shared item and sorts them
 * into head, body and legs lists, parked inactive under a disabled parent. Switching category
 * moves the old list back there, puts the new list into the horizontal layout, marks the worn item
 * and repositions the strip. Tapping the open category's button again steps to the next item and
 * scrolls to it. Initialize and OnLeave pair a camera zoom in and out, guarded by the zoomed flag.
 */
using System.Collections.Generic;
using Common.Managers;
using UnityEngine;
using UnityEngine.UI;

public class ClosetMenu : RoomMenu {

    public Button headButton;
    public Button bodyButton;
    public Button legsButton;
    public Button zoomButton;
    public Button rightButton;
    public Button leftButton;

    public ScrollRect itemScrollRect;
    public HorizontalLayoutGroup itemElementsGroup;
    public GameObject itemElementPrefab;
    public GameObject itemsDisabledParent;
    /// <summary>
    /// Spacer elements kept as the first and last children of the layout group; CreateElements
    /// sizes them to 65% of the group height.
    /// </summary>
    public LayoutElement firstElement;
    public LayoutElement lastElement;

    private bool itemsInitialized;
    /// <summary>
    /// Keeps the zoom-in from Initialize and the zoom-out in OnLeave paired, so each runs once per
    /// visit.
    /// </summary>
    private bool zoomed = false;

    public int itemScrollPadding = 25;
    /// <summary>
    /// Every created element in allSharedItems order; it is also the list returned for any category
    /// other than Head, Body or Legs.
    /// </summary>
    public List<GameObject> itemsList = new List<GameObject>();

    public List<GameObject> headList = new List<GameObject>();
    public List<GameObject> bodyList = new List<GameObject>();
    public List<GameObject> legsList = new List<GameObject>();

    private ClothesCategories currentCategory = ClothesCategories.Legs;
    /// <summary>
    /// Position of the highlighted element within the current category list, or -1 when none is
    /// highlighted.
    /// </summary>
    private int selectedIndex = -1;

    void Start () {
        // A second tap on the open category asks SharedItemsCollection for the next item and
        // scrolls to it, while a tap on another category only switches lists.
        headButton.onClick.AddListener(() => {
            if(currentCategory == ClothesCategories.Head) {
                setSelection(SharedItemsCollection.Instance.debugNextHat(MainMenu.currentPet), true);
            }
            else {
                setClosetCategory(ClothesCategories.Head);
            }
        });
        bodyButton.onClick.AddListener(() => {
            if (currentCategory == ClothesCategories.Body) {
                setSelection(SharedItemsCollection.Instance.debugNextBody(MainMenu.currentPet), true);
            }
            else {
                setClosetCategory(ClothesCategories.Body);
            }
        });
        legsButton.onClick.AddListener(() => {
            if (currentCategory == ClothesCategories.Legs) {
                setSelection(SharedItemsCollection.Instance.debugNextLegs(MainMenu.currentPet), true);
            }
            else {
                setClosetCategory(ClothesCategories.Legs);
            }
        });
	}

    public override void Initialize() {
        if(!itemsInitialized)
            CreateElements(SharedItemsCollection.Instance.allSharedItems.Count);

        // Forced, so the list is rebuilt and the worn item re-marked even when Head is already the
        // current category.
        setClosetCategory(ClothesCategories.Head, true);

        // In the GoToClothes tutorial step, the pet's clothes are cleared before the tutorial
        // window opens.
        if(Tutorial.IsStepEqual(TutorialSteps.GoToClothes)) {
            MainMenu.currentPet.ClearClothesAll(true);
            Tutorial.ShowTutorialWindowForCurrent();
        }

        if(!zoomed) {
            zoomed = true;
            RoomManager.instance.CameraZoomAnimation(RoomManager.instance.normalFieldOfView, RoomManager.instance.getOrignalCameraPosition(), 42f, new Vector3(0f, 1.2f, 0f));
        }
    }


    public void RefereshCurrentCategory() {
        setClosetCategory(currentCategory, true);
    }

    public GameObject getFirstElemenet() {
        // Throws when the current category list is empty.
        return getListForCategory(currentCategory)[0];
    }

    public override void OnLeave() {
        if (zoomed) {
            zoomed = false;
            RoomManager.instance.CameraZoomAnimation(42f, new Vector3(0f, 1.2f, 0f), RoomManager.instance.normalFieldOfView, RoomManager.instance.getOrignalCameraPosition());
        }
    }

    public void setSelection(int logicId, bool moveScroll = false) {
        // Clears the old highlight first, so only one element shows as selected.
        if(selectedIndex != -1) {
            getListForCategory(currentCategory)[selectedIndex].GetComponent<ItemElement>().SetSelected(false);
        }
        List<GameObject> listForCategory = getListForCategory(currentCategory);
        // Maps the logic id to its position in the current list, so the id must belong to this
        // category.
        int dstSelectedIndex = listForCategory.FindIndex(obj => obj.GetComponent<ItemElement>().logicId == logicId);
        getListForCategory(currentCategory)[dstSelectedIndex].GetComponent<ItemElement>().SetSelected(true);

        selectedIndex = dstSelectedIndex;
        if (moveScroll) {
            moveScrollDoSelectedIndex();
        }
    }

    /// <summary>
    /// Shifts the item group so the selected element sits near the viewport center, then clamps the
    /// shift to plus or minus maximumXPosition. For example, with a height of 100, a viewport of
    /// 400, 5 items and index 2: the offset is -50 + 200 - 10 = 140, so the shift is 70 - 200 - 5 +
    /// 140 = 5.
    /// </summary>
    private void moveScrollDoSelectedIndex() {
        RectTransform itemsRect = itemElementsGroup.GetComponent<RectTransform>();

        int totalCount = getListForCategory(currentCategory).Count;
        // Elements are square, because CreateElements sets their min width and height to the group
        // height, so the height serves as the block width.
        float itemBlockWidth = itemsRect.rect.height;
        float scrollCenterOffset = -itemBlockWidth * 0.5f + itemScrollRect.GetComponent<RectTransform>().rect.width / 2f - 10f;
        float deltaToGo = maximumXPosition(totalCount) - itemBlockWidth * selectedIndex - 5 * (selectedIndex-1) + scrollCenterOffset;

        if (deltaToGo > 0) {
            deltaToGo = Mathf.Min(deltaToGo, maximumXPosition(totalCount));
        } else {
            deltaToGo = Mathf.Max(deltaToGo, -maximumXPosition(totalCount));
        }
        itemsRect.transform.localPosition = itemsRect.transform.localPosition.WithX(deltaToGo);
    }

    private void setClosetCategory(ClothesCategories category, bool forceChange = false) {
        // Reset before the early return, so calling for the current category without forceChange
        // leaves nothing highlighted.
        selectedIndex = -1;
        if (!forceChange && category == currentCategory)
            return;
        DisableCategory(currentCategory);

        int i = getListForCategory(category).Count;
        int selectedVisualIndex = 0;
        foreach (GameObject obj in getListForCategory(category))
        {
            obj.SetActive(true);
            obj.transform.SetParent(itemElementsGroup.transform);

            ItemElement ie = obj.GetComponent<ItemElement>();
            ie.CheckBlocking();
            // Highlights the worn item and sets the rotating index to the element after it,
            // wrapping around. For example, with 4 items and the worn item at 3, the index is
            // (3+1)%4 = 0.
            if (DataManager.Instance.playerData.currentClothes.GetValue(category) == ie.logicId) {
                ie.SetSelected(true);
                selectedIndex = selectedVisualIndex;
                SharedItemsCollection.Instance.SetRotationgIndex(category, (selectedIndex+1)%i);
            }
            else {
                ie.SetSelected(false);
            }

            selectedVisualIndex++;
        }

        RectTransform itemsRect = itemElementsGroup.GetComponent<RectTransform>();

        // Passes i + 2 so that the two spacers count toward the strip width.
        itemsRect.transform.localPosition = itemsRect.transform.localPosition.WithX(maximumXPosition(i + 2));

        // Reparenting appended the items after the spacers, so the spacers are moved back to the
        // ends.
        firstElement.transform.SetAsFirstSibling();
        lastElement.transform.SetAsLastSibling();

        currentCategory = category;
    }

    /// <summary>
    /// Half the strip width minus half the viewport width, where the strip is square blocks plus 20
    /// padding plus 5 per gap. For example, 5 elements with height 100 and a viewport of 400 give
    /// 270 - 200 = 70.
    /// </summary>
    private float maximumXPosition(int elementsCount) {
        RectTransform itemsRect = itemElementsGroup.GetComponent<RectTransform>();
        float itemBlockWidth = itemsRect.rect.height;
        float totalMaxItemsWidth = itemBlockWidth * elementsCount + 20f + (elementsCount - 1) * 5;
        
        return totalMaxItemsWidth/2f - itemScrollRect.GetComponent<RectTransform>().rect.width / 2f;
    }

    private void DisableCategory(ClothesCategories category) {
        foreach(GameObject obj in getListForCategory(category)) {
            obj.transform.parent = itemsDisabledParent.transform;
            obj.SetActive(false);
        }
    }

    private void CreateElements(int elementsCount) {
        // Set first, so later Initialize calls reuse these elements.
        itemsInitialized = true;
        RectTransform itemsRect = itemElementsGroup.GetComponent<RectTransform>();

        firstElement.minWidth = firstElement.minHeight = itemsRect.rect.height*0.65f;
        lastElement.minWidth = lastElement.minHeight = itemsRect.rect.height * 0.65f;

        //create shared
        for (int i = 0; i < elementsCount; i++) {
            SharedItemsCollection.SharedItem item = SharedItemsCollection.Instance.allSharedItems[i];

            GameObject obj = Instantiate(itemElementPrefab);
            itemsList.Add(obj);
            obj.GetComponent<ItemElement>().Init(this, item.category, item.uniqueID);
            obj.GetComponent<LayoutElement>().minHeight = itemsRect.rect.height;
            obj.GetComponent<LayoutElement>().minWidth = itemsRect.rect.height;
            obj.name = item.category + "_" +item.uniqueID;

            getListForCategory(item.category).Add(obj);

            // Elements wait inactive under the disabled parent until setClosetCategory moves their
            // category into the layout.
            obj.transform.SetParent(itemsDisabledParent.transform);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = obj.transform.localPosition.WithZ(0);
            obj.SetActive(false);
        }
    }

    private List<GameObject> getListForCategory(ClothesCategories category) {
        switch(category) {
            case ClothesCategories.Head:
                return headList;
            case ClothesCategories.Body:
                return bodyList;
            case ClothesCategories.Legs:
                return legsList;
            default:
                return itemsList;
        }
    }
}
