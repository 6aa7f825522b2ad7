/*
 * Hosts a two-player local test and starts the game at startup. Unless the process was launched
 * with --junction, it hosts through the scene's LocalTest, then waits for the server scene load,
 * for a second player, and for any player ID other than -1. After that it calls
 * LobbyManager.StartGame.
 */
using Cysharp.Threading.Tasks;
using System;
using System.Linq;
using UnityEngine;

public class MultiTestComponent : MonoBehaviour
{ 
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        StartGameAsync().Forget();
    }

    private static async UniTask StartGameAsync()
    {
        SceneLoader.DisableLoadingScreen();

        Debug.Log("Start MultiTest");

        string[] args = Environment.GetCommandLineArgs();
        // With --junction the method returns before hosting, after the loading screen has already
        // been disabled.
        if(args.Contains("--junction"))
        {
            return;
        }

        var test = FindFirstObjectByType<LocalTest>();
        test.StartHost();

        // wait until dummy scene is loaded
        await UniTask.WaitUntil(() => !Mirror.NetworkServer.isLoadingScene);

        bool isLoaded = false;
        PlayerManager.OnPlayerAdded += (_) =>
        {
            if(PlayerManager.PlayerCount >= 2)
            {
                isLoaded = true;
            }
        };
        await UniTask.WaitUntil(() => isLoaded);

        // wait until server response is received after ownership has been set
        await UniTask.WaitUntil(() => PlayerManager.Players.Any(player => player.PlayerId != -1));

        NetworkSingleton<LobbyManager>.Instance.StartGame();
    }
}
