using UnityEngine;

public class MenuUIs : MonoBehaviour {

	public static MenuUIs Instance;

	public GameObject FBObj;
	public GameObject messageObj;
	public GameObject adOverlay;
	public GameObject FBLoading;
	public GameObject fbLoginButton;
	public GameObject fbLogoutButton;
	public UIButton fbConnectButton;

	void Awake ()
	{
		// Instance holds the last MenuUIs to wake.
		Instance = this;
	}
}
