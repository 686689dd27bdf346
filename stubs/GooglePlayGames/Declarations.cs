// Stand-in: bare declarations of the Play Games plug-in's types that the files under
// src/GooglePlayGames name; nothing in the game calls them.
namespace GooglePlayGames
{
    public class TokenClient { }
}

namespace GooglePlayGames.OurUtils
{
    public static class Misc { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration { }
    public class PlayerStats { }
    public enum CommonStatusCodes { Success = 0 }
    public enum ResponseStatus { Success = 1 }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class TurnBasedMatch { }
    public class Invitation { }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameMetadata { }
    public struct SavedGameMetadataUpdate { }
    public enum SavedGameRequestStatus { Success = 1 }
    public enum SelectUIStatus { SavedGameSelected = 1 }
}
