// Stand-ins for the DOTween (DG.Tweening) and Lean Pool (Lean.Pool) plug-ins: the scripts only name these
// namespaces in `using` lines and call nothing in them.
namespace DG.Tweening
{
}

namespace Lean.Pool
{
}
