/*
 * Shows the player's profile picture each time it is enabled. If GameManager already caches a
 * picture, that picture is used. Otherwise the default picture is shown and the image is
 * requested, and the callback caches it, displays it and swaps the message object for the profile
 * view.
 */
using UnityEngine;

public class FBPicture : MonoBehaviour {
	
	
	UITexture picture;
	
	
	void OnEnable(){
		
		picture = GetComponent<UITexture>();
		
		if(GameManager.picture != null){
			picture.mainTexture = GameManager.picture;
		}
		else{
			picture.mainTexture = GameManager.Instance.defaultPicture;
			FB.API(Util.GetPictureURL("me", 128, 128), HttpMethod.GET, MyPictureCallback);
		}
		
		
	}
	
	
	int pictureTried = 0;
	void MyPictureCallback(FBResult result) {
		
        // On error the same request is sent again, until 50 failures in a row; the counter is
        // zeroed on success.
        if(result.Error != null){
			pictureTried++;
	        Debug.Log(result.Error);
			
			if(pictureTried< 50)
				FB.API(Util.GetPictureURL("me", 128, 128), HttpMethod.GET, MyPictureCallback);
			
			return;
        }
		 
		pictureTried = 0;
		// Any exception in these steps, such as a missing menu instance, is ignored; the picture
		// may already be cached by then.
		try{
			
		GameManager.picture = result.Texture;
		picture.mainTexture = GameManager.picture;
		
		MenuUIs.Instance.FBObj.SetActive(true);
		MenuUIs.Instance.messageObj.SetActive(false);
		}
		catch{}
		
    }
	
	
	

	
}
