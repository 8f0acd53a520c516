/*
 * Sends the alliance-info and send-supply requests, then turns each reply into a dialog or a
 * hand-off to cMyAlliance. GetAllianceInfo goes through cAllianceInfoServer. SendSuppliesToPlayer
 * posts straight to cServer and keeps the recipient's name for the reply handler. Status fields in
 * a reply are read as strings, and IsTrue and IsFalse each match one fixed value.
 * ShouldShowDialogForCondition pairs such a match with a dialog, so the supply reply handler is a
 * chain of checks that stops at the first hit. The shared dialog helpers hide the SNSLoader before
 * they show anything.
 */
using UnityEngine;
using System.Collections.Generic;

public class cMyAllianceServer : Singleton<cMyAllianceServer>
{
    private const string SEND_SUPPLIES_URL_STRING = "guild_supplies/send_supply";
    /// <summary>
    /// Recipient of the supply request in flight. SendSuppliesToPlayer sets it, and
    /// SendSuppliesComplete reads it to fill FMT_NAME, then clears it once no error check has
    /// matched.
    /// </summary>
    private string playerNameReceivingSupplies;

    protected cMyAllianceServer()
    {

    }

    public void GetAllianceInfo(string allianceId)
    {
        // Both callbacks are handed to cAllianceInfoServer, so the reply comes back to this class,
        // not to whoever called GetAllianceInfo.
        Singleton<cAllianceInfoServer>.Instance.GetAllianceInfo(allianceId, ServerMyAllianceInfoComplete, ServerMyAllianceInfoError);
    }

    public void ServerMyAllianceInfoComplete(Dictionary<string, object> resDict)
    {
        if (IsFalse("i497", resDict))  //"Guild not found" check
        {
            // Returns before cMyAlliance sees the reply, so a not-found reply never reaches
            // GetAllianceInfoComplete.
            Singleton<cCommonDialog>.Instance.Show("KEY_ERROR", "KEY_NO_GUILD_FOUND", cCommonDialog.dialogButtonType.Ok,
                                                   null);
            return;
        }

        // Parse alliance data
        Singleton<cMyAlliance>.Instance.GetAllianceInfoComplete(resDict);
    }
    private void ServerMyAllianceInfoError(Dictionary<string, object> resDict = null)
    {

    }

    //////// Supply Send Functions ///////////

    public void SendSuppliesToPlayer(string playerName)
    {
        string urlString = SEND_SUPPLIES_URL_STRING;

        // The request body carries the target's name and this player's uid from GameData.
        Dictionary<string, string> requestDict = new Dictionary<string, string>();
        requestDict.Add("player_name", playerName);
        requestDict.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);

