/*
 * Holds server-list data: ServerItem gives a description, address and port, and Response<T> wraps
 * items in servers.
 */
using System.Collections.Generic;
using System;

namespace UI
{
    [System.Serializable]
    public class ServerItem
    {
        public string ServerDesc;   //描述
        public string RouteServerIP;//服务器地址
        public int RouteServerPort; //服务器端口
    }

    public class Response<T>
    {
        public List<T> servers;
    }
}
