/*
 * Builds and checks the signed traffic between the client and the game server. An outgoing URL
 * gets a seconds count, the session token or "0", and an MD5 of the salt plus the slash-free URL,
 * with the unescaped form text added for posts. An incoming text passes when its part after
 * "signature=" equals the escaped MD5 of the salt plus the part before it. GetPostString joins a
 * dictionary into form text, escaped for the body and unescaped for the signature. The class also
 * supplies the server base URL, the request header, and a reachability check that sets the shared
 * connection error flag.
 */
using System;
using System.Net;
using UnityEngine;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;


public class cServerHelper : Singleton<cServerHelper>
{
    /// <summary>
    /// Both branches return the same value: GAME_SERVER_URL from the environment, or the built-in
    /// URL when that variable is unset.
    /// </summary>
    public string GetServerUrl()
    {
        if (Singleton<cPlayerPrefs>.Instance.RequestToDNS)
        {
            return Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://203.0.113.10/i.php/";
        }
        else
        {
            return Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://203.0.113.10/i.php/";
        }

    }

    public bool CheckInternet()
    {

        // Only NotReachable counts as offline; this method sets the connection error flag but
        // never clears it.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Singleton<cErrorHandler>.Instance.connectionError = true;
            return false;
        }
        return true;

    }

    /// <summary>
    /// Makes a blocking request and returns true only for a status from 200 to 298; any other
    /// status or any exception gives false.
    /// </summary>
    public bool GetHtmlFromUri(string url)
    {
        HttpWebRequest resp = (HttpWebRequest)WebRequest.Create(url);
        try
        {
            using (HttpWebResponse response = (HttpWebResponse)resp.GetResponse())
            {
                int statusCode = (int)response.StatusCode;
               
                bool isSuccess = ((int)response.StatusCode < 299) && ((int)response.StatusCode >= 200);
                if (isSuccess)
                {
                    return true;
                }
            }
        }
        catch
        {
            return false;
        }
        return false;
    }


    public bool ValidateData(string responseData)
    {
        // When SecurityEnabled equals this code, every response passes without a signature check.
        if (Singleton<cData>.Instance.GameData.SecurityEnabled.Equals("5003"))
        {
            return true;
        }

        // The split uses the first "signature=" and reads only the first two pieces; for example,
        // "a=1signature=abc" gives body "a=1" and signature "abc".
        string[] tok = responseData.Split(new string[] { "signature=" }, StringSplitOptions.None);
        if (tok.Length >= 2)
        {
            responseData = tok[0];
            string signatureRcv = tok[1];
            string signatureLocally = GenerateSignatureServerToClient(responseData);
            if (signatureRcv.Equals(signatureLocally))
            {
                return true;
            }
        }

        return false;
    }

    public string GenerateSignatureServerToClient(string response)
    {
        string salt = "<SIGNATURE_SALT>";
        string signatureMsg = string.Format("{0}{1}", salt, response);
        string signature = GetMD5Hash(signatureMsg);
        // Hex digits pass EscapeURL unchanged, so the escape does not alter this value.
        signature = WWW.EscapeURL(signature);
        return signature;
    }

    public string ServerRequiredParameters(string request)
    {
        // The epoch is 1970-01-01 08:00 UTC, so the seconds value is eight hours less than a Unix
        // timestamp and is written as a fractional double.
        var epoch = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);
        string token = "0";

        if (Singleton<cData>.Instance.GameData != null)
        {
            if (Singleton<cData>.Instance.GameData.SessionId != null && Singleton<cData>.Instance.GameData.SessionId != string.Empty)
                token = Singleton<cData>.Instance.GameData.SessionId;
        }
        // For example, "…/chat" at 100.5 seconds with token "abc" becomes "…/chat/100.5/abc"; the
        // salt plus that string with every slash removed is hashed, and the hex hash is appended
        // as the last segment.
        request = request + "/" + ((DateTime.UtcNow - epoch).TotalSeconds) + "/" + token;

        string signature = GetMD5Hash("<SIGNATURE_SALT>" + request.Replace("/", string.Empty));

        request = request + "/" + signature;

        return request;
    }

    public string ServerRequiredParameters(string request, Dictionary<string, string> postValueDict)
    {
        var epoch = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);
        string token = "0";

        if (Singleton<cData>.Instance.GameData != null)
        {
            if (Singleton<cData>.Instance.GameData.SessionId != null && Singleton<cData>.Instance.GameData.SessionId != string.Empty)
                token = Singleton<cData>.Instance.GameData.SessionId;
        }
        request = request + "/" + ((DateTime.UtcNow - epoch).TotalSeconds) + "/" + token;
        // Same as the single-argument form, except the unescaped form text from GetPostString
        // follows the slash-free URL before hashing, while the body that is sent uses the escaped
        // form.
        string signature = GetMD5Hash("<SIGNATURE_SALT>" + request.Replace("/", string.Empty) + GetPostString(postValueDict, false));
        request = request + "/" + signature;

        return request;
    }

    /// <summary>
    /// The same scheme for callers that already hold the form text, which is hashed exactly as
    /// given.
    /// </summary>
    public string ServerRequiredParameters(string request, string postString)
    {
        var epoch = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);
        string token = "0";

        if (Singleton<cData>.Instance.GameData != null)
        {
            if (Singleton<cData>.Instance.GameData.SessionId != null && Singleton<cData>.Instance.GameData.SessionId != string.Empty)
                token = Singleton<cData>.Instance.GameData.SessionId;
        }
        request = request + "/" + ((DateTime.UtcNow - epoch).TotalSeconds) + "/" + token;
        string signature = GetMD5Hash("<SIGNATURE_SALT>" + request.Replace("/", string.Empty) + postString);
        request = request + "/" + signature;

        return request;
    }

    /// <summary>
    /// Pairs follow the dictionary's enumeration order, and a null or empty dictionary gives "".
    /// For example, {a:"1", b:"x y"} gives "a=1&amp;b=x y", or "a=1&amp;b=x+y" with isEscapeUrl.
    /// </summary>
    public string GetPostString(Dictionary<string, string> postValueDict, bool isEscapeUrl = false)
    {

        string postString = string.Empty;

        if (postValueDict != null && postValueDict.Count > 0)
        {
            int count = 0;
            foreach (KeyValuePair<string, string> post in postValueDict)
            {
                if (isEscapeUrl)
                {
                    postString = postString + post.Key + "=" + WWW.EscapeURL(post.Value);
                }
                else
                {
                    postString = postString + post.Key + "=" + post.Value;
                }
                count++;
                if (count < postValueDict.Count)
                {
                    postString = postString + "&";
                }

            }

        }

        return postString;
    }


    public byte[] GetPostValueBytes(Dictionary<string, string> postValueDict)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        // The body bytes are the escaped form text encoded as UTF-8.
        return encoding.GetBytes(GetPostString(postValueDict, true));
    }

    public Dictionary<string, string> GetHeader()
    {
        Dictionary<string, string> header = new Dictionary<string, string>();

        header.Add("user-agent", "SNS");

        return header;
    }


    public string GetMD5Hash(string input)
    {
        // step 1, calculate MD5 hash from input
        MD5 md5 = System.Security.Cryptography.MD5.Create();
        byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
        byte[] hash = md5.ComputeHash(inputBytes);

        // step 2, convert byte array to hex string
        StringBuilder sb = new StringBuilder();
        foreach (byte b in hash)
        {
            // "x2" already writes lowercase; the 16 hash bytes give a 32-character string.
            sb.Append(b.ToString("x2").ToLower());
        }

        return sb.ToString();

    }

    public string URLEncode(string s)
    {
        string urlEncode = WWW.EscapeURL(s);
        return urlEncode.Replace("+", "%20");
    }
}
