// Stands in for the studio's framework (Common.*): the rate-us connector and the support screen.
using System;
using UnityEngine.UI;
using Common.Managers.States.UI;

namespace Common.Managers.States
{
    /// <summary>
    /// Star buttons pick the star count (1 to 5); apply hands it on, return leaves.
    /// </summary>
    public class RateUsStateConnector : UIConnector
    {
        public Button[] stars;
        public Button applyButton;
        public Button returnButton;

        public Action<int> onApplyButtonClicked;
        public Action onReturnButtonClicked;

        int selectedStars;

        void OnEnable()
        {
            SelectStars(0);
        }

        void Start()
        {
            for (int i = 0; i < stars.Length; i++)
            {
                int count = i + 1;
                stars[i].onClick.AddListener(() => SelectStars(count));
            }
            applyButton.onClick.AddListener(() =>
            {
                if (onApplyButtonClicked != null)
                    onApplyButtonClicked(selectedStars);
            });
            returnButton.onClick.AddListener(() =>
            {
                if (onReturnButtonClicked != null)
                    onReturnButtonClicked();
            });
        }

        void SelectStars(int count)
        {
            selectedStars = count;
            // Nothing to apply before a star is picked.
            applyButton.interactable = count > 0;
        }
    }

    public class SupportStateStartParameter : StartParameter
    {
        public Action onReturn;
        public bool noEmailMode;
    }

    public class SupportStateConnector : UIConnector
    {
        public Text messageText;
        public InputField emailInput;
        public Button returnButton;

        public Action onReturnButtonClicked;

        void Start()
        {
            returnButton.onClick.AddListener(() =>
            {
                if (onReturnButtonClicked != null)
                    onReturnButtonClicked();
            });
        }
    }

    /// <summary>
    /// The support screen: a message, an e-mail field unless noEmailMode, and a return button.
    /// </summary>
    public class SupportState : UIState<SupportStateConnector>
    {
        public override void StartState(StartParameter startParameter)
        {
            base.StartState(startParameter);
            var parameter = startParameter as SupportStateStartParameter ?? new SupportStateStartParameter();
            connector.emailInput.gameObject.SetActive(!parameter.noEmailMode);
            connector.messageText.text = parameter.noEmailMode
                ? "Sorry to hear that! Tell us what we can do better."
                : "Sorry to hear that! Leave your e-mail and tell us what we can do better.";
            connector.onReturnButtonClicked = parameter.onReturn;
        }
    }
}
