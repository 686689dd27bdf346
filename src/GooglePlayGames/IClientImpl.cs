/*
 * Internal contract for platform-specific client parts. It builds a platform configuration from
 * the client settings and creates a token client. It also fetches player stats through a native
 * API client pointer, reporting a status code, and sets where popups appear.
 */
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;
using GooglePlayGames.Native;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(
                GooglePlayGames.BasicApi.PlayGamesClientConfiguration clientConfig);

        GooglePlayGames.TokenClient CreateTokenClient(bool reset);

        void GetPlayerStats(System.IntPtr apiClientPtr, Action<CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats> callback);

        void SetGravityForPopups(System.IntPtr apiClient, Gravity gravity);
    }
}
