// Stand-in for the Unity engine (UnityEngine): only what the scripts in src/ use.
namespace UnityEngine { }
