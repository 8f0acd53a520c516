/*
 * Close button handler that closes the heroes list dialog.
 */
using UnityEngine;

public class eViewYourHeroesDialog : MonoBehaviour {
	
	public void CloseButtonTapped(){
		Singleton<cViewYourHeroesDialog>.Instance.Close();
	}
}
