/*
 * Requests for evaluation articles and guild logs on the board service, with Evaluation and
 * GuildLog as the parsed row types. Each list request creates its lists in the constructor.
 * Deserialize then casts each JSON array to List<object> and each element to Dictionary<string,
 * object> before building a row. A malformed element throws InvalidCastException. A missing
 * top-level key leaves its list empty, but a missing field inside a row throws
 * KeyNotFoundException from the row constructor. The two credential requests delete an article and
 * like one.
 */
using System;
using System.Collections.Generic;

public class Evaluation
{
    public long ArticleNo { get; private set; }
    public long PlayerNo { get; private set; }
    public string Name { get; private set; }
    public short Level { get; private set; }
    public string Contents { get; private set; }
    public short LikeCount { get; private set; }

    /// <summary>
    /// Convert.ToInt16 throws OverflowException when level or like_count falls outside
    /// -32768..32767.
    /// </summary>
    public Evaluation(Dictionary<string, object> evaluation)
    {
        this.ArticleNo = Convert.ToInt64(evaluation["article_no"]);
        this.PlayerNo = Convert.ToInt64(evaluation["player_no"]);
        this.Name = Convert.ToString(evaluation["name"]);
        this.Level = Convert.ToInt16(evaluation["level"]);
        this.Contents = Convert.ToString(evaluation["contents"]);
        this.LikeCount = Convert.ToInt16(evaluation["like_count"]);
    }

    /// <summary>
    /// Builds a row from values the caller already holds, without a response dictionary.
    /// </summary>
    public Evaluation(long articleNo, long playerNo, string name, short level, string contents, short likeCount)
    {
        this.ArticleNo = articleNo;
        this.PlayerNo = playerNo;
        this.Name = name;
        this.Level = level;
        this.Contents = contents;
        this.LikeCount = likeCount;
    }
}

public class BoardGetEvaluationsAsTop : WebApiValrelioBoard
{
    public Evaluation MyEvaluation { get; private set; }
    public List<Evaluation> BestEvaluations { get; private set; }
    public List<Evaluation> Evaluations { get; private set; }

    public BoardGetEvaluationsAsTop(short type, int key, long playerNo, string language, int minLikeCount, int bestCount, short sort, int count) : base(MethodType.GET, "/api/v1/angelstone/evaluations/" + type.ToString() + "/keys/" + key.ToString() + "/articles")
    {
        // The lists are created here so they are empty, not null, when the response omits
        // best_evaluations or evaluations. MyEvaluation gets no default and stays null when
        // my_evaluation is absent.
        this.BestEvaluations = new List<Evaluation>();
        this.Evaluations = new List<Evaluation>();

        this.Parameters.Add("player_no", playerNo);
        // The language is not sent as raw text. It goes through Base64UrlEncode of its UTF-8
        // bytes, the same encoding the auth requests use for account ids.
        this.Parameters.Add("language", Base64UrlEncode(System.Text.Encoding.UTF8.GetBytes(language)));
        this.Parameters.Add("min_like_count", minLikeCount);
        this.Parameters.Add("best_count", bestCount);
        this.Parameters.Add("sort", sort);
        this.Parameters.Add("count", count);
    }

    public override void Deserialize(Dictionary<string, object> data)
    {
        object value;
        if (data.TryGetValue("my_evaluation", out value) == true)
        {
            Dictionary<string, object> e = (Dictionary<string, object>)value;
            this.MyEvaluation = new Evaluation(e);
        }

        object value2;
        if (data.TryGetValue("best_evaluations", out value2) == true)
        {
            List<object> l = (List<object>)value2;
            foreach(var item in l)
            {
                Dictionary<string, object> e = (Dictionary<string, object>)item;
                this.BestEvaluations.Add(new Evaluation(e));
            }
        }

        object value3;
        if (data.TryGetValue("evaluations", out value3) == true)
        {
            List<object> l = (List<object>)value3;
            foreach (var item in l)
            {
                Dictionary<string, object> e = (Dictionary<string, object>)item;
                this.Evaluations.Add(new Evaluation(e));
            }
        }
    }
}

public class BoardGetEvaluations : WebApiValrelioBoard
{
    public List<Evaluation> Evaluations { get; private set; }

