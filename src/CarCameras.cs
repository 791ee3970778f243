using UnityEngine;

/// <summary>
/// Follows `target` from `distance` behind and `height` above, turned `yawAngle` degrees about it
/// from the target's heading.
/// </summary>
public class CarCameras : MonoBehaviour {

	public Transform target;
	public float distance = 6.4f;
	public float height = 2.7f;
	public float yawAngle;
	public float rotationDamping = 3f;

	public void startCarCameras()
	{
		target = GameManager.instance.Player.transform;
		InstantLookat();
	}

	public void InstantLookat()
	{
		transform.position = WantedPosition();
	}

	// Eases toward its place, so a changed yawAngle swings the camera round the target.
	void LateUpdate()
	{
		if(target == null){return;}
		transform.position = Vector3.Lerp(transform.position, WantedPosition(), rotationDamping*Time.deltaTime);
	}

	Vector3 WantedPosition()
	{
		return target.position + Quaternion.Euler(0, target.eulerAngles.y + yawAngle, 0)*new Vector3(0, height, -distance);
	}
}
