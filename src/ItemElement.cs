/*
 * A single closet entry. Init binds it to a ClosetMenu, a category and an item id, loads the
 * sprite and wires the click. A usable item is put on the current pet and selected, advancing the
 * Dress tutorial step. Outside the tutorial, an unusable item instead tries an ad, counts a
 * watched ad for the category, re-dresses the pet in its stored item and refreshes the menu.
 */
using Common.Managers;
using UnityEngine;
using UnityEngine.UI;

public class ItemElement : MonoBehaviour {

    public Image image;
    public Image blockedIcon;
    public Image selectedIcon;
    public Text adsNumber;
    public Button button;
    public int logicId;

    private ClothesCategories category;
    private ClosetMenu logicParent;

    public void Init(ClosetMenu logicParent, ClothesCategories category, int id) {
        this.logicParent = logicParent;
        this.logicId = id;
        this.category = category;
        // Clears earlier listeners so that a repeated Init doesn't stack click handlers.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => {
            if (DataManager.Instance.canUseItem(logicId)) {
                SharedItemsCollection.Instance.setShareItemOnPet(MainMenu.currentPet, logicId);
                logicParent.setSelection(logicId);

                if (Tutorial.haveTutorialNotEnded && DataManager.Instance.playerData.tutorialStep == TutorialSteps.Dress) {
                    OnTopShow.Instance.HideHand();
                    Tutorial.SetNextStep();
                    MainMenu.Instance.UpdateData();
                }
            }
            else if (!Tutorial.haveTutorialNotEnded) {
                (Manager.Get<StateMachineManager>().currentState as MainMenuState).TryToShowAd("clothes");

                DataManager.Instance.playerData.incWatchedAdsClothes(category);
                // The pet is re-dressed only when the stored value for this category is zero or
                // more.
                if(DataManager.Instance.playerData.currentClothes.GetValue(this.category) >= 0) {
                    SharedItemsCollection.Instance.setShareItemOnPet(MainMenu.currentPet, DataManager.Instance.playerData.currentClothes.GetValue(this.category));
                }
                this.logicParent.RefereshCurrentCategory();
            }
        });

        blockedIcon.gameObject.SetActive(!DataManager.Instance.canUseItem(logicId));
        image.sprite = LoadImage(logicId);
        if (image.sprite != null) {
            // The ratio comes from the sprite bounds; for example, a sprite 2 wide and 1 high
            // gives 2.
            image.GetComponent<AspectRatioFitter>().aspectRatio = image.sprite.bounds.size.x / image.sprite.bounds.size.y;
        }

        SetText();
    }

    public void CheckBlocking() {
        blockedIcon.gameObject.SetActive(!DataManager.Instance.canUseItem(logicId));
        SetText();
    }

    public void SetSelected(bool enabled) {
        selectedIcon.gameObject.SetActive(enabled);
    }

    private void SetText() {
        SharedItemsCollection.SharedItem item = SharedItemsCollection.Instance.getItemByUniqueID(logicId);

        // Shows the ad count that DataManager reports for unlocking this item, looked up by
        // category and categoryId.
        adsNumber.text = DataManager.Instance.getNumberOfAdsToUnlockItem(item.category, item.categoryId)+"";
    }

    /// <summary>
    /// Static, so the reward popup can fetch an item sprite by id without an element.
    /// </summary>
    public static Sprite LoadImage(int itemId) {
        SharedItemsCollection.SharedItem item = SharedItemsCollection.Instance.getItemByUniqueID(itemId);

        return item.image;
    }
}
