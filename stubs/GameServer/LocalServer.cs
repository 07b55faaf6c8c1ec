// Stand-in for the game's web servers: a loopback HTTP proxy that answers from files in a data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace GameServer {
	/// <summary>
	/// Plays every host the game names. A request for http://HOST/PATH (query ignored) is answered from
	/// DataFolder/HOST/PATH; a POST with no such file gets "OK"; a GET with no such file gets 404;
	/// every request gets 503 while DataFolder does not exist.
	/// </summary>
	public static class LocalServer {
		static TcpListener listener;
		static int port;
		static readonly object gate = new object();

		public static string DataFolder { get; set; }
		/// <summary>"POST http://host/path?query field=value&amp;..." per POST received, body as sent.</summary>
		public static List<string> Received = new List<string>();

		public static int Start(string dataFolder = null){
			lock(gate){
				if(dataFolder != null)
					DataFolder = dataFolder;
				if(DataFolder == null)
					DataFolder = Path.Combine(AppContext.BaseDirectory, "GameServerData");
				if(listener == null){
					listener = new TcpListener(IPAddress.Loopback, 0);
					listener.Start();
					port = ((IPEndPoint)listener.LocalEndpoint).Port;
					Task.Run(Accept);
				}
				HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
				return port;
			}
		}

		static async Task Accept(){
			while(true){
				TcpClient client = await listener.AcceptTcpClientAsync();
				_ = Task.Run(() => Serve(client));
			}
		}

		static void Serve(TcpClient client){
			using(client){
				try {
					NetworkStream stream = client.GetStream();
					// Latin1 keeps one char per byte, so Content-Length counts chars here.
					byte[] buf = new byte[8192];
					string text = "";
					int end;
					while((end = text.IndexOf("\r\n\r\n")) < 0){
						int n = stream.Read(buf, 0, buf.Length);
						if(n == 0)
							return;
						text += Encoding.Latin1.GetString(buf, 0, n);
					}
					string[] lines = text.Substring(0, end).Split("\r\n");
					string[] request = lines[0].Split(' ');
					string method = request[0], target = request[1], host = "";
					int length = 0;
					foreach(string line in lines){
						int colon = line.IndexOf(':');
						if(colon < 0)
							continue;
						string name = line.Substring(0, colon).Trim().ToLowerInvariant(), value = line.Substring(colon + 1).Trim();
						if(name == "host")
							host = value;
						else if(name == "content-length")
							length = int.Parse(value);
					}
					string body = text.Substring(end + 4);
					while(body.Length < length){
						int n = stream.Read(buf, 0, buf.Length);
						if(n == 0)
							break;
						body += Encoding.Latin1.GetString(buf, 0, n);
					}
					body = Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(body));

					Uri uri = new Uri(target.StartsWith("/") ? "http://" + host + target : target);
					string file = Path.Combine(DataFolder, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
					bool found = File.Exists(file);
					string said = method + " " + uri.OriginalString + (body.Length > 0 ? " " + body : "");
					// A data folder that does not exist is a server that is down.
					string status = !Directory.Exists(DataFolder) ? "503 Service Unavailable" : found || method == "POST" ? "200 OK" : "404 Not Found";
					Console.WriteLine("[Server] " + said + (status == "200 OK" ? "" : " -> " + status.Substring(0, 3)));
					if(method == "POST")
						lock(Received)
							Received.Add(said);

					byte[] content = found ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes(status == "200 OK" ? "OK" : status.Substring(4));
					string head = "HTTP/1.1 " + status + "\r\n"
						+ "Content-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
					stream.Write(Encoding.ASCII.GetBytes(head));
					stream.Write(content);
				} catch(Exception e){
					Console.WriteLine("[Server] error: " + e.Message);
				}
			}
		}
	}
}
