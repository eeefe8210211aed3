/*
 * Runs the kitchen. While no food is out, pressing a food button either spends one consumable and
 * spawns that food, or tries an ad and adds the ad reward amount. The spawned FoodObject calls
 * OnFoodHit, which clears it and counts feeds for the Feeding tutorial step. Room changes are
 * refused while food is out, and leaving the room destroys it.
 */
using Common.Managers;
using UnityEngine;
using UnityEngine.UI;

public class KitchenMenu : RoomMenu {

    public FoodButton[] foodSpawnButtons;
    public GameObject[] foodGameobjects;

    public Text[] textFoodValues;
    public Image[] foodAdsImage;

    public FoodObject foodObject;
    private int timesFeed = 0;
    private int tutorialFeedTimeNeeded = 1;


    void Start () {
        int i = 0;
        foreach (FoodButton button in foodSpawnButtons) {
            // Copied per iteration so that each callback keeps its own button position, which
            // indexes foodGameobjects, the food power and the ad reward.
            var foodId = i;

            if (button != null) {
                button.onDown = () => {
                    // Only one food may be out at a time; presses made while one exists do
                    // nothing.
                    if (foodObject == null) {
                        OnTopShow.Instance.HideHand();
                        if (DataManager.Instance.playerData.IfAllowedDecraseConsumable(button.foodType)) {
                            SpawnFood(button.foodType, foodId);
                        } else {
                            (Manager.Get<StateMachineManager>().currentState as MainMenuState).TryToShowAd("food");
                            DataManager.Instance.playerData.AddConsumable(button.foodType, DataManager.Instance.GetFoodCountForAd(foodId));
                        }

                        UpdateStateOfFoodCounter();
                    }
                };
            }
            i++;
        }
        UpdateStateOfFoodCounter();
    }

    public void OnFoodHit() {
        if (DataManager.Instance.playerData.tutorialStep == TutorialSteps.Feeding) {
            // With tutorialFeedTimeNeeded at 1, the first hit during the Feeding step advances the
            // tutorial.
            timesFeed ++;
            if(timesFeed >= tutorialFeedTimeNeeded) {
                Tutorial.SetNextStep();
                MainMenu.Instance.UpdateData();
            }
        }
        foodObject = null;
    }

    public override void Initialize() {
        UpdateStateOfFoodCounter();
    }

    public override bool CanChangeRoom() {
        return foodObject == null;
    }

    public void SpawnFood(ConsumableType foodType, int foodId) {
        DestroyFood();

        GameObject go = Instantiate(foodGameobjects[foodId]);

        foodObject = go.GetComponent<FoodObject>();
        foodObject.transform.RotateAround(foodObject.getTouchPosition(), Vector3.up, RoomManager.instance.cameraYRot());

        // Init receives the prefab's position, not the spawned copy's.
        foodObject.Init(foodType, DataManager.Instance.getFoodPower(foodId), foodGameobjects[foodId].transform.position, OnFoodHit);

        go.transform.position = foodObject.getTouchPosition();
        foodObject.transform.RotateAround(foodObject.getTouchPosition(), Vector3.up, RoomManager.instance.cameraYRot());

        // Triggers WaitingForFood on the Animator of the first PetInfo found.
        FindObjectOfType<PetInfo>().GetComponent<Animator>().SetTrigger("WaitingForFood");
        UpdateStateOfFoodCounter();
    }

    public override void OnLeave() {
        DestroyFood();
    }

    private void UpdateStateOfFoodCounter() {
        int foodId = 0;
        // textFoodValues and foodAdsImage are indexed in parallel with foodSpawnButtons and need
        // at least as many entries.
        foreach (FoodButton button in foodSpawnButtons) {
            int foodCount = DataManager.Instance.playerData.GetConsumableValue(button.foodType);
            textFoodValues[foodId].text = string.Format("{0}", foodCount);
            // The counter shows only while food is left; at zero, the ad icon takes its place.
            textFoodValues[foodId].gameObject.SetActive(foodCount > 0);
            foodAdsImage[foodId].gameObject.SetActive(foodCount < 1);

            foodId++;
        }
    }

    public void DestroyFood() {
        if (foodObject != null) {
            Destroy(foodObject.gameObject);
            foodObject = null;
        }
    }
}
