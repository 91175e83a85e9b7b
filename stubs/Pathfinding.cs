// Stand-in for the A* Pathfinding Project (a Unity asset that no registry serves): the troops import
// these two namespaces and use nothing from them, so they are declared empty and compiled with src/.
namespace Pathfinding.RVO
{
}

namespace Pathfinding.Serialization.JsonFx
{
}
