/*
 * Callback shape for a received multiplayer invitation, with a flag saying whether to auto-accept
 * it.
 */
namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;
    using GooglePlayGames;
    using GooglePlayGames.BasicApi.Quests;

    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
