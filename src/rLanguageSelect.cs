using UnityEngine;

/// <summary>
/// The reference holder for the LanguageSelect.
/// </summary>
public class rLanguageSelect : MonoBehaviour
{
    /// <summary>
    /// Only two language labels exist, matching the two language buttons.
    /// </summary>
    public UILabel title;
    public UILabel englishButtonLabel;
    public UILabel chineseButtonLabel;

    public rLanguageSelect() { }
}
