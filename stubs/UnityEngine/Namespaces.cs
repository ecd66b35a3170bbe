// Stand-in for the engine's UI, events and scene-management modules: StoreController imports
// these namespaces and uses nothing from them, so the namespaces alone are declared here.
namespace UnityEngine.UI { internal static class Placeholder { } }
namespace UnityEngine.Events { internal static class Placeholder { } }
namespace UnityEngine.SceneManagement { internal static class Placeholder { } }
