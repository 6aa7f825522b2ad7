/*
 * Hosts a single-player local test and starts the game. It configures LocalTest's transport and
 * starts the host, then waits for the server scene load, local player initialization and a player
 * ID other than -1. Only then does it call StartGame.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

public class TestComponent : MonoBehaviour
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
        var test = FindFirstObjectByType<LocalTest>();
        Debug.Log("StartHost");
        test.SetupLocalTransport();
        // The manager is started directly instead of through LocalTest.StartHost, so
        // OnLocalTestHost is not raised.
        CustomNetworkManager.Instance.StartHost();

        // wait until dummy scene is loaded
        await UniTask.WaitUntil(() => !Mirror.NetworkServer.isLoadingScene);

        bool isLoaded = false;
        PlayerManager.OnLocalPlayerInitialized += () => isLoaded = true;
        await UniTask.WaitUntil(() => isLoaded);

        // wait until server response is received after ownership has been set
        await UniTask.WaitUntil(() => PlayerManager.Local.Player.Id != -1);

        NetworkSingleton<LobbyManager>.Instance.StartGame();
    }
}
