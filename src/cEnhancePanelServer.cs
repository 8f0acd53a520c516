/*
 * Sends an enhance request to the server and applies the reply to player data. The request carries
 * the player's unique ID, the target hero ID and the vault flag in the URL, and the feeder IDs as
 * a JSON body. On an insufficient-currency error it asks cEnhancePanel to show the gold dialog. On
 * success it updates several parts of player data. It stores the enhanced hero, deletes consumed
 * heroes, updates resources and rebuilds all five champion slots. It then starts the
 * post-enhancement animation with before and after hero objects and records goal progress.
 */
using UnityEngine;

using System.Collections.Generic;
using DebugUtility;

public class cEnhancePanelServer : Singleton<cEnhancePanelServer> {
    protected cEnhancePanelServer() { }
	/// <summary>
	/// Request path prefix; EnhanceHero appends unique ID, hero ID and vault flag.
	/// </summary>
	private const string ENHANCE_URL_STRING     = "hero_enhancement/enhance/";

    /// <summary>
    /// Set by cEnhancePanel when a feeder has the Purity skill; it decides which goal update runs
    /// and is cleared after every reply.
    /// </summary>
    public bool isFeederWithPuritySkill         = false;


    public void EnhanceHero(string heroInstanceID, string JSONString, int vaultFlag  ){
        // In test mode no request is sent, so neither callback runs.
        if (Singleton<cData>.Instance.GameData.IsTestMode){ return; }

        // E.g. prefix + "u1/h9/0" for user u1, hero h9, paid with gold.
        string enhanceURL       = ENHANCE_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + heroInstanceID + "/" + vaultFlag;
        Singleton<cServer>.Instance.SendJsonRequest(enhanceURL, JSONString, new cServer.CallBackSuccessDelegate(EnhanceHeroComplete), new cServer.CallBackErrorDelegate(EnhanceHeroFailed));
    }

