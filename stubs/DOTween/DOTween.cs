// Stand-in for the DOTween library: the scripts import the namespace DG.Tweening and use nothing
// from it, so the namespace alone is declared here.
namespace DG.Tweening
{
	internal static class Placeholder { }
}
