// Stand-in for namespaces the game's scripts import and use nothing from (Unity networking and
// playables, TextMeshPro, the CarRacingMegaRamp asset, Firebase). A namespace is seen from another
// assembly only when it holds a type, so each holds one internal marker.
namespace UnityEngine.Networking { internal static class NamespaceMarker { } }
namespace UnityEngine.Playables { internal static class NamespaceMarker { } }
namespace TMPro { internal static class NamespaceMarker { } }
namespace CarRacingMegaRamp { internal static class NamespaceMarker { } }
namespace Firebase { internal static class NamespaceMarker { } }
namespace Firebase.Analytics { internal static class NamespaceMarker { } }
namespace Firebase.RemoteConfig { internal static class NamespaceMarker { } }
