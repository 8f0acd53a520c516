using UnityEngine;

/// <summary>
/// Holds references for the intro story screens; the slides and their labels are kept in matching
/// arrays.
/// </summary>
public class rIntroStory : MonoBehaviour {
        
    //Array of the objects that has the image object and label object
    public GameObject[] introStoryList;
    //The game object that holds the next story game object, done by FontStudio and link with next story method
    public GameObject nextStoryButtonHolder;
    //List holds the labels which display story
    public UILabel[] introStoryLableList;
    /// <summary>
    /// Arrow that marks the next-story button.
    /// </summary>
    public GameObject nextArrow;
}
