// Stand-in for the game's gift-code server, on loopback only. GET <Url><code> answers 200 with the
// code's diamond count as the body, once a code; an unknown or used code answers 404. The codes are
// given by whoever starts it.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class GiftCodeServer : IDisposable {
	public readonly string Url;
	private readonly Dictionary<string, int> _codes;
	private readonly HttpListener _listener= new HttpListener();

	public GiftCodeServer(Dictionary<string, int> codes){
		_codes= new Dictionary<string, int>(codes);
		TcpListener probe= new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port= ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Url= "http://localhost:"+port+"/";
		_listener.Prefixes.Add(Url);
		_listener.Start();
		Task.Run(Serve);
	}

	private void Serve(){
		while(_listener.IsListening){
			HttpListenerContext ctx;
			try{
				ctx= _listener.GetContext();
			}catch(Exception){
				return;
			}
			string code= Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath.Substring(1));
			int count;
			bool found;
			lock(_codes){
				found= _codes.Remove(code, out count);
			}
			ctx.Response.StatusCode= found ? 200 : 404;
			byte[] body= Encoding.UTF8.GetBytes(found ? count.ToString() : "unknown or used code");
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}
	}

	public void Dispose(){
		_listener.Close();
	}
}
