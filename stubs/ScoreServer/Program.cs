// Stand-in for the game's online score server, which can't be had. A small HTTP/1.1 server on
// 127.0.0.1 that LeaderBoard.cs reaches through http_proxy with its URLs unchanged (requests come
// in proxy form "GET http://host/path" or as a plain path). It keeps every pushed score in a JSON
// file and lists them per board, best first:
//   POST /score/push/ID  body {"username":"..","score":".."}  -> {"status":true}
//   GET  /score/daily|weekly|alltime/ID/...  -> {"status":true,"data":[{"username","score","timestamp"}..]}
// Usage: ScoreServer [--port 8088] [--data scores.json]
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

// Each accepted connection is handled on its own thread, which reads one request, answers it and
// closes. Pushes and listings share the scores list under a lock, and every push rewrites the
// whole JSON file. A board's entries are ordered by their score read as a number, so a score that
// does not parse sorts last.
int port = 8088;
string dataFile = "scores.json";
for (int i = 0; i + 1 < args.Length; i += 2) {
	if (args[i] == "--port") port = int.Parse(args[i + 1]);
	else if (args[i] == "--data") dataFile = args[i + 1];
}
var scores = File.Exists(dataFile) ? JsonSerializer.Deserialize<List<Entry>>(File.ReadAllText(dataFile)) : new List<Entry>();
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"score server on 127.0.0.1:{port}, data {Path.GetFullPath(dataFile)}");
while (true) {
	var client = listener.AcceptTcpClient();
	new Thread(() => Serve(client)).Start();
}

void Serve(TcpClient client) {
	using (client) {
		var s = client.GetStream();
		var head = new List<byte>();
		while (head.Count < 4 || head[^1] != '\n' || head[^2] != '\r' || head[^3] != '\n' || head[^4] != '\r') {
			int b = s.ReadByte();
			if (b < 0) return;
			head.Add((byte)b);
		}
		var lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
		var req = lines[0].Split(' ');
		int length = 0;
		foreach (var h in lines.Skip(1))
			if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(h.Substring(15).Trim());
		var body = new byte[length];
		s.ReadExactly(body);
		string target = req.Length > 1 ? req[1] : "/";
		if (!target.StartsWith("/")) target = new Uri(target).PathAndQuery;
		var (code, reply) = Handle(target.Split('?')[0].Split('/', StringSplitOptions.RemoveEmptyEntries), body);
		Console.WriteLine($"{req[0]} {target} -> {code}");
		var bytes = Encoding.UTF8.GetBytes(reply);
		var header = $"HTTP/1.1 {code} {(code == 200 ? "OK" : code == 400 ? "Bad Request" : "Not Found")}\r\n" +
			$"Content-Type: application/json; charset=utf-8\r\nContent-Length: {bytes.Length}\r\nConnection: close\r\n\r\n";
		s.Write(Encoding.ASCII.GetBytes(header));
		s.Write(bytes);
	}
}

(int, string) Handle(string[] path, byte[] body) {
	if (path.Length < 3 || path[0] != "score") return (404, "{\"status\":false}");
	string board = path[2];
	if (path[1] == "push") {
		string user, score;
		try {
			var msg = JsonNode.Parse(body);
			user = msg["username"].GetValue<string>();
			var sc = msg["score"];
			score = sc.GetValueKind() == JsonValueKind.String ? sc.GetValue<string>() : sc.ToJsonString();
		} catch (Exception) {
			return (400, "{\"status\":false}");
		}
		lock (scores) {
			scores.Add(new Entry(board, user, score, DateTime.UtcNow));
			File.WriteAllText(dataFile, JsonSerializer.Serialize(scores));
		}
		return (200, "{\"status\":true}");
	}
	TimeSpan span = path[1] switch { "daily" => TimeSpan.FromDays(1), "weekly" => TimeSpan.FromDays(7), "alltime" => TimeSpan.MaxValue, _ => TimeSpan.Zero };
	if (span == TimeSpan.Zero) return (404, "{\"status\":false}");
	var data = new JsonArray();
	lock (scores) {
		var now = DateTime.UtcNow;
		foreach (var e in scores.Where(e => e.Board == board && (span == TimeSpan.MaxValue || now - e.Time <= span))
				.OrderByDescending(e => double.TryParse(e.Score, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : double.MinValue))
			data.Add(new JsonObject { ["username"] = e.Username, ["score"] = e.Score, ["timestamp"] = e.Time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) });
	}
	return (200, new JsonObject { ["status"] = true, ["data"] = data }.ToJsonString());
}

record Entry(string Board, string Username, string Score, DateTime Time);
