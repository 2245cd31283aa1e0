/*
 * Keeps the last awakened instance in Instance; OpenInvite enables its invite button.
 */
using UnityEngine;

public class InviteFriends : MonoBehaviour {

	public static InviteFriends Instance;

	public UIButton inviteButton;

	void Awake ()
	{
		Instance = this;
	}

	public void OpenInvite ()
	{
		inviteButton.isEnabled = true;
	}
}
