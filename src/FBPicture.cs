using UnityEngine;

public class FBPicture : MonoBehaviour {
	
	
	UITexture picture;
	
	
	/// <summary>
	/// Shows the cached picture if there is one. Otherwise it shows the default and requests the
	/// picture, which is stored in GameManager for later enables.
	/// </summary>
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
	
	
	void MyPictureCallback(FBResult result) {
		
        // On error the same request is sent again and this callback waits for it.
        if(result.Error != null){
			
	        Debug.Log(result.Error);
			
			FB.API(Util.GetPictureURL("me", 128, 128), HttpMethod.GET, MyPictureCallback);
			
			return;
        }
		 
		try{
			
		GameManager.picture = result.Texture;
		
		MenuUIs.Instance.FBObj.SetActive(true);
		MenuUIs.Instance.messageObj.SetActive(false);
		
		picture.mainTexture = GameManager.picture;
		}
		catch{}
		
    }
	
	
	

	
}
