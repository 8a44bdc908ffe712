/*
 * Holds the demon-sight flag; Awake publishes the latest instance statically.
 */
using UnityEngine;

public class DemonEyesManager : MonoBehaviour {

	public static DemonEyesManager instance = null;

	public bool isActive;

	void Awake()
	{
		instance = this;
	}
}
