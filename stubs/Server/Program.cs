// Stand-in for the game's outside servers, reached as an HTTP proxy: connectivity check, game server, statistics, avatar pictures.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

static class Program
{
	static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR42mP4//8/AAX+Av4zEpUUAAAAAElFTkSuQmCC");
	static readonly object DbLock = new object();

	static void Main()
	{
		int port;
		if (!int.TryParse(Environment.GetEnvironmentVariable("PORT"), out port))
			port = 8765;
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("Server stand-in listening on 127.0.0.1 port " + ((IPEndPoint)listener.LocalEndpoint).Port);
		while (true)
		{
			TcpClient client = listener.AcceptTcpClient();
			Task.Run(() => Serve(client));
		}
	}

	static void Serve(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			try
			{
				string requestLine = ReadLine(stream);
				if (string.IsNullOrEmpty(requestLine)) return;
				string[] parts = requestLine.Split(' ');
				string host = null;
				int length = 0;
				for (string line = ReadLine(stream); !string.IsNullOrEmpty(line); line = ReadLine(stream))
				{
					int colon = line.IndexOf(':');
					string name = line.Substring(0, colon).Trim().ToLowerInvariant(), value = line.Substring(colon + 1).Trim();
					if (name == "host") host = value;
					if (name == "content-length") length = int.Parse(value);
					if (name == "expect") Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
				}
				byte[] body = new byte[length];
				for (int read = 0, n = 1; read < length && n > 0; read += n) n = stream.Read(body, read, length - read);
				Uri uri = parts[1].StartsWith("/") ? new Uri("http://" + host + parts[1]) : new Uri(parts[1]);
				string type;
				byte[] answer = Answer(requestLine, uri, Encoding.UTF8.GetString(body), out type);
				Write(stream, (answer == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") + "\r\nContent-Type: " + type
					+ "\r\nContent-Length: " + (answer ?? new byte[0]).Length + "\r\nConnection: close\r\n\r\n");
				if (answer != null) stream.Write(answer, 0, answer.Length);
			}
			catch (Exception e)
			{
				Console.WriteLine("Bad request: " + e.Message);
			}
		}
	}

	static byte[] Answer(string requestLine, Uri uri, string body, out string type)
	{
		type = "text/plain";
		switch (uri.Host)
		{
			case "www.google.com":
				type = "text/html";
				return Encoding.UTF8.GetBytes("<html><head><title>Google</title></head><body>Connected.</body></html>");
			case "game-server.example":
				if (uri.AbsolutePath == "/stocks/getStock.php")
				{
					type = "application/json";
					return File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "stock.json"));
				}
				if (uri.AbsolutePath == "/mc/db_handler.php")
				{
					NameValueCollection fields = HttpUtility.ParseQueryString(body);
					Dictionary<string, string> form = new Dictionary<string, string>();
					foreach (string key in fields.AllKeys)
						if (key != null) form[key] = fields[key];
					type = "text/xml";
					lock (DbLock)
						return Encoding.UTF8.GetBytes(DbActions.Handle(form));
				}
				return null;
			case "stats.example":
			case "stats-server.example":
				Console.WriteLine(requestLine);
				return Encoding.UTF8.GetBytes("OK");
			case "graph.facebook.com":
				type = "image/png";
				return BlankPng;
		}
		return null;
	}

	static string ReadLine(Stream stream)
	{
		StringBuilder line = new StringBuilder();
		for (int b = stream.ReadByte(); b != '\n'; b = stream.ReadByte())
		{
			if (b < 0) return null;
			if (b != '\r') line.Append((char)b);
		}
		return line.ToString();
	}

	static void Write(Stream stream, string text)
	{
		byte[] bytes = Encoding.ASCII.GetBytes(text);
		stream.Write(bytes, 0, bytes.Length);
	}
}
