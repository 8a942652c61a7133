/*
 * Spins the object around z while it is enabled, reversing direction every 1 to 3 seconds at a
 * speed of 90 to 135 degrees per second, drawn afresh each frame.
 */
using UnityEngine;
using System.Collections;

public class SpinnerControl : MonoBehaviour {

	void OnEnable ()
	{
		StartCoroutine(RandomSpin());
	}
	
	void OnDisable()
	{
		StopAllCoroutines();	
	}
	
	IEnumerator RandomSpin()
	{
		// The first reversal flips this start value, so the first spin goes the opposite way.
		int direction = Random.value > 0.5f ? 1 : -1;
		Transform trans = transform;
		
		Quaternion rotation = trans.rotation;
		
		Vector3 angles = trans.rotation.eulerAngles;
		
		while(true)
		{
			float endTime = Time.time + Random.Range(1f, 3f);
			direction *= -1;
			while(Time.time < endTime)
			{
				angles.z += direction * (Time.deltaTime * Random.Range(90f, 135f));
				// Keeps the angle in 0..360 so it does not grow without bound.
				angles.z = Mathf.Repeat(angles.z, 360);
				rotation.eulerAngles = angles;
				trans.rotation = rotation;
				yield return null;
			}
		}
	}
}
