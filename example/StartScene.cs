using UnityEngine;
using static SceneKit;

/// <summary>The start scene ("Main"): new game, continue and the house ad.</summary>
public static class StartScene
{
    public static void Build()
    {
        GameObject canvas = Obj("Canvas", null, 1080, 1920);

        // MC_Main wires its own two buttons in Awake.
        MC_Main main = canvas.AddComponent<MC_Main>();
        Fill(main);
        Label(main.StartGameButton.transform, "NewGame");
        Label(main.ContinueGameButton.transform, "ContinueGame");
        Btn("HouseAdButton", canvas.transform, main.OpenMiningIndustry, "HouseAd");
    }
}
