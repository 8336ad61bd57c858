/*
 * Spins its object about local z by speed degrees per second.
 */
using UnityEngine;

public class Radar : MonoBehaviour
{
	public Radar()
	{
	}

	private void Update()
	{
		this.transform.Rotate(Vector3.forward * Time.deltaTime * this.speed);
	}

	public float speed;
}