        Singleton<cServer>.Instance.SendPostRequest(urlString, requestDict, SendSuppliesComplete, SendSuppliesError);
        // A second call before the first reply arrives overwrites this, so the reply handler names
        // the latest recipient.
        playerNameReceivingSupplies = playerName;
    }
    /// <summary>
    /// Checks run in a fixed order, and the first one that matches shows its dialog and returns.
    /// Only when none match does the handler read the updated user data under i4.
    /// </summary>
    private void SendSuppliesComplete(Dictionary<string, object> resDict)
    {
        // Busy.
        if (ShouldShowDialogForCondition("i512", "KEY_SERVER_BUSY", "KEY_SERVER_BUSY_LONG", resDict))
        {
            return;
        }

        // Not in alliance.
        if (ShouldShowDialogForCondition("i525", "KEY_ERROR", "KEY_MEMBER_NOT_IN_ALLIANCE", resDict))
        {
            return;
        }

        // No more supplies left. 
        if (ShouldShowDialogForCondition("i544", "KEY_ERROR", "KEY_NO_MORE_SUPPLIES_LEFT", resDict))
        {
            return;
        }

        // Cannot send supplies to this player
        string title = Singleton<cLocale>.Instance.GetString("KEY_ERROR");
        // This FMT_NAME dictionary is reused for the success message below, so it still holds the
        // name after the field is cleared.
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("FMT_NAME", playerNameReceivingSupplies);
        string message = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_CANNOT_SEND_SUPPLIES_TO_NAME", dict);
        // Unlike the checks above, this one is given title and message already localized. That is
        // why customDialog is true: the text goes to ShowText instead of being passed to Show as
        // keys.
        if (ShouldShowDialogForCondition("i545", title, message, resDict, false, true))
        {
            Singleton<SNSLoader>.Instance.Hide();
            return;
        }

        // Reached only when none of the four checks matched.
        playerNameReceivingSupplies = null;

        Dictionary<string, object> dataDict = GenericHelper.GetDictionary("i4", resDict);
        // If i4 yields null, nothing is shown and cMyAlliance is not told the supply was sent.
        if (dataDict != null)
        {
            Singleton<cData>.Instance.UpdateUserData(dataDict, true);
            title = Singleton<cLocale>.Instance.GetString("KEY_SUCCESS");
            message = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_SENT_SUPPLY_SUCCESSFULLY_TO_NAME", dict);
            Singleton<cCommonDialog>.Instance.ShowText(title, message, cCommonDialog.dialogButtonType.Ok, null);

            Singleton<cAudio>.Instance.PlaySfxGiftSent();

            // Runs after UpdateUserData, so cData already holds the reply's data when cMyAlliance
            // is notified.
            Singleton<cMyAlliance>.Instance.SendSupplyComplete();
        }
    }
    private void SendSuppliesError()
    {
        ShowDialog("KEY_ERROR", "KEY_ERROR");
    }

    // Generic functions to simplify parsing dictionaries

    private int GetIntForKey(string key, Dictionary<string, object> dict)
    {
        // Returns -1 for a missing key, so a caller can't tell a missing key from a stored -1.
        if (dict.ContainsKey(key))
        {
            return GenericHelper.GetInt(key, dict);
        }

        return -1;
    }

    /// <summary>
    /// Returns null for a missing key, which makes IsTrue and IsFalse answer false when the status
    /// field is absent.
    /// </summary>
    private string GetStringForKey(string key, Dictionary<string, object> dict)
    {
        if (dict.ContainsKey(key))
        {
            return GenericHelper.GetString(key, dict);
        }

        return null;
    }

    /// <summary>
    /// Same guard as the two above; gives null when the key is missing.
    /// </summary>
    private Dictionary<string, object> GetDictionaryForKey(string key, Dictionary<string, object> dict)
    {
        if (dict.ContainsKey(key))
        {
            return GenericHelper.GetDictionary(key, dict);
        }

        return null;
    }

    /// <summary>
    /// checkFalse picks the test: false tests with IsTrue, true tests with IsFalse. customDialog
    /// picks the display: false passes title and text to Show as keys, true passes them to ShowText
    /// as ready text. Returns true only when the test matched and a dialog was shown. For example,
    /// with checkFalse false and resDict["i512"] equal to "5002", the busy dialog is shown and true
    /// is returned.
    /// </summary>
    private bool ShouldShowDialogForCondition(string keyCondition, string dialogTitle, string dialogText, Dictionary<string, object> resDict, bool checkFalse = false, bool customDialog = false)
    {
        if (checkFalse == false)
        {
            if (IsTrue(keyCondition, resDict))
            {
                if (customDialog == false)
                {
                    ShowDialog(dialogTitle, dialogText);
                }
                else
                {
                    ShowCustomDialog(dialogTitle, dialogText);
                }
                return true;
            }
        }
        else
        {
            if (IsFalse(keyCondition, resDict))
            {
                if (customDialog == false)
                {
                    ShowDialog(dialogTitle, dialogText);
                }
                else
                {
                    ShowCustomDialog(dialogTitle, dialogText);
                }
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True only when the key exists and its string is exactly "5002". Any other value, "5003"
    /// included, gives false, so IsTrue and IsFalse can both be false for the same key.
    /// </summary>
    private bool IsTrue(string key, Dictionary<string, object> dict)
    {
        string val = GetStringForKey(key, dict);
        if (val != null && val.Equals("5002"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Counterpart of IsTrue that matches "5003" instead.
    /// </summary>
    private bool IsFalse(string key, Dictionary<string, object> dict)
    {
        string val = GetStringForKey(key, dict);
        if (val != null && val.Equals("5003"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Hides the SNSLoader, then passes title and text to Show unchanged, as localization keys.
    /// </summary>
    private void ShowDialog(string title, string text)
    {
        Singleton<SNSLoader>.Instance.Hide();
        Singleton<cCommonDialog>.Instance.Show(title, text, cCommonDialog.dialogButtonType.Ok, null);
    }

    /// <summary>
    /// Same as ShowDialog but goes through ShowText, for callers that have already localized their
    /// strings.
    /// </summary>
    private void ShowCustomDialog(string title, string text)
    {
        Singleton<SNSLoader>.Instance.Hide();
        Singleton<cCommonDialog>.Instance.ShowText(title, text, cCommonDialog.dialogButtonType.Ok, null);
    }

}
