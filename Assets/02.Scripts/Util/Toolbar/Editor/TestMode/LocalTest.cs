/*
 * Starts a local Mirror host or client on the transport assigned in the Inspector. Both paths
 * first point the network manager at that transport and localhost, and only hosting raises
 * OnLocalTestHost afterwards.
 */
using Mirror;
using System;
using UnityEngine;

public class LocalTest : MonoBehaviour
{
    [SerializeField] private Transport transport;

    public event Action OnLocalTestHost;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void StartHost()
    {
        Debug.Log("StartHost");
        SetupLocalTransport();
        CustomNetworkManager.Instance.StartHost();

        OnLocalTestHost?.Invoke();
    }

    public void StartClient()
    {
        Debug.Log("StartClient");
        SetupLocalTransport();
        CustomNetworkManager.Instance.StartClient();
    }

    public void SetupLocalTransport()
    {
        // Both assignments must happen before the manager starts, because both start methods
        // depend on this setup.
        Transport.active = transport;
        CustomNetworkManager.Instance.transport = transport;
        CustomNetworkManager.Instance.networkAddress = "localhost";
    }
}
