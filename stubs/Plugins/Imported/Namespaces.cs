// Stand-in: namespaces that the scripts import but use nothing from (Lua bindings, a low-poly art pack,
// two utility and JSON libraries, a pet package). Empty, so each
// `using` resolves; compiled together with src (an empty namespace only counts inside its own
// compilation).
namespace LuaInterface { }
namespace Polyworld { }
namespace Org.Weldenia.Util { }
namespace Boomlagoon.JSON { }
namespace pet { }
