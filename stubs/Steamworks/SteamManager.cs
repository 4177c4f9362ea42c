// Stand-in for the Steam client wrapper and the libraries the game only names in `using` lines:
// it stands for a running Steam client, not in debugging mode; tests may change either.
public static class SteamManager
{
    public static bool Initialized { get; set; } = true;
    public static bool IsDebugging { get; set; }
}

namespace Steamworks { }
namespace Spine.Unity { }
namespace Dreamteck.Splines { }