    public void EnhanceHeroComplete(Dictionary<string, object> responseDict){
        // The return code is compared as a string against the numeric enum values.
        string returnCode               = GenericHelper.GetString("i8", responseDict);
        
		if      (returnCode != null && returnCode.Equals(((int)cServer.cReturnCodeConst.Error).ToString()))      {
            string errorCode            = GenericHelper.GetString("i161", responseDict);

            // Only insufficient currency gets a dialog; other error codes change nothing here.
            if (errorCode != null && errorCode.Equals(((int) cServer.ERROR_TYPE.INSUFFICIENT_CURRENCY).ToString())){
                Singleton<cEnhancePanel>.Instance.ShowNotEnoughGoldDialog();    
            }
        }

        else if (returnCode != null && returnCode.Equals(((int)cServer.cReturnCodeConst.kRetHeroEnhanced).ToString()))    {
            Dictionary<string, object> enhancedHeroDictionary           = GenericHelper.GetDictionary("i3160", responseDict);
            // The enhanced hero sits under its instance ID as the first key of i3160, so a single
            // entry is expected.
            List<string> stringList                                     = new List<string>(enhancedHeroDictionary.Keys);            
            Dictionary<string, object> enhancedSingleHeroDictionary     = GenericHelper.GetDictionary(stringList[0], enhancedHeroDictionary);
            int heroBaseParsedValue                                     = GenericHelper.GetInt("i57", enhancedSingleHeroDictionary);
            // i57 is the hero base ID, looked up in game data to build the hero object.
            mHeroBase enhancedHeroBase                                  = GenericHelper.GetValue<string, mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems, heroBaseParsedValue.ToString());
            mHero enhancedHero                                          = new mHero(enhancedSingleHeroDictionary, enhancedHeroBase, stringList[0]);

            // The new hero object replaces the stored one under the same instance ID.
            Singleton<cData>.Instance.PlayerData.HeroDictionary[stringList[0]]  = enhancedHero;
            
			DebugUtility.Debug.Log("LIST:" + GenericHelper.GetValue<string, object>(responseDict, "i3317"));
			List<object> DeleteLists                                            = responseDict["i3317"] as List<object>;

            // i3317 lists the consumed feeder IDs, which are removed from the player's heroes.
            foreach (string HeroIDtoDelete in DeleteLists){
                Singleton<cData>.Instance.PlayerData.HeroDictionary.Remove(HeroIDtoDelete);
            }
            
			Dictionary<string, object> resourceDictionary                       = GenericHelper.GetDictionary("i4", responseDict);
            Singleton<cData>.Instance.UpdateUserData(resourceDictionary);
            

            // Champion assignments come back in i2007 and are applied after the hero dictionary is
            // updated, so the lookups below find the new objects.
            Dictionary<string, object> assignedChampionDictionary               = GenericHelper.GetDictionary("i2007", responseDict);

            //CLEARING CHAMPIONS
            if (Singleton<cData>.Instance.PlayerData.LeftGuardian != null)  { 
                Singleton<cData>.Instance.PlayerData.LeftGuardian.RemoveChampion();
                Singleton<cData>.Instance.PlayerData.LeftGuardian = null; 
            }
            
            if (Singleton<cData>.Instance.PlayerData.LeftHand != null)      { 
                Singleton<cData>.Instance.PlayerData.LeftHand.RemoveChampion();
                Singleton<cData>.Instance.PlayerData.LeftHand = null; 
            }
            
            if (Singleton<cData>.Instance.PlayerData.Leader != null)        { 
                Singleton<cData>.Instance.PlayerData.Leader.RemoveChampion();
                Singleton<cData>.Instance.PlayerData.Leader = null; 
            }
            
            if (Singleton<cData>.Instance.PlayerData.RightHand != null)     { 
                Singleton<cData>.Instance.PlayerData.RightHand.RemoveChampion();
                Singleton<cData>.Instance.PlayerData.RightHand = null; 
            }
            
            if (Singleton<cData>.Instance.PlayerData.RightGuardian != null) { 
               Singleton<cData>.Instance.PlayerData.RightGuardian.RemoveChampion();
               Singleton<cData>.Instance.PlayerData.RightGuardian = null;
            }

            if (assignedChampionDictionary != null){
                string LeftGuardianHeroID   = GenericHelper.GetString("i2003", assignedChampionDictionary);
                string LeftHandHeroID       = GenericHelper.GetString("i2001", assignedChampionDictionary);
                string CoachHeroID          = GenericHelper.GetString("i2005", assignedChampionDictionary);
                string RightHandHeroID      = GenericHelper.GetString("i2002", assignedChampionDictionary);
                string RightGuardianHeroID  = GenericHelper.GetString("i2004", assignedChampionDictionary);    
            
                // Each returned ID is looked up in the updated dictionary and given its slot
                // index: left guardian 0, left hand 1, leader 2, right hand 3, right guardian 4.
                if (LeftGuardianHeroID != null){
                    Singleton<cData>.Instance.PlayerData.LeftGuardian = GenericHelper.GetValue<string, mHero>(Singleton<cData>.Instance.PlayerData.HeroDictionary, LeftGuardianHeroID);
                    Singleton<cData>.Instance.PlayerData.LeftGuardian.AssignChampion(0);
                }

                if (LeftHandHeroID != null){
                    Singleton<cData>.Instance.PlayerData.LeftHand = GenericHelper.GetValue<string, mHero>(Singleton<cData>.Instance.PlayerData.HeroDictionary, LeftHandHeroID);
                    Singleton<cData>.Instance.PlayerData.LeftHand.AssignChampion(1);
                }

                if (CoachHeroID != null){
                    Singleton<cData>.Instance.PlayerData.Leader = GenericHelper.GetValue<string, mHero>(Singleton<cData>.Instance.PlayerData.HeroDictionary, CoachHeroID);
                    Singleton<cData>.Instance.PlayerData.Leader.AssignChampion(2);
                }
                
                if (RightHandHeroID != null){
                    Singleton<cData>.Instance.PlayerData.RightHand = GenericHelper.GetValue<string, mHero>(Singleton<cData>.Instance.PlayerData.HeroDictionary, RightHandHeroID);
                    Singleton<cData>.Instance.PlayerData.RightHand.AssignChampion(3);
                }

                if (RightGuardianHeroID != null){
                    Singleton<cData>.Instance.PlayerData.RightGuardian = GenericHelper.GetValue<string, mHero>(Singleton<cData>.Instance.PlayerData.HeroDictionary, RightGuardianHeroID);
                    Singleton<cData>.Instance.PlayerData.RightGuardian.AssignChampion(4);
                }
            }


            // i3199 holds the hero as it was before enhancement, read with the same instance ID
            // key.
            Dictionary<string, object> enhancedSingleHeroDictionary_  = GenericHelper.GetDictionary("i3199", responseDict);
            string stringList_                                  = new List<string>(enhancedHeroDictionary.Keys)[0];            
            Dictionary<string, object> enhancedSingleHeroDictionary_S = GenericHelper.GetDictionary(stringList_, enhancedSingleHeroDictionary_);
            int heroBaseParsedValue_                            = GenericHelper.GetInt("i57", enhancedSingleHeroDictionary_S);
            mHeroBase enhancedHeroBase_                         = GenericHelper.GetValue<string, mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems, heroBaseParsedValue_.ToString());
            mHero HeroBeforeEnhance                             = new mHero(enhancedSingleHeroDictionary_S, enhancedHeroBase_, stringList_);

            //This is the "Before " enhancement hero object
            Singleton<cEnhancePanel>.Instance.StartPostEnhancementAnimation(enhancedHero, HeroBeforeEnhance);



            // Counts consumed feeders toward the per-feeder goal.
            if(DeleteLists.Count > 0){
                //Used for GoalSystem. Update the recorded sacrificed heroes by enhancement.
                Singleton<cGoalsUpdate>.Instance.Update_GOAL_ENHANCEMENT_PER_FEEDER(DeleteLists.Count);    
            }

            
            //Used for GoalSystem. Record the enhancement of a hero in realtime to update Goal progression.
            if(isFeederWithPuritySkill){
                // A Purity feeder takes precedence; otherwise reaching max level counts as a full
                // enhancement, and any other result reports the new level.
                Singleton<cGoalsUpdate>.Instance.Update_GOAL_ENHANCEMENT(false, true);
            }
            else if(enhancedHero.Level == enhancedHero.GetMaxLevel()){
                Singleton<cGoalsUpdate>.Instance.Update_GOAL_ENHANCEMENT(true);
            }else{
                //Accumulative count. Update the count based on the increment of the hero's level even if it's not maxed out.
                Singleton<cGoalsUpdate>.Instance.Update_GOAL_ENHANCEMENT(enhancedHero.Level);                
            }
        }


        // Reset for any reply, including errors, so the next enhancement starts without a stale
        // Purity mark.
        isFeederWithPuritySkill = false;     
    }

    public void EnhanceHeroFailed(){ }
}
