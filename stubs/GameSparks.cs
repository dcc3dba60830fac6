// Stand-in for the GameSparks backend and its SDK, which are gone: an in-memory server in this
// process. GS.Available says whether it answers (the host turns it off to play offline). A device
// signs in as its player; an event keeps the latest attributes each player logged with it and
// answers them as ScriptData; a leaderboard ranks the players who logged its event by LEVELS_PASSED
// (most first), then AVG_TIME (least first), as the game's leaderboard was set up on the backend.
// Responses come back at once.
using System;
using System.Collections.Generic;
using System.Linq;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Core
{
    public static class GS
    {
        public static bool Available = true;

        internal class Player
        {
            public string id, displayName;
            public Dictionary<string, GSData> events = new Dictionary<string, GSData>();
        }

        internal static readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
        internal static Player current;

        internal static void Send<T>(Action<T> callback, Func<T> serve, bool needsPlayer = true) where T : GSResponse, new()
        {
            var response = !Available ? new T { Errors = new GSData { ["error"] = "UNAVAILABLE" } }
                : needsPlayer && current == null ? new T { Errors = new GSData { ["error"] = "NOT_AUTHORIZED" } }
                : serve();
            callback?.Invoke(response);
        }
    }

    public class GSData : Dictionary<string, object>
    {
        /// <summary>
        /// This stub writes every value as a quoted string with no escaping, so numbers come out as
        /// strings. The GameSparks SDK's GSData.JSON writes proper JSON.
        /// </summary>
        public string JSON => "{" + string.Join(",", this.Select(p => "\"" + p.Key + "\":\"" + p.Value + "\"")) + "}";

        public string GetString(string name) => TryGetValue(name, out var value) ? value as string : null;

        public long? GetLong(string name) => TryGetValue(name, out var value) && value is long l ? l : (long?)null;
    }
}

namespace GameSparks.Api.Responses
{
    public class GSResponse
    {
        public GSData Errors { get; internal set; }
        public bool HasErrors => Errors != null;
    }

    public class AuthenticationResponse : GSResponse
    {
        public string UserId { get; internal set; }
        public string DisplayName { get; internal set; }
    }

    public class ChangeUserDetailsResponse : GSResponse
    {
    }

    public class LogEventResponse : GSResponse
    {
        public GSData ScriptData { get; internal set; }
    }

    public class LeaderboardData
    {
        internal GSData values;
        public long? Rank { get; internal set; }
        public string UserId { get; internal set; }
        public string UserName { get; internal set; }

        public long? GetNumberValue(string name) => values.GetLong(name);
    }

    public class LeaderboardDataResponse : GSResponse
    {
        public IEnumerable<LeaderboardData> Data { get; internal set; } = new LeaderboardData[0];
    }

    public class AroundMeLeaderboardResponse : LeaderboardDataResponse
    {
    }
}

namespace GameSparks.Api.Requests
{
    public class DeviceAuthenticationRequest
    {
        string _deviceId;

        public DeviceAuthenticationRequest SetDeviceId(string deviceId)
        {
            _deviceId = deviceId;
            return this;
        }

        public void Send(Action<AuthenticationResponse> callback) => GS.Send(callback, () =>
        {
            if (!GS.players.TryGetValue(_deviceId, out var player))
                GS.players[_deviceId] = player = new GS.Player { id = "player" + (GS.players.Count + 1) };
            GS.current = player;
            return new AuthenticationResponse { UserId = player.id, DisplayName = player.displayName };
        }, false);
    }

    public class ChangeUserDetailsRequest
    {
        string _displayName;

        public ChangeUserDetailsRequest SetDisplayName(string displayName)
        {
            _displayName = displayName;
            return this;
        }

        public void Send(Action<ChangeUserDetailsResponse> callback) => GS.Send(callback, () =>
        {
            GS.current.displayName = _displayName;
            return new ChangeUserDetailsResponse();
        });
    }

    public class LogEventRequest
    {
        string _eventKey;
        readonly GSData _attributes = new GSData();

        public LogEventRequest SetEventKey(string eventKey)
        {
            _eventKey = eventKey;
            return this;
        }

        public LogEventRequest SetEventAttribute(string name, string value)
        {
            _attributes[name] = value;
            return this;
        }

        public LogEventRequest SetEventAttribute(string name, long value)
        {
            _attributes[name] = value;
            return this;
        }

        public void Send(Action<LogEventResponse> callback) => GS.Send(callback, () =>
        {
            if (!GS.current.events.TryGetValue(_eventKey, out var logged)) GS.current.events[_eventKey] = logged = new GSData();
            foreach (var attribute in _attributes) logged[attribute.Key] = attribute.Value;
            return new LogEventResponse { ScriptData = logged };
        });
    }

    public class LeaderboardDataRequest
    {
        protected string shortCode;
        protected long entryCount = 50;

        public LeaderboardDataRequest SetLeaderboardShortCode(string code)
        {
            shortCode = code;
            return this;
        }

        public LeaderboardDataRequest SetEntryCount(long count)
        {
            entryCount = count;
            return this;
        }

        internal List<LeaderboardData> Ranked() => GS.players.Values.Where(p => p.events.ContainsKey(shortCode))
            .OrderByDescending(p => p.events[shortCode].GetLong("LEVELS_PASSED")).ThenBy(p => p.events[shortCode].GetLong("AVG_TIME"))
            .Select((p, i) => new LeaderboardData { Rank = i + 1, UserId = p.id, UserName = p.displayName, values = p.events[shortCode] }).ToList();

        public void Send(Action<LeaderboardDataResponse> callback) =>
            GS.Send(callback, () => new LeaderboardDataResponse { Data = Ranked().Take((int)entryCount).ToList() });
    }

    /// <summary>The player's row with up to entryCount rows on each side.</summary>
    public class AroundMeLeaderboardRequest : LeaderboardDataRequest
    {
        public new AroundMeLeaderboardRequest SetLeaderboardShortCode(string code) => (AroundMeLeaderboardRequest)base.SetLeaderboardShortCode(code);

        public new AroundMeLeaderboardRequest SetEntryCount(long count) => (AroundMeLeaderboardRequest)base.SetEntryCount(count);

        public void Send(Action<AroundMeLeaderboardResponse> callback) => GS.Send(callback, () =>
        {
            var ranked = Ranked();
            int index = ranked.FindIndex(d => d.UserId == GS.current.id);
            if (index < 0) return new AroundMeLeaderboardResponse { Errors = new GSData { ["leaderboard"] = "NO_ENTRY" } };
            int first = (int)Math.Max(0, index - entryCount);
            return new AroundMeLeaderboardResponse { Data = ranked.Skip(first).Take(index - first + 1 + (int)entryCount).ToList() };
        });
    }
}
