/*
 * Keeps one persistent object that listens to Unity's log stream. Each message other than Log and
 * Assert becomes a LogsReport and is sent to analytics. When SaveReports is set, it is also
 * appended to logMessages.json in persistentDataPath. At startup a coroutine probes connectivity.
 * When focus changes and a connection was found, saved log reports are reloaded and listed.
 * CrushReport and LogsReport each keep their own JSON file and rewrite the whole list on every
 * save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;


public class LogsReporter : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recent Awake wins.
    /// </summary>
    public static LogsReporter Instance;

    public bool SaveReports;

    public bool HaveInternetConnection;

    [Space(10f)]
    public ReportsContainer CrushesInfo;

    public LogsContainer LogsInfo;

    private LogsReport _logsTmpReport;

    private bool _savingReport;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Instance = this;
        RegisterLogEvents();
    }

    private void Start()
    {
        StartCoroutine(CheckInternetConnection());
    }

    /// <summary>
    /// HaveInternetConnection stays false until this request completes, and any request error
    /// counts as offline.
    /// </summary>
    IEnumerator CheckInternetConnection(Action checkFinish = null)
    {
        WWW www = new WWW("www.google.com");

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            HaveInternetConnection = false;
            Debug.Log("NO INTERNET!!");
        }
        else
        {
            HaveInternetConnection = true;
            Debug.Log("INTERNET AVIABLE");
        }
        www.Dispose();

        if (checkFinish != null)
        {
            checkFinish();
        }
    }

    /// <summary>
    /// Called both on gaining and on losing focus. LoadDataFromJson returns null for an empty file,
    /// hence the fallback container.
    /// </summary>
    void OnApplicationFocus(bool status)
    {
        if (!HaveInternetConnection)
        {
            return;
        }

        LogsInfo = new LogsReport().LoadDataFromJson() ?? new LogsContainer();

        foreach (var report in LogsInfo.Reports)
        {
            Debug.Log("Send Report: " + report.DayTime);
        }
    }

   private void RegisterLogEvents()
   {
      Application.logMessageReceived += ApplicationOnLogMessageReceived;
   }

   private void ApplicationOnLogMessageReceived(string condition, string stackTrace, LogType type)
   {
      // Saving writes Debug.LogWarning messages, which re-enter this handler. The _savingReport
      // flag makes those nested calls return, so a save does not trigger another save.
      if (type == LogType.Log || type == LogType.Assert || _savingReport)
      {
          return;
      }

        _logsTmpReport = new LogsReport();
        _logsTmpReport.DayTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
        _logsTmpReport.DeviceModel = SystemInfo.deviceModel;
        _logsTmpReport.Condition = condition;
        _logsTmpReport.Type = type.ToString();
            
        if (SaveReports)
        {
            _savingReport = true;
            // The finally clears the flag even if the file write throws; otherwise every later
            // warning and error would be ignored.
            try
            {
                _logsTmpReport.SaveDataToJson();
            }
            finally
            {
                _savingReport = false;
            }
        }

        // Logged at Log level, which this handler ignores, so it does not recurse.
        Debug.Log($"En{type}message:{JsonUtility.ToJson(_logsTmpReport, true)}");
        
        // Example: type Warning with condition "x" gives "Warning:x".
        string additionalCondition = type + ":" + condition;
        SelladorAnalytics.Instance.SendGameError(additionalCondition, null);
   }

   void OnApplicationQuit()
   {
      // Detaches the handler so no reports are built while quitting.
      Application.logMessageReceived -= ApplicationOnLogMessageReceived;
   }
}


#region Other Classes

/// <summary>
/// JsonUtility serializes objects rather than bare lists, so each report list is wrapped in a
/// container class.
/// </summary>
[Serializable]
public class ReportsContainer
{
    public List<CrushReport> Reports;

    public ReportsContainer()
    {
        Reports = new List<CrushReport>();
    }
}

[Serializable]
public class LogsContainer
{
    public List<LogsReport> Reports;

    public LogsContainer()
    {
        Reports = new List<LogsReport>();
    }
}

[Serializable]
public class CrushReport
{
    public string DayTime;
    public string DeviceModel;
    public string DeviceName;
    public string DeviceType;
    public int MemorySize;

    /// <summary>
    /// Loads the existing list, appends this report and overwrites the file with the full list, so
    /// the file grows with every save.
    /// </summary>
    public void SaveDataToJson()
    {
        var newData = LoadDataFromJson() ?? new ReportsContainer();

        newData.Reports.Add(this);

        string json = JsonUtility.ToJson(newData, true);

        Debug.LogWarning("savedData:" + json);
        if (string.IsNullOrEmpty(json))
        {
            Debug.LogWarning("NOT Generate ReportsContainer json ");
            return;
        }

        string path = Path.Combine(Application.persistentDataPath, "crushLogs.json");

        using (TextWriter writer = File.CreateText(path))
        {
            writer.WriteLine(json);
            Debug.LogWarning($"Save Reports to:{path}");
        }
    }

    /// <summary>
    /// A missing file gives an empty container, an empty file gives null, and anything else is
    /// parsed.
    /// </summary>
    public ReportsContainer LoadDataFromJson()
    {
        string filePath = Path.Combine(Application.persistentDataPath, "crushLogs.json");

        ReportsContainer reports;

        if (File.Exists(filePath))
        {
            string json = File.ReadAllText(filePath);

            if (string.IsNullOrEmpty(json))
            {
                Debug.LogWarning("REPORTS NOT Loading");
                return null;
            }

            reports = JsonUtility.FromJson<ReportsContainer>(json);

            Debug.LogWarning($"Load Reports from:{filePath}");

            Debug.LogWarning($"Reports json:{json}");

            return reports;
        }
        else
        {
            return new ReportsContainer();
        }
    }

    /// <summary>
    /// Checks only that the file exists, not that it holds valid JSON.
    /// </summary>
    public static bool IsExist()
    {
        string filePath = Path.Combine(Application.persistentDataPath, "crushLogs.json");
        return File.Exists(filePath);
    }
}

[Serializable]
public class LogsReport
{
    public string DayTime;
    public string DeviceModel;
    public string Condition;
    public string Type;

    /// <summary>
    /// Same load, append and rewrite cycle as CrushReport, but on logMessages.json.
    /// </summary>
    public void SaveDataToJson()
    {
        var newData = LoadDataFromJson() ?? new LogsContainer();

        newData.Reports.Add(this);

        string json = JsonUtility.ToJson(newData, true);

        Debug.LogWarning("savedData:" + json);
        if (string.IsNullOrEmpty(json))
        {
            Debug.LogWarning("NOT Generate ReportsContainer json ");
            return;
        }

        string path = Path.Combine(Application.persistentDataPath, "logMessages.json");

        using (TextWriter writer = File.CreateText(path))
        {
            writer.WriteLine(json);
            Debug.LogWarning($"Save Reports to:{path}");
        }
    }

    public LogsContainer LoadDataFromJson()
    {
        string filePath = Path.Combine(Application.persistentDataPath, "logMessages.json");

        LogsContainer reports;

        if (File.Exists(filePath))
        {
            string json = File.ReadAllText(filePath);

            if (string.IsNullOrEmpty(json))
            {
                Debug.LogWarning("logMessages NOT Loading");
                return null;
            }

            reports = JsonUtility.FromJson<LogsContainer>(json);

            Debug.Log($"Load logMessages from:{filePath}");

            Debug.Log($"logMessages json:{json}");

            return reports;
        }
        else
        {
            return new LogsContainer();
        }
    }

    public static bool IsExist()
    {
        string filePath = Path.Combine(Application.persistentDataPath, "logMessages.json");
        return File.Exists(filePath);
    }
}

#endregion
