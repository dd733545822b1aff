// Stand-in for Unity's runtime: two namespaces that the scripts import and use nothing from.
namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform { }
}

namespace UnityEngine.Sprites
{
    public static class DataUtility { }
}
