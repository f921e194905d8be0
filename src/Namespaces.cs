// Namespaces the scripts name in their using lines; the classes that belong in them are added to
// them as they are written.
namespace EngineCore { }
namespace XGame.UI { }
namespace Role.Model { }
namespace MELRATECFramework.UIElements { }
namespace DataTable { }
