/*
 * Exposes one public GameObject reference named startButton.
 */
using UnityEngine;

public class rStartClick : MonoBehaviour 
{
	public GameObject startButton;
}
