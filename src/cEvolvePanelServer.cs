/*
 * Sends the evolve request for a hero and a feeder and applies the server's reply to the local
 * player data. On the handled reply, the handler builds the evolved hero and stores it, and it
 * refreshes the user data. It clears and reassigns the five champion slots from the reply. It
 * builds the pre-evolution and feeder heroes for the animation, removes the feeder from the hero
 * collection and reports the evolution to the goals tracker. After all that, it hands the heroes
 * to cEvolvePanel to continue the animation flow.
 */
using System.Collections.Generic;

public class cEvolvePanelServer : Singleton<cEvolvePanelServer>
{

    private const string EVOLVE_URL_STRING = "altar_of_heroes/evolve/";

    protected cEvolvePanelServer()
    {
    }

    public void EvolveHero(string heroInstanceID, string feederInstanceID, int vaultFlag)
    {
        cAudio.Instance.PlaySfxEvolveStep1();
        // The path is the evolve prefix, then the player's unique id, the hero's instance id, the
        // feeder's instance id and the vault flag, separated by slashes. A vault payment ends the
        // path in "/1".
        string urlString = EVOLVE_URL_STRING + cData.Instance.GameData.UniqueId + "/" + heroInstanceID + "/" + feederInstanceID + "/" + vaultFlag.ToString();
        cServer.Instance.SendGetRequest(urlString,
                                        EvolveHeroComplete, EvolveHeroFailed, kServer.REQUEST_TYPE.None);
    }

