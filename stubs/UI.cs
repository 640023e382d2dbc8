// Stand-in for Unity's UnityEngine.UI namespace: PlayerControlTwo imports it and uses none of it.
namespace UnityEngine.UI {
	internal static class Namespace { }
}
