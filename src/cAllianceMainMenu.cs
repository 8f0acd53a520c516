/*
 * Declares an empty singleton with only a public constructor.
 */
using UnityEngine;

public class cAllianceMainMenu : Singleton<cAllianceMainMenu> {
    public cAllianceMainMenu(){}
}
