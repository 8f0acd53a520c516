/*
 * Shows a popup for one alliance member. Open instantiates the MemberInfoDialog prefab under the
 * given parent, registers Close with cViewStack, fills labels from mMemberData, asks
 * cMyAllianceMemberInfoServer for fresh attack and defense scores, and enables buttons by the
 * viewer's rank and war state. referenceFile is non-null only while the popup exists, so late
 * score responses are dropped after Close. Promote, demote and kick go through the server class,
 * whose success dialogs call back into PromoteOrDemoteComplete or KickComplete to close the popup
 * and reload cMyAlliance.
 */
using UnityEngine; using DebugUtility; using System; using System.Reflection; using System.IO;
using System.Collections.Generic;

public class cMyAllianceMemberInfoDialog : Singleton<cMyAllianceMemberInfoDialog> {

    private rMyAllianceMemberInfo referenceFile;

    protected cMyAllianceMemberInfoDialog() {}


    public void Open(mMemberData memberData,Transform parentTransform) {
        GameObject menu = GameObject.Instantiate(Resources.Load("MemberInfoDialog")) as GameObject;
        Singleton<cViewStack>.Instance.PushView(menu, Close);
        // After parenting, scale and position are reset so the prefab sits at the parent's origin
        // at unit size.
        menu.transform.parent = parentTransform;
        menu.transform.localScale = Vector3.one;
        menu.transform.localPosition = Vector3.zero;

        referenceFile = menu.GetComponent<rMyAllianceMemberInfo>();
        SetLabels(memberData);

        // The scores set from memberData below are overwritten when this response reaches
        // SetMemberAtkAndDef.
        Singleton<cMyAllianceMemberInfoServer>.Instance.GetPlayerAtkDef(memberData.PlayerName);

        // All four start disabled. A leader viewing someone else gets message, promote and kick,
        // loses kick when WarStatus is 3 or when it is 2 with the prep lock flag "5002", and gets
        // demote unless the target's rank is 3. Ranks 2 and 3 viewing someone else get message
        // only, and nobody gets buttons on their own entry. For example a leader in WarStatus 2
        // with flag "5003" keeps kick.
        Deactivate(referenceFile.messageBtn);
        Deactivate(referenceFile.promoteBtn);
        Deactivate(referenceFile.demoteBtn);
        Deactivate(referenceFile.kickBtn);

        if (Singleton<cData>.Instance.PlayerData.GuildRank == 1 && !memberData.PlayerName.Equals(Singleton<cData>.Instance.PlayerData.PlayerName)) {
            Activate(referenceFile.kickBtn);
            Activate(referenceFile.messageBtn);
            Activate(referenceFile.promoteBtn);

            if ( Singleton<cData>.Instance.PlayerData.WarStatus == 3 ) {
                Deactivate(referenceFile.kickBtn);
            } else if (Singleton<cData>.Instance.PlayerData.WarStatus == 2 
                        && Singleton<cData>.Instance.GameData.AllianceSettings.AlliancePrepLockFlag.Equals("5002")) {
                Deactivate(referenceFile.kickBtn);
            }

            if (memberData.Rank != 3) {
                Activate(referenceFile.demoteBtn);
            }
        }
        else if (Singleton<cData>.Instance.PlayerData.GuildRank.Equals(2) || Singleton<cData>.Instance.PlayerData.GuildRank.Equals(3)) {
            if (!memberData.PlayerName.Equals(Singleton<cData>.Instance.PlayerData.PlayerName)) {
                Activate(referenceFile.messageBtn);
            }
        }

    }

    private void SetLabels(mMemberData memberData) {
        referenceFile.playerName.text = memberData.PlayerName;
        referenceFile.titleLabel.text = Singleton<cLocale>.Instance.GetString("KEY_TITLE") + " :";
        referenceFile.levelLabel.text = Singleton<cLocale>.Instance.GetString("KEY_LEVEL") + " :";
        // These two keys carry their own colon, so no " :" is appended.
        referenceFile.fightsWonLabel.text = Singleton<cLocale>.Instance.GetString("KEY_FIGHTS_WON_COLON");
        referenceFile.defenseScoreLabel.text = Singleton<cLocale>.Instance.GetString("KEY_DEFENSE_SCORE") + " :";
        referenceFile.armySizeLabel.text = Singleton<cLocale>.Instance.GetString("KEY_ARMY_SIZE") + " :";
        referenceFile.honorPointsLabel.text = Singleton<cLocale>.Instance.GetString("KEY_HONOR_POINTS") + " :";
        referenceFile.bountiesClaimedLabel.text = Singleton<cLocale>.Instance.GetString("KEY_BOUNTIES_CLAIMED_COLON");
        referenceFile.attackScoreLabel.text = Singleton<cLocale>.Instance.GetString("KEY_ATTACK_SCORE") + " :";

        // now set the data
        referenceFile.playerTitle.text = memberData.RankTitle;
        referenceFile.playerLevel.text = memberData.Level.ToString();
        referenceFile.fightsWonCount.text = memberData.FightsWon.ToString();
        referenceFile.playerDefenseScore.text = memberData.DefenseScore.ToString(); 
        // The honor points row shows WarPoints.
        referenceFile.honorPointsCount.text = memberData.WarPoints.ToString();
        referenceFile.bountiesClaimedCount.text = memberData.BountiesClaimed.ToString();
        referenceFile.playerAttackScore.text = memberData.AttackScore.ToString();
        referenceFile.armyCount.text = memberData.ArmySize.ToString();

        // Set Button Labels
        referenceFile.kickBtnLabel.text = Singleton<cLocale>.Instance.GetString("KEY_KICK");
        referenceFile.messageBtnLbl.text = Singleton<cLocale>.Instance.GetString("KEY_MESSAGE");
        referenceFile.promoteBtnLbl.text = Singleton<cLocale>.Instance.GetString("KEY_PROMOTE");
        referenceFile.demoteBtnLabel.text = Singleton<cLocale>.Instance.GetString("KEY_DEMOTE");
    }

