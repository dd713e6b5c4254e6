/*
 * Connects a TCP client to port 9200 on localhost at start and polls it every frame. Each received
 * byte array is decoded into a MessagePackage, and its command and body length are logged. The
 * connection is closed on destroy.
 */
using System.Net.Sockets;
using UnityEngine;
using Core.Network;

public class NetworkTest : MonoBehaviour
{
    TCPClientWorker m_net = new TCPClientWorker(TcpNetworkType.CommonNetwork);

    void Start()
    {
        m_net.Connect("localhost", 9200, null, null);
    }

    private void OnGUI()
    {
        if (GUI.Button(new Rect(Screen.width / 2, Screen.height / 2, 100, 40), "登录"))
        {

        }
    }
    void Update()
    {
        // A null result means no data this frame, and it is skipped.
        byte[] data = m_net.Recv();
        if (data != null)
        {
            MessagePackage package = MessagePackage.OnDecode(data);
            Debug.LogError(package.command + "," + package.body.Length);
        }
    }

    private void OnDestroy()
    {
        m_net.Close();
    }
}
