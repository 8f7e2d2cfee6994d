using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The player's side for the tests: every action goes through Play.Run.</summary>
static class G
{
    /// <summary>The save folder of the current test.</summary>
    public static string Dir;

    /// <summary>Every test starts here: a fresh save folder and the start screen.</summary>
    public static string Fresh()
    {
        if (Dir != null && Directory.Exists(Dir))
            Directory.Delete(Dir, true);
        Dir = Path.Combine(Path.GetTempPath(), "cardealer-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Dir);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Dir);
        return Play.Start();
    }

    public static string NewGame()
    {
        Fresh();
        return Run("tap StartGameButton");
    }

    /// <summary>Runs the commands in order and returns the last screen.</summary>
    public static string Run(params string[] commands)
    {
        string screen = "";
        foreach (string command in commands)
        {
            screen = Play.Run(command);
            Assert.False(screen.StartsWith("Nothing visible"), command + ": " + screen);
        }
        return screen;
    }

    public static User U => User.currentUser;
    public static GameController Controller => UnityEngine.Object.FindObjectOfType<GameController>();
    public static Store S => U.UserStores[0];

    /// <summary>A visible object by path, e.g. "StorePanel/txt_StoreName"; null when not on screen.</summary>
    public static GameObject Obj(string path)
    {
        string[] parts = path.Split('/', 2);
        GameObject go = Host.Find(parts[0]);
        if (go == null || parts.Length == 1)
            return go;
        Transform t = go.transform.Find(parts[1]);
        return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
    }

    public static string Text(string path) => Obj(path)?.GetComponent<Text>()?.text;
    public static bool Shown(string path) => Obj(path) != null;
    public static bool Tappable(string path) => Obj(path).GetComponent<Button>().interactable;
    public static float Bar(string path) => Obj(path).GetComponent<Scrollbar>().size;
    public static string N(int value) => value.ToString("N0", System.Globalization.CultureInfo.GetCultureInfo("en-US"));

    public static string Store(string name) =>
        Run("tap BuyNewStoreButton", "type StoreNameInput " + name, "tap AcceptNewStoreButton");

    /// <summary>Rewarded videos: 5 energy each.</summary>
    public static void Videos(int count)
    {
        Run("tap OpenInvitationsButton");
        for (int i = 0; i < count; i++)
            Run("tap WatchVideoEnergyButton");
        Run("tap CloseInvitationsPanel");
    }

    /// <summary>Energy to money: pack 1..4 = 1, 5, 10, 25 energy for 1000, 7500, 20000, 50000.</summary>
    public static void Convert(int pack, int times = 1)
    {
        Run("tap EnergyConvertButton");
        for (int i = 0; i < times; i++)
            Run("tap ConvertButton" + pack);
        Run("tap CloseEnergyConverterPanel");
    }

    /// <summary>Opens the buyable list of the first store.</summary>
    public static void OpenBuyable() => Run("tap StoreBannerPrefab", "tap BuyNewCarsButton");

    /// <summary>The banner number (from 1) of a buyable vehicle.</summary>
    public static int Nth(Vehicle v) => Controller.BuyableVehicles.IndexOf(v) + 1;

    /// <summary>Buys the cheapest buyable vehicle with money into the first store.</summary>
    public static Vehicle BuyCheapest()
    {
        OpenBuyable();
        Vehicle v = Controller.BuyableVehicles.OrderBy(x => x.BuyPrice).First();
        Run("tap btn_VehicleBuyButton " + Nth(v), "tap BuyWithMoneyButton", "tap CloseNewVehiclePanel");
        Assert.Contains(v, S.StoreVehicles);
        return v;
    }

    /// <summary>A new game with one store "Alpha" holding one bought vehicle, whose panel is open.</summary>
    public static Vehicle GameWithVehicle()
    {
        NewGame();
        Store("Alpha");
        Vehicle v = BuyCheapest();
        Run("tap StoreVehicleBannerPrefab");
        return v;
    }

    /// <summary>A new game whose store "Alpha" holds six bought vehicles (full), its buyable list open.</summary>
    public static void FullStore()
    {
        NewGame();
        Store("Alpha");
        Videos(11);
        Convert(4, 2);
        OpenBuyable();
        for (int i = 0; i < 6; i++)
            Run("tap btn_VehicleBuyButton", "tap BuyWithMoneyButton");
    }

    public static VehiclePart Worst(Vehicle v) => v.VehicleParts.OrderBy(p => p.VehiclePartCondition).First();

    public static string Wait(double seconds) =>
        Run("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));

    public static int Count(string screen, string text) =>
        screen.Split('\n').Count(line => line.TrimStart().StartsWith(text));

    /// <summary>The quoted texts of the screen lines for objects of that name, in screen order.</summary>
    public static string[] Values(string screen, string name) =>
        screen.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith(name + " \""))
            .Select(l => l.Substring(name.Length + 2, l.Length - name.Length - 3)).ToArray();

    /// <summary>Runs the command and returns what it wrote to the console.</summary>
    public static string Logged(string command)
    {
        StringWriter log = new StringWriter();
        TextWriter output = Console.Out, error = Console.Error;
        Console.SetOut(log);
        Console.SetError(log);
        try
        {
            Run(command);
        }
        finally
        {
            Console.SetOut(output);
            Console.SetError(error);
        }
        return log.ToString();
    }

    public static System.Collections.Generic.List<string> Analytics => SA_Singleton<AndroidGoogleAnalytics>.Instance.Sent;
}
