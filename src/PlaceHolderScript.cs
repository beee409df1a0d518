/*
 * Empty behaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class PlaceHolderScript : MonoBehaviour 
{
	private void Start () 
	{
		
	}
	
	private void Update () 
	{
		
	}
}
