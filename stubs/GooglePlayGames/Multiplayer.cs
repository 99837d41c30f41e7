// Stand-in for the Google Play Games plugin's multiplayer types that its delegates (InvitationReceivedDelegate, MatchDelegate) name.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }

    public class TurnBasedMatch
    {
    }
}
