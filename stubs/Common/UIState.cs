// Stands in for the studio's framework (Common.*): the UI state and its connector.
using UnityEngine;

namespace Common.Managers.States.UI
{
    /// <summary>
    /// The scene object a UI state shows while it runs.
    /// </summary>
    public class UIConnector : MonoBehaviour
    {
    }

    public class UIState<T> : State where T : UIConnector
    {
        protected T connector;

        /// <summary>
        /// Finds the loaded scene's connector (active or not), activates it and draws it on top.
        /// </summary>
        public override void StartState(StartParameter startParameter)
        {
            connector = FindObjectOfType<T>(true);
            if (connector == null)
            {
                Debug.Log("no " + typeof(T).Name + " in the scene");
                return;
            }
            connector.gameObject.SetActive(true);
            connector.transform.SetAsLastSibling();
        }

        public override void EndState()
        {
            if (connector != null)
            {
                connector.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The ad service's stand-in: names the placement and shows nothing.
        /// </summary>
        public void TryToShowAd(string placement)
        {
            Debug.Log("ad " + placement);
        }
    }
}
