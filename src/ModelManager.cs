/*
 * Builds the ordered list of model modules for the base manager. Fields for settings, level, ads,
 * rate-us and app URL modules are assigned as those modules are constructed, so each field and the
 * list share one instance.
 */
using UnityEngine;
using Common.Managers;

public class ModelManager : AbstractModelManager {
	
	public SettingsModule settingsModel;
	public LevelModule levelModel;
	
	protected override System.Collections.Generic.List<ModelModule> ConstructModelModules() {
		var modules = new System.Collections.Generic.List<ModelModule>();
		
		settingsModel = new SettingsModule();
		modules.Add(settingsModel);
		
		// Both ad waterfall steps are set to show interstitials in place of rewarded ads.
		modules.Add(new AdWaterfallOrdersModule(Common.Waterfall.HeyzappAdWaterfallStep.Mode.SHOW_INTERSTITIALS_INSTEAD_OF_REWARDED,
		                                        Common.Waterfall.AdMobAdWaterfallStep.Mode.SHOW_INTERSTITIALS_INSTEAD_OF_REWARDED));

		levelModel = new LevelModule();
		modules.Add(levelModel);
		
		sog = new SeeOtherGamesModule();
		modules.Add(sog);

		globalBanner = new GlobalBannerModule();
		modules.Add(globalBanner);

		// ads
		modules.Add(simpleAdReq = new SimpleAdRequirementsModule(new System.Collections.Generic.List<string>() {"social", "title"}));
		modules.Add(timeBasedAdReq = new TimeBasedAdRequirementsModule(new System.Collections.Generic.List<string>() {"gameplay"}));

		modules.Add(timeBasedRateUs = new TimeBasedRateUsReminderModule());
		modules.Add(new RetentionNotificationsTextsModule());

		modules.Add(iOSAppURL = new IOSAppURLModule());

		// Each placement name is paired with a variant ending in _nofloor.
		modules.Add(new TapjoyPlacementsModule(new string[] { "Title", "Title_nofloor", "Gameplay", "Gameplay_nofloor", "Social", "Social_nofloor", 
			"package", "clothes", "food", "soap", "room_upgrade", "package_nofloor", "clothes_nofloor", "food_nofloor", "soap_nofloor", "room_upgrade_nofloor" }));

		return modules;
	}

	protected override int modelVersion
	{
		get
		{
			// The model version reported to the base manager.
			return 1;
		}
	}

	public SeeOtherGamesModule sog;
	public GlobalBannerModule globalBanner;

	public SimpleAdRequirementsModule simpleAdReq;
	public TimeBasedAdRequirementsModule timeBasedAdReq;
	public TimeBasedRateUsReminderModule timeBasedRateUs;
	public IOSAppURLModule iOSAppURL;
}
