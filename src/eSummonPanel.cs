/*
 * Declares a component with no members or handlers.
 */
using UnityEngine;

public class eSummonPanel : MonoBehaviour
{
}
