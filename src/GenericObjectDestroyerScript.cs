/*
 * Destroys its object on SelfDestroy, or TTL seconds after Start when DestroyDelayed is set.
 */
using UnityEngine;

public class GenericObjectDestroyerScript : MonoBehaviour 
{

	[SerializeField] private bool DestroyDelayed;
	[SerializeField] private int TTL;

	public void SelfDestroy()
	{
		Destroy (gameObject);
	}

	void Start()
	{
		if (DestroyDelayed == true) 
		{
			Destroy (gameObject, TTL);
		}
			
	}
}
