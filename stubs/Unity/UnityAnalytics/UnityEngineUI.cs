// Stand-in for the UnityEngine.UI namespace (headless): the game imports it but uses none of its types.
namespace UnityEngine.UI
{
	/// <summary>Only makes the namespace exist, so `using UnityEngine.UI;` compiles.</summary>
	internal static class NamespaceMarker { }
}
