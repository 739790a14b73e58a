/*
 * Watchdog for a socket receive: SocketReceiveTimeOut polls once a second and, if ReceiveCount
 * stops growing for SocketTimeOutSec consecutive checks, shuts down and closes the socket and
 * reports the timeout on the main form. Other code sets socket and SocketTimeOutSec first, then
 * raises ReceiveCount as data arrives and sets SocketFin to end the watch early.
 */
namespace SyncFTP
{
    class Timer
    {
        private System.Net.Sockets.Socket _socket;
        private bool socketFin;
        private int receiveCount;
        /// <summary>
        /// Starts at -1: unless set, the loop in SocketReceiveTimeOut never runs and the socket is
        /// closed immediately.
        /// </summary>
        private int socketTimeOutSec = -1;

        public Timer()
        {
        }
        ~Timer()
        {
        }

        public System.Net.Sockets.Socket socket
        {
            get { return _socket; }
            set { _socket = value; }
        }

        public int SocketTimeOutSec
        {
             set { this.socketTimeOutSec = value; }
        }

        public bool SocketFin
        {
            get { return socketFin; }
            set { socketFin = value; }
        }

        public int ReceiveCount
        {
            get { return receiveCount; }
            set { receiveCount = value; }
        }

        public void SocketReceiveTimeOut()
        {
            int preCount = 0;
            for (int i = 0; i < socketTimeOutSec; i++)
            {
                System.Threading.Thread.Sleep(1000);
                //受信カウント(bit)が増えた場合はタイマーカウントをリセットする
                //(受信動作中の判定)
                if (preCount < receiveCount)
                {
                    // -1, so that the loop's i++ starts the count again from 0
                    i = -1;
                    preCount = receiveCount;
                }
                // SocketFin is checked only after each sleep, so stopping can take up to a second.
                if (socketFin==true)
                {
                    return;
                }
            }
            try
            {
                //ソケットを閉じる
                _socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
            }
            catch
            {
            }
            finally
            {
                if (_socket != null)
                {
                    //ソケットを閉じる
                    _socket.Close();
                }
            }
            Form1.form1.Append_tbox_Show("受信処理がタイムアウトしました\r\n");
        }


        public void test()
        {
        }

    }
}
