/*
 * Defines a manager type constructed from a list of devices, holding one private string field.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Sockets;

using ZALDAVAN.DTO.Device;

namespace ZALDAVAN.SocketService
{
    public class WebSocketManager
    {

        private string _ws;

        public WebSocketManager(List<Device> devices)
        {

        }

    }
}
