/*
 * Rotates the object about its local Z axis by speed degrees per second. It does this only while
 * the component is enabled.
 */
using UnityEngine;
using System.Collections;

public class SimpleSpin : MonoBehaviour {


	Coroutine coroutineSpin;
	public float speed = 5f;
	void OnEnable()
	{
		coroutineSpin = StartCoroutine(spin());
	}

	void OnDisable()
	{
		StopCoroutine(coroutineSpin);
	}
	IEnumerator spin()
	{
		while(true)
		{
			// Yields first, so the rotation begins on the frame after the component is enabled.
			yield return null;
			transform.Rotate(0,0,Time.deltaTime * speed);
		}
	}

}