    public void SetMemberAtkAndDef(Dictionary<string,object> playerAtkDefDic) {
        // Drops a response that arrives after Close has destroyed the popup.
        if (referenceFile == null) {
            return;
        }
        Dictionary<string,object> attackDictionary = GenericHelper.GetDictionary("i138", playerAtkDefDic);
        Dictionary<string,object> defenseDictionary = GenericHelper.GetDictionary("i137", playerAtkDefDic);

        referenceFile.playerDefenseScore.text = GenericHelper.GetInt("i138", attackDictionary).ToString();
        referenceFile.playerAttackScore.text = GenericHelper.GetInt("i137", defenseDictionary).ToString();

    }

    public void Close() {
        // A second Close would dereference the null referenceFile, so it runs once per Open.
        GameObject.Destroy(referenceFile.gameObject);
        referenceFile = null;
        GenericHelper.FreeMemory();
    }

    private void Activate(GameObject button) {
        // Toggles NGUI's UIButton.isEnabled, leaving the button visible.
        button.GetComponent<UIButton>().isEnabled = true;
    }

    private void Deactivate(GameObject button) {
        button.GetComponent<UIButton>().isEnabled = false;
    }

    public void MessageMember(string memberName) {
        Singleton<cAllianceMessageDialog>.Instance.Open(AllianceMessageDialogContext.PrivateMessageMember,memberName, null);
    }

    public void PromoteMember(string memberName) {
        // The loader is hidden by whichever server response handler runs.
        Singleton<SNSLoader>.Instance.Show();
        Singleton<cMyAllianceMemberInfoServer>.Instance.PromotePlayer(memberName);
    }

    public void DemoteMember(string memberName) {
        Singleton<SNSLoader>.Instance.Show();
        Singleton<cMyAllianceMemberInfoServer>.Instance.DemotePlayer(memberName);
    }

    public void PromoteOrDemoteComplete() {
        Singleton<SNSLoader>.Instance.Hide();
        // Closing first, then reloading, lets the reopened alliance screen fetch the member list
        // with the new rank.
        Close();
        Singleton<cMyAlliance>.Instance.ReloadMenu();
    }

    public void KickMember(string memberName) {
        Singleton<SNSLoader>.Instance.Show();
        Singleton<cMyAllianceMemberInfoServer>.Instance.KickPlayer(memberName);
    }

    public void KickComplete() {
        // The loader was already hidden by the kick response handler.
        Close();
        Singleton<cMyAlliance>.Instance.ReloadMenu();
    }

    public void ShowDialogPLayerIsAlreadyVP() {

        Dictionary<string,string> formatDic = new Dictionary<string, string>();
        // FMT_VP_TITLE in the localized text is replaced with the localized VP title.
        formatDic.Add("FMT_VP_TITLE",GetVPRankTitle());

        string description = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_ALREADY_VP",formatDic);
        Singleton<cCommonDialog>.Instance.ShowText(Singleton<cLocale>.Instance.GetString("KEY_SORRY"),description,cCommonDialog.dialogButtonType.Ok,null);
        Singleton<SNSLoader>.Instance.Hide();
    }

    public void ShowDialogAllianceVPsFull() {

        Dictionary<string,string> formatDic = new Dictionary<string, string>();
        formatDic.Add("FMT_VP_TITLE",GetVPRankTitle());

        string description = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_VP_FULL",formatDic);
        Singleton<cCommonDialog>.Instance.ShowText(Singleton<cLocale>.Instance.GetString("KEY_SORRY"),description,cCommonDialog.dialogButtonType.Ok,null);
        Singleton<SNSLoader>.Instance.Hide();
    }

    private string GetVPRankTitle() {
        // Entry 1 is the settings entry that GetSupplyLimit uses for rank 2.
        Dictionary<string,object> VPDictionary = Singleton<cData>.Instance.GameData.AllianceSettings.AllianceRanksSettingArray[1] as Dictionary<string,object>;

        if (VPDictionary != null) {
            // Builds a locale key from the stored name, for example "vice" becomes "KEY_VICE".
            string rankTitle = "KEY_" +GenericHelper.GetString("i493", VPDictionary).ToUpper();
            return Singleton<cLocale>.Instance.GetString(rankTitle);
        }

        // Null when entry 1 is not a dictionary; the format placeholder then gets null.
        return null;
    }
}
