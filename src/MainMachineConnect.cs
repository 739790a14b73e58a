/*
 * Checks network reachability by requesting a fixed web page: TryConnect returns true when a
 * response arrives and false if the request throws.
 */
using System;
using System.Net;

namespace SyncFTP
{
	class MainMachineConnect : IDisposable
	{
		HttpWebRequest req;
		HttpWebResponse res;
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
		public bool TryConnect()
		{
			try
			{
				Uri uri = new Uri("http://www.google.co.jp/");
				req = System.Net.WebRequest.Create(uri) as HttpWebRequest;
				res = req.GetResponse() as HttpWebResponse;
				res.Close();
			}catch(Exception)
			{
				return false;
			}
			return true;
		}
	}
}
