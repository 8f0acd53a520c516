/*
 * Button handlers on a champion card, which read the slot index or hero from the card's
 * rChampionCard and open the assignment view or hero book; tutorial mode blocks both taps.
 */
using UnityEngine;

public class eChampionCard : MonoBehaviour{
    protected eChampionCard() { }

    public void ChampionTapped(){
        if(Singleton<cTutorial>.Instance.IsTutorialMode()){
            // In the tutorial, slot taps are ignored once a hero has been assigned.
            if          (Singleton<cTutorial>.Instance.IsHeroAssigned())    { return; }
        }

        rChampionCard component         = base.gameObject.GetComponent<rChampionCard>();
        int getChampionType             = component.championType;
        Singleton<cChampionsPanel>.Instance.OpenAssignmentSelectionView(getChampionType);
    }

    public void ChampionInfoTapped(){
        if(Singleton<cTutorial>.Instance.IsTutorialMode()){
            return;
        }

        rChampionCard component         = base.gameObject.GetComponent<rChampionCard>();
        mHero infoChampion              = component.champion;

        Singleton<cHeroBookPanel>.Instance.Open(infoChampion);
    }
}
