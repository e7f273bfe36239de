// Stand-in for the notice web server that NoticeManager reads: on 127.0.0.1 (port from the setting
// NOTICE_PORT, 11246 by default) it serves /img/0N.png (a blank picture), /Notice/notice0N.php (the
// link the picture opens) and the notice page that link names, for N = 1..5.
using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace GameServerStandIn
{
	public class NoticeServer
	{
		public const int DEFAULT_PORT = 11246;
		public const int NOTICE_COUNT = 5;

		// A 1x1 transparent PNG.
		public static readonly byte[] BlankPng = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

		readonly HttpListener listener_ = new HttpListener();
		readonly int port_;
		Thread thread_;

		public NoticeServer(int port)
		{
			port_ = port;
			listener_.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		public string BaseUrl { get { return "http://127.0.0.1:" + port_; } }

		public void Start()
		{
			listener_.Start();
			thread_ = new Thread(Run) { IsBackground = true, Name = "NoticeServer" };
			thread_.Start();
			Console.WriteLine("Notice server stand-in on " + BaseUrl);
		}

		public void Stop()
		{
			try { listener_.Stop(); } catch (ObjectDisposedException) { }
		}

		void Run()
		{
			while (listener_.IsListening)
			{
				HttpListenerContext context;
				try { context = listener_.GetContext(); }
				catch (Exception) { break; }
				try { Answer(context); }
				catch (Exception e) { Console.WriteLine("notice server: " + e.Message); }
			}
		}

		void Answer(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			HttpListenerResponse response = context.Response;
			byte[] body;
			Match m;
			if ((m = Regex.Match(path, @"^/img/0([1-5])\.png$")).Success)
			{
				response.ContentType = "image/png";
				body = BlankPng;
			}
			else if ((m = Regex.Match(path, @"^/Notice/notice0([1-5])\.php$")).Success)
			{
				response.ContentType = "text/plain";
				body = Encoding.UTF8.GetBytes(LinkOf(int.Parse(m.Groups[1].Value)));
			}
			else if ((m = Regex.Match(path, @"^/Notice/page0([1-5])\.html$")).Success)
			{
				response.ContentType = "text/html";
				body = Encoding.UTF8.GetBytes("<html><body><h1>Notice " + m.Groups[1].Value + "</h1></body></html>");
			}
			else
			{
				response.StatusCode = 404;
				body = Encoding.UTF8.GetBytes("not found");
			}
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.OutputStream.Close();
		}

		/// <summary>The page notice N links to.</summary>
		public string LinkOf(int n)
		{
			return BaseUrl + "/Notice/page0" + n + ".html";
		}
	}
}
