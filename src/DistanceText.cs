/*
 * Shows the car's distance travelled as an eight-digit odometer, one digit per label from a to h.
 * Start seeds the total from the level manager's saved distance. LateUpdate runs only while the
 * level is in GameStart: it adds how far the car's centre of mass moved since the last frame,
 * writes the total back to the level manager and redraws.
 */
using UnityEngine;

public class DistanceText : MonoBehaviour {

	float distanceTravelled = 0;
	Vector3 lastPosition;
	
	public UILabel a;
	public UILabel b;
	public UILabel c;
	public UILabel d;
	public UILabel e;
	public UILabel f;
	public UILabel g;
	public UILabel h;
	
	Transform car;
	
	Vector3 toDecrease = Vector3.zero;
	
	
	void Start(){
		
		car = LevelManager.Instance.m_Car.CenterOfMass.transform;
		
		distanceTravelled = LevelManager.Instance.distance;
		
		lastPosition = car.position;
		
		distance = Mathf.FloorToInt(LevelManager.Instance.distance);
		
		Show();
	}
	
	
	void LateUpdate(){
		
		if(LevelManager.Instance.gameState != LevelState.GameStart){
			
			try{
				// Outside play the last position keeps following the car, so a later resume does
				// not count the gap as travel; the empty catch ignores a failure to read the car.
				lastPosition = car.position;
			}
			catch{}
			return;
		}
		
		distanceTravelled += Vector3.Distance(car.position, lastPosition);
		lastPosition = car.position;
		
		distance = Mathf.FloorToInt(distanceTravelled);
		distance = Mathf.Clamp(distance, 0f, 100000000f);
		
		LevelManager.Instance.distance = distanceTravelled;
		
		
		Show();
		
	}
	
	
	
	float distance;
	
	void Show (){
		
		
		
		string no = distance.ToString();
		// Leading zeros pad the number to eight characters, for example 345 becomes 00000345, and
		// each label then takes one character.
		if(distance < 10){
			no= "0000000" + no;
		}
		else if(distance < 100){
			no = "000000" + no;
			b.text = no.Substring(0,1);
			c.text = no.Substring(1,1);
			d.text = no.Substring(2,1);
			e.text = no.Substring(3,1);
		}
		else if(distance < 1000){
			no = "00000" + no;
		}
		else if(distance < 10000){
			no = "0000" + no;
		}
		else if(distance < 100000){
			no = "000" + no;
		}
		else if(distance < 1000000){
			no = "00" + no;
		}
		else if(distance < 10000000){
			no = "0" + no;
		}
		
		
		a.text = no.Substring(0,1);
		b.text = no.Substring(1,1);
		c.text = no.Substring(2,1);
		d.text = no.Substring(3,1);
		e.text = no.Substring(4,1);
		f.text = no.Substring(5,1);
		g.text = no.Substring(6,1);
		h.text = no.Substring(7,1);
		
		
	}
}
