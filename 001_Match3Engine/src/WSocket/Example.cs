/*
 * Test script: Start connects a WServer as user "10", and the button handler sends a
 * ConnectToBattle request with rating 300.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WSocket {
    public class Example : MonoBehaviour {
        private WServer _server;

        void Start () {
            var userId = "10";
            _server = new WServer (userId);
            _server.Connect ();
        }

        public void OnClickConnectToBattle () {
            _server.SendMessage<ConnectToBattle> (new ConnectToBattle (300));
        }

        public void OnClickSwap () {
            
        }
    }
}
