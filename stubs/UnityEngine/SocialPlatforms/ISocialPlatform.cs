// Stand-in for UnityEngine.SocialPlatforms (Unity social API): only the namespace is needed by a using line.
namespace UnityEngine.SocialPlatforms
{
    internal interface ISocialPlatform { }
}
