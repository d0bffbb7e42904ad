// Stand-in for Fleck's IWebSocketConnection: one client of the WebSocketServer, as its handlers see it.
namespace Fleck;
using System;

internal interface IWebSocketConnection
{
    Action OnOpen { get; set; }

    Action OnClose { get; set; }

    Action<string> OnMessage { get; set; }

    IWebSocketConnectionInfo ConnectionInfo { get; }

    // Queues a text message; messages go out in order, one sent after the connection closed is dropped.
    void Send(string message);

    // Sends the close frame and closes the connection.
    void Close();
}
