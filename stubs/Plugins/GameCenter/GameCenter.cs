// Stand-in for Unity's Social API and its Game Center platform (UnityEngine.SocialPlatforms,
// UnityEngine.SocialPlatforms.GameCenter). A plain stand-in: the game only imports these
// namespaces (its sign-in, leaderboard and score calls are empty), so they are declared empty and
// nothing signs in. Compiled together with src, so the `using`s resolve.
namespace UnityEngine.SocialPlatforms { }
namespace UnityEngine.SocialPlatforms.GameCenter { }
