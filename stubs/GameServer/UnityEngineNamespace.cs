// Stand-in for the UnityEngine namespace, so that the game's OverlapBuff.cs (which names it in a
// using line but uses nothing from it) compiles in the server stand-in.
namespace UnityEngine
{
}
