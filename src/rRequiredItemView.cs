/*
 * Widget references of the required-item popup, filled and recoloured by cRequiredItemView.Init.
 */
using UnityEngine;

public class rRequiredItemView : MonoBehaviour 
{
	public UILabel titleLabel;
	public UILabel buyButtonLabel;
	public UILabel messageTextLabel;
	public UILabel requiredLabel;
	
	public UILabel requiredAttackScoreLabel;
	public UILabel requiredDefenseScoreLabel;
}
