// Stand-in for Unity's ads namespace: LevelComplete.cs imports it and calls nothing in it.
namespace UnityEngine.Advertisements {
}
