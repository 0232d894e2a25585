// Stands in for the services the game calls and that can't be had here: the ads service (AdsManager, FyberManager),
// the analytics service (AnalyticsWizard), the remote config service (RemoteConfigManager, RemoteParams) and the
// cloud spreadsheet service (CloudSettings, CloudSheetReader). Each logs what it is asked or answers from what the host gives it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public class AdsManager
{
    public static AdsManager Instance { get; } = new AdsManager();

    public void Show(string placement)
    {
        Debug.Log("ads: show " + placement);
    }
}

public class FyberManager
{
    public static FyberManager Instance { get; } = new FyberManager();

    public void SetGameSceneFlag(bool isGame)
    {
        Debug.Log("ads: game scene flag " + isGame);
    }
}

public class AnalyticsWizard
{
    public static AnalyticsWizard Instance { get; } = new AnalyticsWizard();

    public void StartLevel(int mode, int level)
    {
        Debug.Log("analytics: start level " + level + " mode " + mode);
    }

    public void WinLevel(int level)
    {
        Debug.Log("analytics: win level " + level);
    }

    public void LoseLevel(int level)
    {
        Debug.Log("analytics: lose level " + level);
    }

    public void CompleteTutorial(int level)
    {
        Debug.Log("analytics: complete tutorial " + level);
    }
}

namespace Services.Remote
{
    // The remote values, as given by the scene: values[i] belongs to keys[i].
    public class RemoteConfigManager : MonoBehaviour
    {
        public List<string> keys = new List<string>();
        public List<float> values = new List<float>();

        public static RemoteConfigManager Instance
        {
            get { return FindObjectOfType<RemoteConfigManager>(); }
        }
    }
}

public static class RemoteParams
{
    public static float GetDelay(string key, bool log)
    {
        var manager = Services.Remote.RemoteConfigManager.Instance;
        return manager.values[manager.keys.IndexOf(key)];
    }
}

public static class CloudSettings
{
    public static string CloudBalanceId = "balance";
}

public static class CloudSheetReader
{
    static readonly Dictionary<string, string> sheets = new Dictionary<string, string>();

    public static void SetSheet(string book, string sheet, string csv)
    {
        sheets[book + "/" + sheet] = csv;
    }

    public static bool HasSheet(string book, string sheet)
    {
        return sheets.ContainsKey(book + "/" + sheet);
    }

    // The first line names the columns; each further line becomes one T, its cells set into T's public fields of those names.
    public static List<T> ReadSheet<T>(string book, string sheet)
    {
        var lines = sheets[book + "/" + sheet].Replace("\r", "").Split('\n', StringSplitOptions.RemoveEmptyEntries);
        var columns = lines[0].Split(',');
        var rows = new List<T>();
        for (int i = 1; i < lines.Length; i++)
        {
            var cells = lines[i].Split(',');
            object row = Activator.CreateInstance<T>();
            for (int c = 0; c < columns.Length && c < cells.Length; c++)
            {
                FieldInfo field = typeof(T).GetField(columns[c].Trim());
                if (field != null)
                {
                    var type = field.FieldType;
                    var cell = cells[c].Trim();
                    field.SetValue(row, type.IsEnum ? Enum.Parse(type, cell) : Convert.ChangeType(cell, type, CultureInfo.InvariantCulture));
                }
            }
            rows.Add((T)row);
        }
        return rows;
    }
}
