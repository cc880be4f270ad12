// Stand-in for the game framework's data layer: a small replacement written from its callers
// (UIPanelTrophyAchievements, UIPanelDataDisplay, UINotificationAchievement). Achievement and statistic
// definitions and the tag values come from data/game.json, read once; the player's profile lives in PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine;

public class GameAchievement
{
	public string code;
	public string pack_code;
	public string key;
	public string display_name;
	public string description;
	public int points;

	internal GameAchievement Clone()
	{
		return (GameAchievement)MemberwiseClone();
	}
}

public class GameStatistic
{
	public string code;
	public string pack_code;
	public string key;
	public string display_name;
	public string description;

	public GameStatistic Clone(GameStatistic statistic)
	{
		return (GameStatistic)statistic.MemberwiseClone();
	}
}

// The shipped data file: { "achievements": [...], "statistics": [...], "tags": { "key": "value" } }.
internal class GameData
{
	public List<GameAchievement> achievements = new List<GameAchievement>();
	public List<GameStatistic> statistics = new List<GameStatistic>();
	public Dictionary<string, string> tags = new Dictionary<string, string>();

	static GameData current;

	public static GameData Current
	{
		get
		{
			if(current == null)
			{
				string path = Path.Combine(AppContext.BaseDirectory, "data", "game.json");
				current = JsonSerializer.Deserialize<GameData>(File.ReadAllText(path), new JsonSerializerOptions { IncludeFields = true });
			}
			return current;
		}
	}
}

// Every getter hands out fresh copies of the definitions, since the panels write into what they get.
public class GameAchievements
{
	public static readonly GameAchievements Instance = new GameAchievements();

	public List<GameAchievement> GetAll()
	{
		return GameData.Current.achievements.ConvertAll(a => a.Clone());
	}

	public List<GameAchievement> GetListByPack(string pack)
	{
		return GameData.Current.achievements.FindAll(a => a.pack_code == pack).ConvertAll(a => a.Clone());
	}

	public GameAchievement GetByCodeAndPack(string code, string pack)
	{
		GameAchievement found = GameData.Current.achievements.Find(a => a.code == code && a.pack_code == pack);
		return found == null ? null : found.Clone();
	}

	// Replaces each {key} tag whose key the data knows with its value; unknown tags and other text stay.
	public string FormatAchievementTags(string text)
	{
		if(string.IsNullOrEmpty(text))
		{
			return text;
		}
		return Regex.Replace(text, @"\{([^{}]+)\}", m =>
		{
			string value;
			return GameData.Current.tags.TryGetValue(m.Groups[1].Value, out value) ? value : m.Value;
		});
	}
}

public class GameStatistics
{
	public static readonly GameStatistics Instance = new GameStatistics();

	public List<GameStatistic> GetAll()
	{
		return GameData.Current.statistics.ConvertAll(s => s.Clone(s));
	}

	// Whole numbers as "N0" (1,234), others as "N2" (12.50), invariant culture.
	public string GetStatisticDisplayValue(GameStatistic statistic, double value)
	{
		return value.ToString(value == Math.Floor(value) ? "N0" : "N2", CultureInfo.InvariantCulture);
	}
}

// A code for a content state is the code, "_", and the lowercased state: ("achieve_test1", "Default") -> "achieve_test1_default".
public static class GameAchievementCodes
{
	public static string formatAchievementCode(string contentState)
	{
		return contentState.ToLowerInvariant();
	}

	public static string genericCodeContentState(string code, string contentState)
	{
		return code + "_" + formatAchievementCode(contentState);
	}
}

public static class GameStatisticCodes
{
	public static string genericCodeContentState(string code, string contentState)
	{
		return GameAchievementCodes.genericCodeContentState(code, contentState);
	}
}

public class GamePack
{
	public string code;
}

public static class GamePacks
{
	public static readonly GamePack Current = new GamePack { code = "default" };
}

// Achievement codes are stored as PlayerPrefs ints under "achievement_" + code: 1 earned, 0 not, -1 (the default) absent.
public class GameProfileAchievements
{
	public static readonly GameProfileAchievements Current = new GameProfileAchievements();

	public bool CheckIfAttributeExists(string code)
	{
		return PlayerPrefs.GetInt("achievement_" + code, -1) != -1;
	}

	public bool GetAchievementValue(string code)
	{
		return PlayerPrefs.GetInt("achievement_" + code, -1) == 1;
	}

	// Host: earn (or revoke) an achievement; code as the panels look it up, e.g. "achieve_first_dress_default".
	public void SetAchievementValue(string code, bool value)
	{
		PlayerPrefs.SetInt("achievement_" + code, value ? 1 : 0);
		PlayerPrefs.Save();
	}
}

// Statistic values are stored as round-trip strings under "statistic_" + code; absent reads as 0.
public class GameProfileStatistics
{
	public static readonly GameProfileStatistics Current = new GameProfileStatistics();

	public double GetStatisticValue(string code)
	{
		string text = PlayerPrefs.GetString("statistic_" + code, string.Empty);
		double value;
		return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
	}

	// Host: set a statistic; code as the panel looks it up, the bare code, e.g. "stat_dresses_made".
	public void SetStatisticValue(string code, double value)
	{
		PlayerPrefs.SetString("statistic_" + code, value.ToString("R", CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}
}
