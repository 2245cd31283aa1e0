/*
 * Shows the ad network's More Apps page for the main menu and keeps a menu overlay in step with
 * its display events. Listeners are attached on enable and removed on disable and destroy. A click
 * shows the page if it is cached, otherwise it starts caching it.
 */
using UnityEngine;
using ChartboostSDK;

public class MoreApps : MonoBehaviour {

	public float checkTime = 5f;

	
	void OnEnable ()
	{
		AttachChartboostListeners();
	}
	
	void Awake ()
	{
		InitAds();
	}

	void InitAds()
	{
		checkTime = 5f;
		// Caching starts on Awake so the page may be ready by the first click.
		Chartboost.cacheMoreApps(CBLocation.MainMenu);
		
	}

	void OnClick()
	{
		if(Chartboost.hasMoreApps(CBLocation.MainMenu))
		{
			
			Chartboost.showMoreApps(CBLocation.MainMenu);
			
		}
		else {
			
			// Nothing is shown on this click; the user must click again once caching finishes.
			Chartboost.cacheMoreApps(CBLocation.MainMenu);

		}
	}

	void OnDisable()
	{
		DetachChartboostListeners();
	}
	
	void OnDestroy()
	{
		// Removing handlers that were already removed on disable leaves the events unchanged.
		DetachChartboostListeners();
	}

	void AttachChartboostListeners()
	{
		Chartboost.didDismissMoreApps += Chartboost_MoreAppsDissmissed;
		Chartboost.didDisplayMoreApps += Chartboost_didShowMoreApps;
		Chartboost.didCloseMoreApps += Chartboost_didCloseMoreApps;
	}

	void DetachChartboostListeners()
	{
		Chartboost.didDismissMoreApps -= Chartboost_MoreAppsDissmissed;
		Chartboost.didDisplayMoreApps -= Chartboost_didShowMoreApps;
		Chartboost.didCloseMoreApps -= Chartboost_didCloseMoreApps;

	}

	/// <summary>
	/// After a dismissal the overlay is hidden and the page is cached again for the next click.
	/// </summary>
	void Chartboost_MoreAppsDissmissed(CBLocation location) 
	{
		MenuUIs.Instance.adOverlay.SetActive(false);
		Chartboost.cacheMoreApps(CBLocation.MainMenu);
	}
	
	void Chartboost_didCloseMoreApps(CBLocation location)
	{
		MenuUIs.Instance.adOverlay.SetActive(false);

	}
	
	void Chartboost_didShowMoreApps(CBLocation location)
	{
		MenuUIs.Instance.adOverlay.SetActive(true);
	}
}
