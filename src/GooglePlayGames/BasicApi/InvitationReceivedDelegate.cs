using System;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Delegate for being informed of invitations.
    /// </summary>
    public delegate void InvitationReceivedDelegate(Multiplayer.Invitation invitation, bool shouldAutoAccept);

}
