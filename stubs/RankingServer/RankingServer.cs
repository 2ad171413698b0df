// Stand-in for the game's rankings server (a game's server is not rebuilt): keeps each player's best time per
// track in memory and answers on the loopback address it is given, e.g. `dotnet run -- 127.0.0.1:5080`.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public class RankingServer
{
    public class BestRaceInfo
    {
        public string BestTime { get; set; }
        public string Track { get; set; }
    }

    public class Request
    {
        public string UniqueGuid { get; set; }
        public string Nick { get; set; }
        public List<BestRaceInfo> BestTimes { get; set; }
    }

    public class Score
    {
        public int Ranking { get; set; }
        public string Nick { get; set; }
        public string BestTime { get; set; }
        public string UniqueGuid { get; set; }
    }

    private readonly HttpListener listener = new HttpListener();
    private readonly Dictionary<string, string> nicks = new Dictionary<string, string>();
    private readonly Dictionary<(string Guid, string Track), string> bestTimes = new Dictionary<(string, string), string>();

    public static void Main(string[] args)
    {
        new RankingServer(args[0]);
        Console.WriteLine("Rankings server listening on http://" + args[0] + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public RankingServer(string address)
    {
        listener.Prefixes.Add("http://" + address + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    private void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            var request = JsonSerializer.Deserialize<Request>(new StreamReader(context.Request.InputStream).ReadToEnd());
            string answer;
            lock (nicks)
                answer = context.Request.Url.AbsolutePath == "/delete" ? Delete(request) : Rankings(request);
            var body = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    private string Delete(Request request)
    {
        nicks.Remove(request.UniqueGuid);
        foreach (var key in bestTimes.Keys.Where(k => k.Guid == request.UniqueGuid).ToList())
            bestTimes.Remove(key);
        return "{}";
    }

    // Keeps the faster time and the latest nick; answers per track the top 10 and this player with up to
    // two places on each side, ranked by time.
    private string Rankings(Request request)
    {
        nicks[request.UniqueGuid] = request.Nick;
        foreach (var time in request.BestTimes ?? new List<BestRaceInfo>())
        {
            var key = (request.UniqueGuid, time.Track);
            if (!bestTimes.TryGetValue(key, out var best) || TimeSpan.Parse(time.BestTime) < TimeSpan.Parse(best))
                bestTimes[key] = time.BestTime;
        }
        var tracks = bestTimes.GroupBy(p => p.Key.Track).Select(track =>
        {
            var ranked = track.OrderBy(p => TimeSpan.Parse(p.Value)).Select((p, i) => new Score
            {
                Ranking = i + 1,
                Nick = nicks[p.Key.Guid],
                BestTime = p.Value,
                UniqueGuid = p.Key.Guid
            }).ToList();
            var player = ranked.FindIndex(s => s.UniqueGuid == request.UniqueGuid);
            var first = Math.Max(0, player - 2);
            return new
            {
                Track = track.Key,
                BestTimeOnTrackTopPlayers = ranked.Take(10).ToList(),
                BestTimeOnTrackPlayerSourandings = player < 0 ? new List<Score>() : ranked.Skip(first).Take(player - first + 3).ToList()
            };
        });
        return JsonSerializer.Serialize(new { LeaderboardsForTracks = tracks.ToList() });
    }
}
