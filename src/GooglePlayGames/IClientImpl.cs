/*
 * Declares the hooks the game client needs from its platform layer: it builds platform
 * configuration from client settings, creates a token client, positions popups and fetches player
 * stats.
 */
using System;
using UnityEngine;
using GooglePlayGames.Native;
using GooglePlayGames.Native.PInvoke;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using Types = GooglePlayGames.Native.Cwrapper.Types;
using Status = GooglePlayGames.Native.Cwrapper.CommonErrorStatus;
using InvitationReceivedDelegate = GooglePlayGames.BasicApi.InvitationReceivedDelegate;

namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);
        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);

        /// <summary>
        /// Returns nothing, so the status code and the stats come back only through the callback.
        /// </summary>
        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);
    }
}