    public void EvolveHeroComplete(Dictionary<string, object> responseDict)
    {
        cAudio.Instance.PlaySfxEvolveStep2();
        string errorCode = GenericHelper.GetString ( "i8", responseDict );
        // The reply is processed only when i8 equals "5005". With any other value, or none, the
        // handler only plays the sound. Inside that branch, an i161 value of "5002" shows the
        // not-enough-gold dialog instead of applying results.
        if (errorCode != null && errorCode.Equals ( "5005" ))
        {
            string subErrorCode = GenericHelper.GetString ( "i161", responseDict );
            if ( subErrorCode != null && subErrorCode.Equals ( "5002" ) )
            {
                Singleton<cEvolvePanel>.Instance.ShowNotEnoughGoldDialog ();
            }
            else
            {
                Dictionary<string, object> evolvedHeroDict = GenericHelper.GetDictionary ( "i3160", responseDict );
                // The evolved hero's instance id is the first key of the i3160 dictionary. A reply
                // that holds no entry there would throw here.
                string evolvedHeroInstaceID = new List<string> ( evolvedHeroDict.Keys )[0];
                Dictionary<string, object> evolvedHeroDetailsDict = GenericHelper.GetDictionary ( evolvedHeroInstaceID, evolvedHeroDict );
                int evolvedHeroBaseID = GenericHelper.GetInt ( "i57", evolvedHeroDetailsDict );
                mHeroBase evolvedHeroBase = cData.Instance.GameData.HeroBaseItems.GetValue ( evolvedHeroBaseID.ToString () );
                mHero evolvedHero = new mHero ( evolvedHeroDetailsDict, evolvedHeroBase, evolvedHeroInstaceID );
                // The evolved hero is stored under its instance id before the champion slots are
                // rebuilt. A slot that names that id therefore resolves to the new hero object.
                cData.Instance.PlayerData.HeroDictionary [evolvedHeroInstaceID] = evolvedHero;

                Dictionary<string, object> updatedUserDataDict = GenericHelper.GetDictionary ( "i4", responseDict );
                cData.Instance.UpdateUserData ( updatedUserDataDict, false );

                Dictionary<string, object> championDataDict = GenericHelper.GetDictionary ( "i2007", responseDict );
                // Every champion slot is emptied, with RemoveChampion called on its hero, before
                // reassignment. Slots the reply does not name stay empty, and if i2007 is missing,
                // all five stay empty.
                if (cData.Instance.PlayerData.LeftGuardian != null)
                {
                    cData.Instance.PlayerData.LeftGuardian.RemoveChampion ();
                    cData.Instance.PlayerData.LeftGuardian = null;
                }
                if (cData.Instance.PlayerData.LeftHand != null)
                {
                    cData.Instance.PlayerData.LeftHand.RemoveChampion ();
                    cData.Instance.PlayerData.LeftHand = null;
                }
                if (cData.Instance.PlayerData.Leader != null)
                {
                    cData.Instance.PlayerData.Leader.RemoveChampion ();
                    cData.Instance.PlayerData.Leader = null;
                }
                if (cData.Instance.PlayerData.RightHand != null)
                {
                    cData.Instance.PlayerData.RightHand.RemoveChampion ();
                    cData.Instance.PlayerData.RightHand = null;
                }
                if (cData.Instance.PlayerData.RightGuardian != null) {
                    cData.Instance.PlayerData.RightGuardian.RemoveChampion ();
                    cData.Instance.PlayerData.RightGuardian = null;
                }
                
                // Slots are assigned by the indices 0 to 4, in the order left guardian, left hand,
                // leader, right hand and right guardian. Each id is looked up in the player's hero
                // dictionary, which must hold that hero for AssignChampion to be called.
                if (championDataDict != null) {
                    string accHeroGuardianLeft = GenericHelper.GetString ("i2003", championDataDict);
                    string accHeroChampLeft = GenericHelper.GetString ("i2001", championDataDict);
                    string accHeroLeader = GenericHelper.GetString ("i2005", championDataDict);
                    string accHeroChampRight = GenericHelper.GetString ("i2002", championDataDict);
                    string accHeroGuardianRight = GenericHelper.GetString ("i2004", championDataDict);

                    if ( accHeroGuardianLeft != null) {
                        cData.Instance.PlayerData.LeftGuardian = cData.Instance.PlayerData.HeroDictionary.GetValue ( accHeroGuardianLeft );
                        cData.Instance.PlayerData.LeftGuardian.AssignChampion ( 0 );
                    }
                    
                    if ( accHeroChampLeft != null) {
                        cData.Instance.PlayerData.LeftHand = cData.Instance.PlayerData.HeroDictionary.GetValue ( accHeroChampLeft );
                        cData.Instance.PlayerData.LeftHand.AssignChampion ( 1 );
                    }
                    
                    if ( accHeroLeader != null) {
                        cData.Instance.PlayerData.Leader = cData.Instance.PlayerData.HeroDictionary.GetValue ( accHeroLeader );
                        cData.Instance.PlayerData.Leader.AssignChampion ( 2 );
                    }
                    
                    if ( accHeroChampRight != null) {
                        cData.Instance.PlayerData.RightHand = cData.Instance.PlayerData.HeroDictionary.GetValue ( accHeroChampRight );
                        cData.Instance.PlayerData.RightHand.AssignChampion ( 3 );
                    }
                    
                    if ( accHeroGuardianRight != null) {
                        cData.Instance.PlayerData.RightGuardian = cData.Instance.PlayerData.HeroDictionary.GetValue ( accHeroGuardianRight );
                        cData.Instance.PlayerData.RightGuardian.AssignChampion ( 4 );
                    }
                }

                Dictionary<string, object> savedHeroDict = GenericHelper.GetDictionary ( "i3200", responseDict );
                // The instance id used to read i3200 comes from the keys of the evolved hero
                // dictionary.
                string savedHeroInstaceID = new List<string>(evolvedHeroDict.Keys)[0];
                Dictionary<string, object> savedHeroDetailsDict = GenericHelper.GetDictionary ( savedHeroInstaceID, savedHeroDict );
                int savedHeroBaseID = GenericHelper.GetInt ( "i57", savedHeroDetailsDict );
                mHeroBase savedHeroBase = cData.Instance.GameData.HeroBaseItems.GetValue ( savedHeroBaseID.ToString () );
                mHero savedHero = new mHero ( savedHeroDetailsDict, savedHeroBase, savedHeroInstaceID );

                Dictionary<string, object> deletedHeroDict = GenericHelper.GetDictionary ( "i3201", responseDict );
                // The consumed feeder's id is the first key of i3201. It is used both to build the
                // hero shown in the animation and to remove that hero from the player's collection
                // below.
                string deletedHeroInstanceID = new List<string>(deletedHeroDict.Keys)[0];
                Dictionary<string, object> deletedHeroDetailsDict = GenericHelper.GetDictionary ( deletedHeroInstanceID, deletedHeroDict );
                int deletedHeroBaseID = GenericHelper.GetInt ( "i57", deletedHeroDetailsDict );
                mHeroBase deletedHeroBase = cData.Instance.GameData.HeroBaseItems.GetValue ( deletedHeroBaseID.ToString () );
                mHero deletedHero = new mHero ( deletedHeroDetailsDict, deletedHeroBase, deletedHeroInstanceID );

                // The animation starts before the feeder is removed from the hero dictionary. The
                // deletedHero object passed here is built from the reply, not taken from the
                // dictionary.
                Singleton<cEvolvePanel>.Instance.StartPostEvolveAnimation ( evolvedHero, savedHero, deletedHero );

                cData.Instance.PlayerData.HeroDictionary.Remove ( deletedHeroInstanceID );
                // The goal update receives the evolved hero's new Evolution value.
                cGoalsUpdate.Instance.Update_GOAL_EVOLUTION ( evolvedHero.Evolution );
            }
        }
    }

    public void EvolveHeroFailed()
    {
        
    }
}
