// Stands in for the studio's framework (Common.*): ad waterfall steps and cross-promotion, doing nothing.
using UnityEngine;
using Common.Managers.States;

namespace Common.Waterfall
{
    public class HeyzappAdWaterfallStep
    {
        public enum Mode { SHOW_INTERSTITIALS_INSTEAD_OF_REWARDED }
    }

    public class AdMobAdWaterfallStep
    {
        public enum Mode { SHOW_INTERSTITIALS_INSTEAD_OF_REWARDED }
    }
}

namespace Common.Crosspromo
{
    public class CrosspromoManager
    {
        /// <summary>
        /// No cross-promotion here: shows no icon.
        /// </summary>
        public void TryToShowIconAt(Canvas canvas, State state, Vector2 position)
        {
        }
    }
}
