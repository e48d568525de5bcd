// Stand-in for DOTween (DG.Tweening): namespace only. The scripts import it but call nothing of it, so it holds one placeholder type.
namespace DG.Tweening
{
    internal static class Placeholder { }
}
