// Stand-in for the Boo runtime's namespaces, which the scripts name and use nothing from.
namespace Boo.Lang { }
namespace Boo.Lang.Runtime { }
