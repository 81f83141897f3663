// Stand-in for UnityEngine.YieldInstruction: what a coroutine can wait for.
namespace UnityEngine
{
    public class YieldInstruction { }
}
