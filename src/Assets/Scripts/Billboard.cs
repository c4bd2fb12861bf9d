/*
 * Each frame, turns the object to match the main camera's rotation; when IsNotZ is set, it keeps
 * its own Z roll and takes only the camera's X and Y angles.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
	public bool IsNotZ = false;

	void Update ()
	{
		Quaternion cameraRotation = Camera.main.transform.rotation;
		if ( IsNotZ )
		{
			transform.rotation = Quaternion.Euler( cameraRotation.eulerAngles.x, cameraRotation.eulerAngles.y, transform.rotation.eulerAngles.z );
		}
		else
		{
			transform.rotation = Camera.main.transform.rotation;
		}
	}
}
