/*
 * Runs a social screen: Init resets and rewires the close, like and room buttons for the given
 * data and picks a random flag. Update raycasts mouse clicks through the room camera so that
 * clicked objects animate or react to a touch. The sound button flips the shared SoundsManager
 * flag and refreshes its icons.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Managers.States.UI;
using UnityEngine.UI;
using System;
using Common.Managers;

public class SocialConnector : UIConnector
{
    public Button closeButton;
    public Text nameOfPet;
    public Button likeButton;
    public Button nextSocialButton;
    public Button soundButton;
    public Button goToKichen;
    public Button gotToBathroom;
    public Button gotoPlayroom;
    public Image flag;
    public List<Sprite> flags;


    /// <summary>
    /// Syncs the icons to the current setting before adding the toggle listener.
    /// </summary>
    public void SetUpSoundButton()
    {
        InitSoundButton();
        soundButton.onClick.AddListener(() =>
        {
            // Flips the shared setting, then redraws the icons to match it.
            Manager.Get<SoundsManager>().soundEnabled = !Manager.Get<SoundsManager>().soundEnabled;
            InitSoundButton();
        });
    }

    public void InitSoundButton()
    {
        // The "icon_on" child shows while sound is enabled, "icon_off" while disabled.
        var iconOn = soundButton.transform.FindChild("icon_on").gameObject;
        var iconOff = soundButton.transform.FindChild("icon_off").gameObject;
        iconOff.SetActive(!Manager.Get<SoundsManager>().soundEnabled);
        iconOn.SetActive(Manager.Get<SoundsManager>().soundEnabled);
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The ray starts at the mouse position and goes through RoomManager's camera, and only
            // the first collider hit is checked.
            Ray ray = RoomManager.instance.cameraToRotate.ScreenPointToRay(Input.mousePosition);
            RaycastHit rayHit;
            if (Physics.Raycast(ray, out rayHit))
            {
                CheckHitable(rayHit.collider.gameObject);
            }
        }
    }

    private void CheckHitable(GameObject hitted)
    {
        // The two checks are independent, so one object can both animate and be touched.
        if (RoomManager.instance.clicableElements.Contains(hitted.name))
        {
            hitted.GetComponent<Animator>().SetTrigger("Action");
        }
        if (hitted.GetComponent<ForceObject>() != null)
        {
            hitted.GetComponent<ForceObject>().TouchIt();
        }
    }

    public void Init(string name, int language, int likesNumber, int[] roomsLevels)
    {

        // Clearing first stops repeated Init calls from stacking listeners bound to older data.
        closeButton.onClick.RemoveAllListeners();
        likeButton.onClick.RemoveAllListeners();
        goToKichen.onClick.RemoveAllListeners();
        gotToBathroom.onClick.RemoveAllListeners();
        gotoPlayroom.onClick.RemoveAllListeners();
        // Gray marks the like as not given. A click turns it white, shows likesNumber + 1 (5
        // becomes 6) and removes its own listener, so it counts once.
        likeButton.GetComponent<Image>().color = Color.gray;

        closeButton.onClick.AddListener(() =>
        {
            // Input stays blocked until the cover finishes and the state is popped.
            InputEnabler.Instance.BlockInput();
            TransitionScreen.Instance.Cover(() =>
            {
                Manager.Get<StateMachineManager>().PopState();
                TransitionScreen.Instance.Uncover(null);
                InputEnabler.Instance.EnableInput();
            });
        });
        likeButton.GetComponentInChildren<Text>().text = likesNumber.ToString();
        likeButton.onClick.AddListener(() =>
        {
            likeButton.GetComponent<Image>().color = Color.white;
            likeButton.GetComponentInChildren<Text>().text = (likesNumber + 1).ToString();
            likeButton.onClick.RemoveAllListeners();
        });
        SetRandomFlag();
        // roomsLevels needs at least three entries: index 0 is the kitchen, 1 the bathroom and 2
        // the playroom.
        goToKichen.onClick.AddListener(() =>
        {
            RoomManager.instance.GoToFakeRoom(RoomsEnum.Kitchen, roomsLevels[0]);

        });
        gotToBathroom.onClick.AddListener(() =>
        {
            RoomManager.instance.GoToFakeRoom(RoomsEnum.Bathroom, roomsLevels[1]);

        });
        gotoPlayroom.onClick.AddListener(() =>
        {
            RoomManager.instance.GoToFakeRoom(RoomsEnum.Playroom, roomsLevels[2]);

        });


    }


    public void SetNextButton(Action onNext)
    {
        // Replaces any earlier handler, so only the latest onNext runs.
        nextSocialButton.onClick.RemoveAllListeners();
        nextSocialButton.onClick.AddListener(() =>
        {
            onNext();
        });
    }

    public void SetRandomFlag()
    {
        // The integer Range excludes its maximum, so the index falls in 0..Count-1, and flags must
        // not be empty.
        flag.sprite = flags[UnityEngine.Random.Range(0, flags.Count)];
    }
}
