// Stands in for outside libraries whose namespaces the game names only in `using` lines (nothing
// from them is used): Tapjoy, Photon (ExitGames.Client.Photon), PoolManager (PathologicalGames),
// the Facebook SDK (Facebook.MiniJSON), Kayac, EasyMotion, the publisher SDK's defines
// (NFreeSDKDefines) and the .NET Framework's System.Runtime.Remoting.Contexts/.Messaging. A
// namespace of a referenced assembly exists only if it holds a type, hence one placeholder each.
namespace Tapjoy { internal static class Placeholder { } }
namespace Tapjoy.Unity { internal static class Placeholder { } }
namespace Tapjoy.Android { internal static class Placeholder { } }
namespace ExitGames.Client.Photon { internal static class Placeholder { } }
namespace PathologicalGames { internal static class Placeholder { } }
namespace Facebook.MiniJSON { internal static class Placeholder { } }
namespace Kayac { internal static class Placeholder { } }
namespace EasyMotion { internal static class Placeholder { } }
namespace EasyMotion.NGUI.Widgets { internal static class Placeholder { } }
namespace NFreeSDKDefines { internal static class Placeholder { } }
namespace System.Runtime.Remoting.Contexts { internal static class Placeholder { } }
namespace System.Runtime.Remoting.Messaging { internal static class Placeholder { } }
