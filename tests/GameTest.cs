using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game from its own fresh data folder; Restart starts it again as a new
/// process would (engine and singletons new, the data folder kept).
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "boxing-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("BOXING_DATA_DIR", DataDir);
        Environment.SetEnvironmentVariable("BOXING_SDK_SETTINGS", null);
        Restart();
    }

    protected void Restart()
    {
        EngineLoop.Reset();
        foreach (Type type in typeof(SaveDataManager).Assembly.GetTypes())
        {
            Type owner = type.BaseType != null && type.BaseType.IsGenericType ? type.BaseType : type;
            if (owner.ContainsGenericParameters)
            {
                continue;
            }
            foreach (FieldInfo field in owner.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.Name.Equals("_instance", StringComparison.OrdinalIgnoreCase))
                {
                    field.SetValue(null, null);
                }
            }
        }
        GameConfig.FirstLogin = true;
        SaveDataManager.PATH_SAVE = Application.persistentDataPath + "/Save.Json";
        GameHost.Start();
    }

    /// <summary>
    /// Runs host commands and returns what the host printed.
    /// </summary>
    protected string Run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string command in commands)
        {
            GameHost.Run(command, output);
        }
        return output.ToString();
    }

    /// <summary>
    /// The first run as a new player walks it: welcome, club creation, recruiting the first boxer.
    /// </summary>
    protected void CreateClub(string name = "Tigers")
    {
        Run("wait 2", "click WelcomeDialog/WelcomWindow/Content/BtnNext", "wait 3",
            "type WelcomeDialog/CreateClubWindow/Content/ClubNameInput/InputField " + name,
            "click WelcomeDialog/CreateClubWindow/Content/BtnNext", "wait 3",
            "click WelcomeDialog/RecruitWindow/Content/BoxerContent/ClubCreateBoxerItem/BtnRecruit", "wait 3");
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        try
        {
            Directory.Delete(DataDir, true);
        }
        catch (IOException)
        {
        }
    }
}
