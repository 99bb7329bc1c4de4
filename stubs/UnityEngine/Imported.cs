// Stand-in for the namespaces src/ only imports: Unity's UnityEngine.SocialPlatforms and DOTween's DG.Tweening.
namespace UnityEngine.SocialPlatforms
{
    internal static class SocialPlatformsPlaceholder { }
}

namespace DG.Tweening
{
    internal static class TweeningPlaceholder { }
}
