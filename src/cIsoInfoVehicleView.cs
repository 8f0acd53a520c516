/*
 * Declares a MonoBehaviour component with no fields or methods of its own.
 */
using UnityEngine;
using DG.Tweening;

public class cIsoInfoVehicleView : MonoBehaviour 
{

}
