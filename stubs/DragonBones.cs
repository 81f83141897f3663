// Stand-in for the DragonBones runtime: the scripts only name its namespace.
namespace DragonBones
{
}
