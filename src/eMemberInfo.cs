/*
 * Button handlers for the member info popup. Each reads the member's name from the playerName
 * label of the rMyAllianceMemberInfo on the same object, which SetLabels filled from mMemberData,
 * and passes it to cMyAllianceMemberInfoDialog, so that label's text is what the server requests
 * use.
 */
using UnityEngine;

public class eMemberInfo : MonoBehaviour {

    public void MessageClicked() {
        string memberName = GetComponent<rMyAllianceMemberInfo>().playerName.text;
        Singleton<cMyAllianceMemberInfoDialog>.Instance.MessageMember(memberName);
    }

    public void PromoteClicked() {
        string memberName = GetComponent<rMyAllianceMemberInfo>().playerName.text;
        Singleton<cMyAllianceMemberInfoDialog>.Instance.PromoteMember(memberName);
    }

    public void DemoteClicked() {
        string memberName = GetComponent<rMyAllianceMemberInfo>().playerName.text;
        Singleton<cMyAllianceMemberInfoDialog>.Instance.DemoteMember(memberName);
    }

   public void KickClicked() {
        string memberName = GetComponent<rMyAllianceMemberInfo>().playerName.text;
        Singleton<cMyAllianceMemberInfoDialog>.Instance.KickMember(memberName);
    }

    public void CloseClicked() {
        Singleton<cMyAllianceMemberInfoDialog>.Instance.Close();
    }
}
