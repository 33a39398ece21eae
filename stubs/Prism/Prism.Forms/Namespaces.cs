// Stands in for Prism: IPlatformInitializer, and namespaces 001 only imports (Prism.Events, Prism.AppModel, Prism.Ioc, Prism.Logging).
namespace Prism
{
    /// <summary>Platform hook passed to PrismApplication; the app passes null and calls nothing on it.</summary>
    public interface IPlatformInitializer
    {
    }
}

namespace Prism.Events { internal static class NamespaceMarker { } }
namespace Prism.AppModel { internal static class NamespaceMarker { } }
namespace Prism.Ioc { internal static class NamespaceMarker { } }
namespace Prism.Logging { internal static class NamespaceMarker { } }
