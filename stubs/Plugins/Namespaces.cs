// Stand-in for plug-in namespaces that the game's scripts import but use nothing from
// (LorveVel, com.ootii.Messages, Mono.Xml): they only need to exist.
namespace LorveVel { internal class Placeholder { } }
namespace com.ootii.Messages { internal class Placeholder { } }
namespace Mono.Xml { internal class Placeholder { } }
