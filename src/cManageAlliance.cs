/*
 * Declares a singleton class whose only member is a protected constructor.
 */
using UnityEngine; using DebugUtility; using System; using System.Reflection; using System.IO; 

public class cManageAlliance : Singleton<cManageAlliance> {
    
    protected cManageAlliance() {}

}
