/*
 * Receives the evolve panel's three taps and forwards each to its matching action on the
 * cEvolvePanel singleton.
 */
using UnityEngine;

public class eEvolvePanel : MonoBehaviour {

	public void HeroToBeEvolvedTapped () {
		Singleton<cEvolvePanel>.Instance.SelectHeroToBeEvolved();
	}
	
	public void FeederTapped () {
		Singleton<cEvolvePanel>.Instance.SelectFeeder();
	}
	
	public void EvolveButtonTapped(){
		Singleton<cEvolvePanel>.Instance.BeginEvolution();
	}
}
