/*
 * Declares the transport contract for sending LinkingMessage frames and receiving LinkingResponse
 * frames, along with the local addressing those frames carry.
 */
namespace PRILEDOR.Communication.Base
{
   public abstract class Communicator
    {

        byte myNetWorAddress;
        public byte MyNetWorAddress
        {
            get { return myNetWorAddress; }
            set
            {
                // The value is also copied into static fields of LinkingResponse and
                // LinkingMessage, so it applies to every message built after this assignment, from
                // any Communicator.
                myNetWorAddress = value;
                LinkingResponse.MyNetWorAddress = MyNetWorAddress;
                LinkingMessage.MyNetWorAddress = MyNetWorAddress;
            }
        }
        
        byte myAddress;
        public byte MyAddress
        {
            get { return myAddress; }
            set
            {
                myAddress = value;
                LinkingResponse.MyAddress = MyAddress;
                LinkingMessage.MyAddress = MyAddress;
            }
        }

        string routingXmlPath;
        public string RoutingXmlPath
        {
            get { return routingXmlPath; }
            set
            {
                // Only LinkingMessage receives the path. Its routing table reloads only while it
                // is empty, so set this before the first message resolves a route.
                routingXmlPath = value;
                LinkingMessage.RoutingXmlPath = RoutingXmlPath;
            }
        }


        public delegate void DataReceived(LinkingResponse msg);

        public abstract void SendMessage(LinkingMessage msg);
        public abstract LinkingResponse ReceiveMessage();
        public abstract void Close();
        public abstract void ReConnect();

    }
}
