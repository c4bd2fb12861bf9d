using UnityEngine;

public class Billboard : MonoBehaviour
{
	public bool IsNotZ = false;

	void Update ()
	{
		Quaternion qq = Camera.main.transform.rotation;
		if ( IsNotZ )
		{
			transform.rotation = Quaternion.Euler( qq.eulerAngles.x, qq.eulerAngles.y, transform.rotation.eulerAngles.z );
		}
		else
		{
			transform.rotation = Camera.main.transform.rotation;
		}
	}
}
