/*
 * Receives the result panel's tap and forwards it to cEvolutionResultPanel's Close.
 */
using UnityEngine;

public class eEvolutionResultPanel : MonoBehaviour {
	public void CloseButtonTapped(){
		Singleton<cEvolutionResultPanel>.Instance.Close();
	}
}
