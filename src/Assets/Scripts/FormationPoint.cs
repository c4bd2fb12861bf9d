/*
 * Serializable pair of a time in seconds and a point number, both zero by default.
 */
using System;


[Serializable]
public class FormationPoint
{
	public FormationPoint()
	{
		Seconds = 0.0f;
		PointNumber = 0;
	}

	public float Seconds;
	public int PointNumber;
}
