using UnityEngine;
using System;

/// <summary>
/// The player's data, kept in PlayerPrefs. Themes are bit flags, bit = 1 &lt;&lt; ShopThemeType.
/// </summary>
public static class GameData
{
    // ball0 to ball17; random (bit 18) is never owned.
    const int AllThemes = (1 << 18) - 1;
    const string GameProgressKey = "GameData.GameProgress";

    public static int Coin
    {
        get { return PlayerPrefs.GetInt("GameData.Coin", 0); }
        set { PlayerPrefs.SetInt("GameData.Coin", value); }
    }

    public static int MaxScore
    {
        get { return PlayerPrefs.GetInt("GameData.MaxScore", 0); }
        set { PlayerPrefs.SetInt("GameData.MaxScore", value); }
    }

    /// <summary>
    /// The selected theme's bit; ball0 at first.
    /// </summary>
    public static int SelectTheme
    {
        get { return PlayerPrefs.GetInt("GameData.SelectTheme", 1); }
        set { PlayerPrefs.SetInt("GameData.SelectTheme", value); }
    }

    /// <summary>
    /// The owned themes' bits; ball0 at first.
    /// </summary>
    public static int ThemeList
    {
        get { return PlayerPrefs.GetInt("GameData.ThemeList", 1); }
        set { PlayerPrefs.SetInt("GameData.ThemeList", value); }
    }

    public static bool ThemeAllUnlocked
    {
        get { return (ThemeList & AllThemes) == AllThemes; }
    }

    public static void ThemeUnlockAll()
    {
        ThemeList |= AllThemes;
    }

    /// <summary>
    /// The tint of themes 1 to 5; the others are not tinted.
    /// </summary>
    public static Color GetThemeColor(int i)
    {
        switch (i)
        {
            case 1:
                return new Color(1f, 0.3f, 0.3f);
            case 2:
                return new Color(1f, 0.6f, 0.2f);
            case 3:
                return new Color(0.3f, 0.9f, 0.4f);
            case 4:
                return new Color(0.3f, 0.6f, 1f);
            case 5:
                return new Color(0.7f, 0.4f, 1f);
        }
        return Color.white;
    }

    public static bool NoAds
    {
        get { return PlayerPrefs.GetInt("GameData.NoAds", 0) == 1; }
        set { PlayerPrefs.SetInt("GameData.NoAds", value ? 1 : 0); }
    }

    /// <summary>
    /// The floor saved with the archive flag; the next round starts there.
    /// </summary>
    public static int ArchiveFloor
    {
        get { return PlayerPrefs.GetInt("GameData.ArchiveFloor", 0); }
        set { PlayerPrefs.SetInt("GameData.ArchiveFloor", value); }
    }

    /// <summary>
    /// The floor where the next archive flag shows; 0 for none.
    /// </summary>
    public static int NextArchiveFlagFloor
    {
        get { return PlayerPrefs.GetInt("GameData.NextArchiveFlagFloor", 0); }
        set { PlayerPrefs.SetInt("GameData.NextArchiveFlagFloor", value); }
    }

    /// <summary>
    /// True for the first share of the day, which earns the bonus; that uses it up for the day.
    /// </summary>
    public static bool CheakShareRewardState()
    {
        string today = DateTime.Now.ToString("yyyyMMdd");
        if (PlayerPrefs.GetString("GameData.ShareRewardDay", string.Empty) == today)
        {
            return false;
        }
        PlayerPrefs.SetString("GameData.ShareRewardDay", today);
        return true;
    }

    /// <summary>
    /// Saves the round of GameControl2: its counts, the real balls, the boxes ("X,Y,HP"), the
    /// props ("X,Y,type") and the archive flag.
    /// </summary>
    public static void SaveGameProgress()
    {
        GameControl2 gc = GameControl2.Instance;
        GameControlData data = new GameControlData();
        data.passRow = gc.passRow;
        data.shotPosition = gc.shotPosition;
        data.reviveCount = gc.revived ? 1 : 0;
        data.ballCount = gc.balls.FindAll(b => !b.isFaker).Count;
        data.adPropUseCount = gc.rewardUseCount;
        data.adPropCount = gc.adRewardCount;
        data.adPropType = gc.adRewardType;
        data.adPropCD = gc.adRewardCD;
        foreach (Box2 b in gc.boxes)
        {
            data.boxes.Add(b.X + "," + b.Y + "," + b.HP);
        }
        foreach (Prop p in gc.props)
        {
            data.props.Add(p.X + "," + p.Y + "," + (int)p.type);
        }
        if (gc.archiveFlag != null)
        {
            data.archiveFlag = JsonUtility.ToJson(new ArchiveFlagData { Y = gc.archiveFlag.Y });
        }
        PlayerPrefs.SetString(GameProgressKey, JsonUtility.ToJson(data));
    }

    /// <summary>
    /// Puts a saved round back into GameControl2; does nothing when none is saved.
    /// </summary>
    public static void LoadGameProgress()
    {
        string json = PlayerPrefs.GetString(GameProgressKey, string.Empty);
        if (string.IsNullOrEmpty(json))
        {
            return;
        }
        GameControlData data = JsonUtility.FromJson<GameControlData>(json);
        GameControl2 gc = GameControl2.Instance;
        gc.passRow = data.passRow;
        gc.score = data.passRow;
        gc.shotPosition = data.shotPosition;
        gc.revived = data.reviveCount > 0;
        gc.rewardUseCount = data.adPropUseCount;
        gc.adRewardCount = data.adPropCount;
        gc.adRewardType = data.adPropType;
        gc.adRewardCD = data.adPropCD;
        for (int i = 0; i < data.ballCount; i++)
        {
            gc.AddBall(gc.shotPosition);
        }
        foreach (string s in data.boxes)
        {
            string[] v = s.Split(',');
            int x = int.Parse(v[0]);
            int y = int.Parse(v[1]);
            Box2 box = gc.AddBox(x, int.Parse(v[2]));
            box.Y = y;
            box.transform.localPosition = Vector3.up * 100 * (4 + y) + Vector3.right * 100 * (3 - x);
        }
        foreach (string s in data.props)
        {
            string[] v = s.Split(',');
            gc.AddProp(int.Parse(v[0]), int.Parse(v[1]), (Prop.PropType)int.Parse(v[2]));
        }
        // JsonUtility writes a null string as "".
        if (!string.IsNullOrEmpty(data.archiveFlag))
        {
            gc.AddArchiveFlag(JsonUtility.FromJson<ArchiveFlagData>(data.archiveFlag).Y);
        }
    }

    public static void ClearGameProgress()
    {
        PlayerPrefs.DeleteKey(GameProgressKey);
    }
}
