using UnityEngine;
using System;
using System.Net.Sockets;
using System.Net;
using System.Text;
public class UDPTest : MonoBehaviour
{
    private UdpClient receiver;

    void OnDestroy()
    {
        if (receiver != null)
            receiver.Close();
    }

    void Start()
    {
        // Binds local port 11000 before the try, so a bind failure is not caught below.
        UdpClient client = new UdpClient(11000);
        receiver = client;
        try
        {
            // Connect sets the default remote, so Send without an endpoint goes there and Receive
            // only accepts datagrams from it.
            client.Connect(AppConst.RouteServerIP, AppConst.RouteServerPort);

            // Sends a message to the host to which you have connected. 
            byte[] sendBytes = Encoding.ASCII.GetBytes("Is anybody there?");
            client.Send(sendBytes, sendBytes.Length);

            // Sends a message to a different host using optional hostname and port parameters. 
            UdpClient udpClientB = new UdpClient();
            // This second client sends from another local port; replies to it are not read here.
            udpClientB.Send(sendBytes, sendBytes.Length, AppConst.RouteServerIP, AppConst.RouteServerPort);

            //IPEndPoint object will allow us to read datagrams sent from any source.
            IPEndPoint RemoteIpEndPoint = new IPEndPoint(IPAddress.Parse(AppConst.RouteServerIP), AppConst.RouteServerPort);

            // Waits in the background until a message returns on this socket from a remote host.
            client.BeginReceive(ar =>
            {
                try
                {
                    Byte[] receiveBytes = client.EndReceive(ar, ref RemoteIpEndPoint);
                    string returnData = Encoding.ASCII.GetString(receiveBytes);

                    // Uses the IPEndPoint object to determine which of these two hosts responded.
                    Debug.LogError("This is the message you received " + returnData.ToString());
                    Debug.LogError("This message was sent from " +
                                                     RemoteIpEndPoint.Address.ToString() +
                                                     " on their port number " +
                                                     RemoteIpEndPoint.Port.ToString());
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.ToString());
                }
                finally
                {
                    client.Close();
                }
            }, null);

            udpClientB.Close();
        }
        catch (Exception e)
        {

            Debug.LogError(e.ToString());
        }
    }
}
