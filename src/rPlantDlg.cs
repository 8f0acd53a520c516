/*
 * Holds references to the plant dialog's widgets: crop name, plots remaining, cost, instructions,
 * slider and its thumb collider, crop image, plant button label and seeds in stock.
 */
using UnityEngine;

public class rPlantDlg : MonoBehaviour
{
	public UILabel lblCropName;
	public UILabel lblPlotsRemaining;
	public UILabel lblCostValue;
	public UILabel lblInstructions;
	public UISlider slider;
	public UITexture imgCrop;
	public BoxCollider thumbCollider;
	public UILabel lblPlantBtn;
	public UILabel seedsInStock;
}
