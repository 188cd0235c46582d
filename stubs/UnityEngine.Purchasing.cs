// Stand-in for the engine's in-app purchasing module: the namespace alone, for UiManager's using;
// nothing calls into it.
namespace UnityEngine.Purchasing
{
}
