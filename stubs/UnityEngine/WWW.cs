// Stand-in for the engine's WWW (UnityEngine): fetches a file:// or http(s) address when made (the download is done at
// once; `yield return www` goes on the next frame); bytes, texture, error and the response headers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public Dictionary<string, string> responseHeaders { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			bytes = new byte[0];
			responseHeaders = new Dictionary<string, string>();
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) bytes = File.ReadAllBytes(new Uri(url).LocalPath);
				else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) Fetch();
				else error = "Unsupported URL: " + url;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		void Fetch()
		{
			using (HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult())
			{
				responseHeaders["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
				foreach (var h in response.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
				foreach (var h in response.Content.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
				bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
		}

		/// A texture of the downloaded image's size (PNG or JPEG header); not an image gives the engine's 8x8 stand-in.
		public Texture2D texture
		{
			get
			{
				int w = 8, h = 8;
				byte[] b = bytes;
				if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
				{
					w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
					h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
				}
				else if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
				{
					// JPEG: walk the segments to a start-of-frame marker, which holds height then width.
					int i = 2;
					while (i + 9 < b.Length && b[i] == 0xFF)
					{
						byte marker = b[i + 1];
						int len = (b[i + 2] << 8) | b[i + 3];
						if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
						{
							h = (b[i + 5] << 8) | b[i + 6];
							w = (b[i + 7] << 8) | b[i + 8];
							break;
						}
						i += 2 + len;
					}
				}
				return new Texture2D(w, h) { name = url };
			}
		}

		public void Dispose() { }
	}
}
