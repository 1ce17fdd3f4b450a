// Stand-ins for namespaces that the scripts import: the Unity networking module and the Vectrosity
// line library, of which no member is called.
namespace UnityEngine.Networking { internal static class NamespaceStandIn { } }
namespace Vectrosity { internal static class NamespaceStandIn { } }
