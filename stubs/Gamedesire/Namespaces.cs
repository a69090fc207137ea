// Stand-in for the Gamedesire SDK: namespaces the game imports without using a type from them.
// A namespace of a referenced assembly exists only through a type, hence one empty internal type each.
namespace Gamedesire { internal static class Namespace { } }
namespace Gamedesire.JsonArray { internal static class Namespace { } }
namespace Gamedesire.JsonObject { internal static class Namespace { } }
namespace Gamedesire.Common.Tools { internal static class Namespace { } }
namespace Gamedesire.Common.Data { internal static class Namespace { } }
namespace Gamedesire.Core.Required.FSM { internal static class Namespace { } }
namespace Gamedesire.Core.Required.IO { internal static class Namespace { } }
namespace Gamedesire.Core.Required.Localize { internal static class Namespace { } }
namespace Gamedesire.Core.Required.Networking { internal static class Namespace { } }
namespace Gamedesire.Core.Required.Security { internal static class Namespace { } }
namespace Gamedesire.SGS.Api { internal static class Namespace { } }
namespace Gamedesire.SGS.Applogic.Output.Messages { internal static class Namespace { } }
namespace Gamedesire.SGS.Helpers { internal static class Namespace { } }
namespace Gamedesire.SGS.MessageParameters { internal static class Namespace { } }
namespace Gamedesire.SGS.Processes.LoginFlow.Preparation { internal static class Namespace { } }
namespace Gamedesire.SGS.Requests { internal static class Namespace { } }