    public BoardGetEvaluations(short type, int key, long articleNo, string language, short sort, int count)
        : base(MethodType.GET, "/api/v1/angelstone/evaluations/" + type.ToString() + "/keys/" + key.ToString() + "/articles/" + articleNo.ToString() + "?language=" + Base64UrlEncode(System.Text.Encoding.UTF8.GetBytes(language)) + "&sort=" + sort.ToString() + "&count=" + count.ToString())
    {
        this.Evaluations = new List<Evaluation>();
    }

    public override void Deserialize(Dictionary<string, object> data)
    {
        object value;
        if (data.TryGetValue("evaluations", out value) == true)
        {
            List<object> l = (List<object>)value;
            foreach (var item in l)
            {
                Dictionary<string, object> e = (Dictionary<string, object>)item;
                this.Evaluations.Add(new Evaluation(e));
            }
        }
    }
}

public class BoardRemoveEvaluations : WebApiValrelioBoardCredentials
{
    public BoardRemoveEvaluations(int credentials, long articleNo)
        : base(MethodType.DELETE, credentials, "/api/v1/angelstone/evaluations/articles/" + articleNo.ToString())
    {
    }
    
    /// <summary>
    /// Values follow declaration order, so Success is 0 and NotExistArticle is 1. New entries
    /// belong at the end so existing numbers keep their meaning.
    /// </summary>
    public enum ErrorSubcode
    {
        Success, // 성공
        NotExistArticle, // 평가글이 없음
    }
}

public class BoardLikeEvaluation : WebApiValrelioBoardCredentials
{
    public int LikeCount { get; private set; }

    public BoardLikeEvaluation(int credentials, long articleNo, long playerNo)
        : base(MethodType.POST, credentials, "/api/v1/angelstone/evaluations/articles/" + articleNo.ToString() + "/like")
    {
        this.Parameters.Add("player_no", playerNo);
    }
    
    public override void Deserialize(Dictionary<string, object> data)
    {
        // Holds the like_count the server returns. A response without it throws
        // KeyNotFoundException.
        this.LikeCount = Convert.ToInt32(data["like_count"]);
    }

    /// <summary>
    /// Values follow declaration order: Success 0, NotAvailableSelflike 1, LikedAlready 2.
    /// </summary>
    public enum ErrorSubcode
    {
        Success, // 성공
        NotAvailableSelflike, // 자신이 작성한 글은 좋아요 할 수 없음
        LikedAlready, // 이미 좋아요를 실행함
    }
}

public class BoardGetGuildLogs : WebApiValrelioBoard
{
    public List<GuildLog> GuildLogs { get; private set; }

    /// <summary>
    /// guildNo is appended to the path by string concatenation, while count travels through
    /// Parameters.
    /// </summary>
    public BoardGetGuildLogs(long guildNo, int count) : base(MethodType.GET, "/api/v1/angelstone/guild_logs/guilds/" + guildNo)
    {
        this.GuildLogs = new List<GuildLog>();
        this.Parameters.Add("count", count);
    }

    public override void Deserialize(Dictionary<string, object> data)
    {
        object value;
        if (data.TryGetValue("guild_logs", out value) == true)
        {
            List<object> l = (List<object>)value;
            foreach (var item in l)
            {
                Dictionary<string, object> e = (Dictionary<string, object>)item;
                this.GuildLogs.Add(new GuildLog(e));
            }
        }
    }

    public class GuildLog
    {
        public long GuildNo { get; private set; }
        public long AccountNo { get; private set; }
        public string PlayerName { get; private set; }
        public short LogType { get; private set; }
        public string Message { get; private set; }
        public long Value { get; private set; }
        public DateTime CreatedTime { get; private set; }

        public GuildLog(Dictionary<string, object> guildLog)
        {
            this.GuildNo = Convert.ToInt64(guildLog["guild_no"]);
            this.AccountNo = Convert.ToInt64(guildLog["account_no"]);
            this.PlayerName = Convert.ToString(guildLog["player_name"]);
            this.LogType = Convert.ToInt16(guildLog["log_type"]);
            this.Message = Convert.ToString(guildLog["message"]);
            this.Value = Convert.ToInt64(guildLog["value"]);
            // Convert.ToDateTime parses a string value with the current culture, so the server's
            // date text must parse under it. Otherwise it throws FormatException.
            this.CreatedTime = Convert.ToDateTime(guildLog["created_time"]);
        }
    }
}
