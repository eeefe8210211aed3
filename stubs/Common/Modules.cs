// Stands in for the studio's framework (Common.*): the framework's own model modules.
using System.Collections.Generic;
using UnityEngine;
using Common.Model;
using Common.Waterfall;

namespace Common.Managers
{
    /// <summary>
    /// Asks for a rating after some play time, then again every interval, until the game is rated.
    /// </summary>
    public class TimeBasedRateUsReminderModule : ModelModule
    {
        const string nextReminderKey = "rate_us_next_reminder";
        const string ratedKey = "rate_us_rated";

        public override void FillModelDescription(ModelDescription descriptions)
        {
            descriptions.AddDescription("rateUs.firstReminder", 300);
            descriptions.AddDescription("rateUs.reminderInterval", 600);
        }

        /// <summary>
        /// True when playtime (seconds) passed the next reminder time; the next time then moves on.
        /// </summary>
        public bool HasToShowRateReminder(int playtime)
        {
            if (PlayerPrefs.GetInt(ratedKey, 0) == 1)
            {
                return false;
            }
            if (playtime < PlayerPrefs.GetInt(nextReminderKey, settings.GetInt("rateUs.firstReminder")))
            {
                return false;
            }
            PlayerPrefs.SetInt(nextReminderKey, playtime + settings.GetInt("rateUs.reminderInterval"));
            return true;
        }

        public void RatedAlready()
        {
            PlayerPrefs.SetInt(ratedKey, 1);
        }
    }

    // Plain stand-ins for the ad, store and notification modules: they only keep what they are given.
    public class AdWaterfallOrdersModule : ModelModule
    {
        public HeyzappAdWaterfallStep.Mode heyzappMode;
        public AdMobAdWaterfallStep.Mode adMobMode;

        public AdWaterfallOrdersModule(HeyzappAdWaterfallStep.Mode heyzappMode, AdMobAdWaterfallStep.Mode adMobMode)
        {
            this.heyzappMode = heyzappMode;
            this.adMobMode = adMobMode;
        }

        public override void FillModelDescription(ModelDescription descriptions)
        {
        }
    }

    public class SimpleAdRequirementsModule : ModelModule
    {
        public List<string> placements;

        public SimpleAdRequirementsModule(List<string> placements)
        {
            this.placements = placements;
        }

        public override void FillModelDescription(ModelDescription descriptions)
        {
        }
    }

    public class TimeBasedAdRequirementsModule : ModelModule
    {
        public List<string> placements;

        public TimeBasedAdRequirementsModule(List<string> placements)
        {
            this.placements = placements;
        }

        public override void FillModelDescription(ModelDescription descriptions)
        {
        }
    }

    public class TapjoyPlacementsModule : ModelModule
    {
        public string[] placements;

        public TapjoyPlacementsModule(string[] placements)
        {
            this.placements = placements;
        }

        public override void FillModelDescription(ModelDescription descriptions)
        {
        }
    }

    public class SeeOtherGamesModule : ModelModule
    {
        public override void FillModelDescription(ModelDescription descriptions)
        {
        }
    }

    public class GlobalBannerModule : ModelModule
    {
        public override void FillModelDescription(ModelDescription descriptions)
        {
        }
    }

    public class RetentionNotificationsTextsModule : ModelModule
    {
        public override void FillModelDescription(ModelDescription descriptions)
        {
        }
    }

    public class IOSAppURLModule : ModelModule
    {
        public override void FillModelDescription(ModelDescription descriptions)
        {
        }
    }
}
