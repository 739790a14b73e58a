namespace SyncFTP
{
    /// <summary>
    /// A one-shot watchdog run on its own thread: the reading side sets SocketFin, and the watchdog
    /// reads it once after sleeping.
    /// </summary>
    class Timer
    {
        public System.Net.Sockets.Socket socket;
        public int SocketTimeOutSec;
        public bool SocketFin;
        public int ReceiveCount;
       

        /// <summary>
        /// ソケットのReceiveを指定時間でタイムアウトさせる
        /// </summary>
        public void SocketReceiveTimeOut()
        {
            System.Threading.Thread.Sleep(SocketTimeOutSec * 1000); //指定秒数待つ
            // The flag is a plain field shared between threads, and the watchdog checks it only
            // once after the full wait.
            if (!SocketFin)
            {
                try
                {
                    socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                }
                catch
                {
                    //なにもしない。
                    //ソケット通信し、値を受け取る代わりに、
                    //指定時間通信が帰ってこない場合に通信を閉じることができる
                    //実際に通信が帰ってきた場合、
                    //SocketFinの値が変化するため、例外になるが、エラー処理は不要
                }
            }
        }
    }
}
