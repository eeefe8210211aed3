using System.Collections.Generic;
using Common.Managers;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bathroom screen: the soap button spawns the soap tool, which foams the pet; once it is fully
/// foamed the water button spawns the water tool, which rinses the foam off and leaves the pet
/// clean. With no soap, an ad grants one.
/// </summary>
public class BathroomMenu : RoomMenu {

    public DownButton soapButton;
    public DownButton waterButton;

    public Text textSoapValue;
    public Image soapAdsImage;

    public GameObject soapPrefab;
    public GameObject waterPrefab;

    private SoapObject soapObject;
    private SoapObject waterObject;
    // The foam left on the pet by the soap; water is usable while it is set.
    private Dictionary<string, Dictionary<int, GameObject>> foamObjects;

    void Start () {
        soapButton.onDown = () => {
            // Presses are ignored while a tool is out or the foam waits for the water.
            if (soapObject == null && waterObject == null && foamObjects == null) {
                if (DataManager.Instance.playerData.IfAllowedDecraseConsumable(ConsumableType.Soap)) {
                    SpawnSoap();
                } else {
                    (Manager.Get<StateMachineManager>().currentState as MainMenuState).TryToShowAd("soap");
                    DataManager.Instance.playerData.AddConsumable(ConsumableType.Soap, 1);
                }

                UpdateStateOfButtons();
            }
        };
        waterButton.onDown = () => {
            if (waterObject == null && foamObjects != null) {
                SpawnWater();
            }
        };
        UpdateStateOfButtons();
    }

    public override void Initialize() {
        UpdateStateOfButtons();
    }

    /// <summary>
    /// The room cannot be left while a tool is out.
    /// </summary>
    public override bool CanChangeRoom() {
        return soapObject == null && waterObject == null;
    }

    private void SpawnSoap() {
        soapObject = Instantiate(soapPrefab).GetComponent<SoapObject>();
        soapObject.Init(SoapObject.ActionType.Foam, null);
        soapObject.AddListenerFoam(OnFoamProgress);
    }

    private void SpawnWater() {
        waterObject = Instantiate(waterPrefab).GetComponent<SoapObject>();
        waterObject.Init(SoapObject.ActionType.Water, foamObjects);
        waterObject.AddListenerWater(OnWaterProgress);
    }

    private void OnFoamProgress(float progress) {
        if (progress >= 1 && soapObject != null) {
            foamObjects = soapObject.getFoamObjects();
            Destroy(soapObject.gameObject);
            soapObject = null;
            UpdateStateOfButtons();
        }
    }

    private void OnWaterProgress(float progress) {
        if (progress >= 1 && waterObject != null) {
            PetInfo pet = FindObjectOfType<PetInfo>();
            DataManager.Instance.AddToMeter(100, MeterType.Dirt);
            pet.SetCleanLevel(1);
            pet.RestoreMeshColors();
            Destroy(waterObject.gameObject);
            waterObject = null;
            foamObjects = null;
            UpdateStateOfButtons();
            MainMenu.Instance.UpdateData();
        }
    }

    private void UpdateStateOfButtons() {
        int soapCount = DataManager.Instance.playerData.GetConsumableValue(ConsumableType.Soap);
        textSoapValue.text = string.Format("{0}", soapCount);
        // With no soap the counter hides and the ad icon shows in its place.
        textSoapValue.gameObject.SetActive(soapCount > 0);
        soapAdsImage.gameObject.SetActive(soapCount < 1);
        waterButton.interactable = foamObjects != null;
    }
}
