/*
 * Turns a WWW response into a parsed dictionary, or reports why it cannot by showing one dialog
 * per failure kind. GetValidatedDictionary checks in order that the response exists, that it
 * carries no error, and that its signature passes cServerHelper.ValidateData. It then checks that
 * the text is non-empty, parses as a JSON object, and has status fields matching the accepted
 * codes; only then is the dictionary returned. Other paths report through ConnectFailed or
 * InvalidTransaction, or in one case report nothing, and all of them return null.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

using fastJSON;


public class cServerError : Singleton<cServerError> 
{
    /// <summary>
    /// A null www is reported as a timeout rather than dereferenced.
    /// </summary>
    public Dictionary<string, System.Object> GetValidatedDictionary(WWW www)
    {
        if (www == null)
        {
            ConnectFailed(kServer.SERVER_ERROR.RequestTimeOut);
        }
        else if (String.IsNullOrEmpty(www.error))
        {
            string responseData = www.text;
            if (Singleton<cServerHelper>.Instance.ValidateData(responseData))
            {
                Dictionary<string, System.Object> dictionary = new Dictionary<string, System.Object>();

                string responsemsg = responseData;

                // Empty text can get here when ValidateData skips its check.
                if (String.IsNullOrEmpty(responsemsg))
                {
                    ConnectFailed(kServer.SERVER_ERROR.InvalidJson);
                }
                else
                {
                    // The cast gives null for JSON that is not an object, for example an array,
                    // and that case is reported as InvalidDictionary.
                    dictionary = fastJSON.JSON.Parse(responsemsg) as Dictionary<string, System.Object>;

                    if (dictionary != null)
                    {
                        // Acceptance needs field i8 equal to the first code and s1 different from
                        // the second; when s1 matches, no dialog is shown and null is returned.
                        if (GenericHelper.GetStringFromDictionary(dictionary, "i8").ToString() == "5005")
                        {
                            if (GenericHelper.GetStringFromDictionary(dictionary, "s1") == "5002")
                            {
                            }
                            else
                            {
                                return dictionary;
                            }
                        }
                        else
                        {
                            InvalidTransaction(dictionary);
                        }
                    }
                    else
                    {
                        ConnectFailed(kServer.SERVER_ERROR.InvalidDictionary);
                    }
                }
            }
            else
            {
                ConnectFailed(kServer.SERVER_ERROR.InvalidSignature);
            }
        }
        else
        {

            ConnectFailed(kServer.SERVER_ERROR.InternetError);
        }

        return null;
    }



    /// <summary>
    /// The checks run in order and only the first match acts; for example, a dictionary whose
    /// checksum and user fields both match shows only the device dialog. When nothing matches,
    /// nothing is shown.
    /// </summary>
    public void InvalidTransaction(Dictionary<string, System.Object> dictionary)
    {
        string statusCode = GenericHelper.GetStringFromDictionary(dictionary, "s1");
        string error = GenericHelper.GetStringFromDictionary(dictionary, "i9");

        string checksum = GenericHelper.GetStringFromDictionary(dictionary, "i3310");      
        string deviceId = GenericHelper.GetStringFromDictionary(dictionary, "i3313");             
        string user = GenericHelper.GetStringFromDictionary(dictionary, "i3219");
        string down = GenericHelper.GetStringFromDictionary(dictionary, "i3216");

        if(DebugUtility.Debug.isDebugBuild)
            DebugUtility.Debug.Log("Server Error Has Occurred \n " + error);

 

        if (statusCode != null && statusCode.Equals("5002"))
        {
            ServerError(dictionary, error);
        }
        else if (checksum != null && checksum.Equals("5003"))
        {
            // StartGameTicker is cleared before the dialog only in the two device and session
            // cases.
            Singleton<cData>.Instance.GameData.StartGameTicker = false;
            ConnectFailed(kServer.SERVER_ERROR.InvalidDeviceId);
        }
        else if (deviceId != null && deviceId.Equals("5003"))
        {
            Singleton<cData>.Instance.GameData.StartGameTicker = false;
            ConnectFailed(kServer.SERVER_ERROR.InvalidSessionId);
        }
        else if (user != null && user.Equals("5002"))
        {
            ConnectFailed(kServer.SERVER_ERROR.InvalidUser);
        }
        else if (down != null && down.Equals("5002"))
        {
            ConnectFailed(kServer.SERVER_ERROR.ServerDown);
        }
        else
        {
        }
    }

    /// <summary>
    /// Shows the server-supplied text read from field i9, then hides the SNSLoader.
    /// </summary>
    public void ServerError(Dictionary<string, System.Object> dictionary, string error)
    {
        Singleton<cCommonDialog>.Instance.ShowText("Server Error!", error, cCommonDialog.dialogButtonType.Ok, null);
        Singleton<SNSLoader>.Instance.Hide();
    }


    /// <summary>
    /// Each error kind maps to a fixed dialog text, and both the device and the session kinds show
    /// the same message. A kind without a case shows nothing.
    /// </summary>
    public void ConnectFailed(kServer.SERVER_ERROR errorType)
    {
     
        switch (errorType)
        {
            case kServer.SERVER_ERROR.InternetError:
                Singleton<cCommonDialog>.Instance.ShowText("Server Error!", "Please Check Your Internet..", cCommonDialog.dialogButtonType.Ok, null);
                break;
            case kServer.SERVER_ERROR.RequestTimeOut:
                Singleton<cCommonDialog>.Instance.ShowText("Server Error!", "RequestTimeOut", cCommonDialog.dialogButtonType.Ok, null);
                break;
            case kServer.SERVER_ERROR.InvalidDeviceId:
                Singleton<cCommonDialog>.Instance.ShowText("Server Error!", "User Recovered on another device", cCommonDialog.dialogButtonType.Ok, null);
                break;
            case kServer.SERVER_ERROR.InvalidSessionId:
                Singleton<cCommonDialog>.Instance.ShowText("Server Error!", "User Recovered on another device", cCommonDialog.dialogButtonType.Ok, null);
                break;
            case kServer.SERVER_ERROR.InvalidSignature:
                Singleton<cCommonDialog>.Instance.ShowText("Server Error!", "InvalidSignature", cCommonDialog.dialogButtonType.Ok, null);
                break;
            case kServer.SERVER_ERROR.InvalidDictionary:
                Singleton<cCommonDialog>.Instance.ShowText("Server Error!", "InvalidDictionary", cCommonDialog.dialogButtonType.Ok, null);
                break;
            case kServer.SERVER_ERROR.InvalidJson:
                Singleton<cCommonDialog>.Instance.ShowText("Server Error!", "InvalidJson", cCommonDialog.dialogButtonType.Ok, null);
                break;
            case kServer.SERVER_ERROR.InvalidUser:
                Singleton<cCommonDialog>.Instance.ShowText("Server Error!", "InvalidUser", cCommonDialog.dialogButtonType.Ok, null);
                break;
            case kServer.SERVER_ERROR.ServerDown:
                Singleton<cCommonDialog>.Instance.ShowText("Server Error!", "Down For Maintenance", cCommonDialog.dialogButtonType.Ok, null);
                break;
          
        }
    }

}
