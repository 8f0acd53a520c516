// Stand-in for the GameDataEditor namespace (headless): the game imports it but uses none of its types.
namespace GameDataEditor
{
	/// <summary>Only makes the namespace exist, so `using GameDataEditor;` compiles.</summary>
	internal static class NamespaceMarker { }
}
