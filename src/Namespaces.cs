// Namespaces the scripts name only in using lines; nothing in them is used.
namespace LorviVio.Define { }
namespace Core.U3d { }
namespace SDK.Lib { }
namespace Dll { }
namespace TornefenAudio { }
namespace TornefenUtil { }
namespace UGUI { }
