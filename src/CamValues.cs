/// <summary>
/// Follow-camera values for one car.
/// </summary>
[System.Serializable]
public class CamValues
{
	public CarName car;
	public float height = 1.3f;
	public float distance = 4.4f;
	public float driftDistance = 4f;
}
